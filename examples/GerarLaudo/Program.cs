/*
 * Builds one inspection report entry in code, has Gerador turn it into PDF bytes and writes them
 * to the file named by the first argument. The entry here is a failing ESCOLAR report with one
 * characteristic, one photo row, one inspected item and one nonconformity group. Gerar, called
 * through GerarPDF, fills in the derived labels and colours, so the entry only sets the raw
 * inputs.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using GeradorLaudoInspecaoTecnica;
using GeradorLaudoInspecaoTecnicaDominio;

namespace GerarLaudo
{
    public class Program
    {
        public static void Main(string[] args)
        {
            // A blank 64x48 bitmap stands for the vehicle photo, and one byte array fills both
            // slots of the single photo row.
            byte[] foto = Gerador.GetBytesFromImage(new Bitmap(64, 48));
            // Colours are given as "R,G,B" strings; the tests expect Gerar to rewrite them as hex,
            // so "0,51,102" would become "#003366".
            EntradaLIT entrada = new EntradaLIT
            {
                NumeroLaudo = "2026/0042",
                TipoModalidade = TipoModalidade.ESCOLAR,
                resultado = TipoResultado.reprovado,
                RotuloAprovacao = "APROVADO",
                RotuloReprovacao = "REPROVADO",
                CorFonteTituloLaudo = "0,51,102",
                CorFonteTitulos = "255,255,255",
                CorFundoTitulos = "0,51,102",
                ExibirLogoModalidade = true,
                ExibirCaracteristicas = true,
                ExibirItensInspecionados = true,
                Caracteristicas = new List<Caracteristica> { new Caracteristica { Nome = "Placa", Valor = "ABC1D23" } },
                FotosVeiculo = new List<FotoLinha> { new FotoLinha { Foto1 = foto, Foto2 = foto } },
                ItensInspecionados = new List<ItenInspecao> { new ItenInspecao { NomeItem = "Freios", Resultado = "Conforme" } },
                Inconformidades = new List<GrupoTeste> { new GrupoTeste { CodGrupo = 3, NomeGrupo = "Iluminação", Itens = new List<ItemTeste>
                    { new ItemTeste { NomeItem = "Farol baixo", Observacao = "Lâmpada queimada", Resultado = "Reprovado" } } } }
            };

            // args[0] is read before rendering starts, so running with no argument throws
            // IndexOutOfRangeException; an existing file at that path is overwritten.
            File.WriteAllBytes(args[0], new Gerador().GerarPDF(entrada));
        }
    }
}
