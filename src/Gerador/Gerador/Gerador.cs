/*
 * Turns an EntradaLIT input into a filled inspection report and can render it as PDF bytes. Gerar
 * changes the input in place: it converts the "R,G,B" colour strings to hex, prefixes the report
 * number, maps the modality to a display label and optional logo, and sets the result label, logo
 * and colour. It then loads the input and its child lists into binding sources and attaches them
 * to the report under fixed dataset names. GerarPDF runs Gerar on a new LocalReport and renders
 * it. The binding sources are instance state reused on every call, so one instance must not fill
 * two reports at once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using Microsoft.Reporting.WinForms;

using GeradorLaudoInspecaoTecnicaDominio;
using System.Drawing.Imaging;
using System.Drawing;
using GeradorLaudoInspecaoTecnica.Properties;

namespace GeradorLaudoInspecaoTecnica
{
    public class Gerador
    {
        #region binding sources
        public BindingSource BdsLIT { get; set; }
        public BindingSource BdsCaracteristica { get; set; }
        public BindingSource BdsFotoLinha { get; set; }
        public BindingSource BdsItemInspecao { get; set; }
        public BindingSource BdsUtil { get; set; }
        public BindingSource BdsInconformidades { get; set; }
        #endregion

        /// <summary>
        /// Each source starts typed with its domain class, so its item type is fixed before any
        /// data is added.
        /// </summary>
        public Gerador()
        {
            BdsLIT = new BindingSource
            {
                DataSource = typeof(EntradaLIT)
            };

            BdsCaracteristica = new BindingSource
            {
                DataSource = typeof(Caracteristica)
            };

            BdsFotoLinha = new BindingSource
            {
                DataSource = typeof(FotoLinha)
            };

            BdsItemInspecao = new BindingSource
            {
                DataSource = typeof(ItenInspecao)
            };

            BdsInconformidades = new BindingSource
            {
                DataSource = typeof(Inconformidade)
            };
        }

        /// <summary>
        /// Flattens the groups into one row per item, copying the group code and name onto each
        /// row. For example, groups with 3 and 1 items give 4 rows, and a group with no items gives
        /// none. The result is typed object because it is only assigned to a DataSource.
        /// </summary>
        private object ParseInconformidades(List<GrupoTeste> list)
        {
            List<Inconformidade> inconformidades = new List<Inconformidade>();

            foreach (GrupoTeste grupo in list)
            {
                foreach (ItemTeste item in grupo.Itens)
                {
                    inconformidades.Add(new Inconformidade
                    {
                        CodGrupo = grupo.CodGrupo,
                        NomeGrupo = grupo.NomeGrupo,
                        NomeItem = item.NomeItem,
                        Observacao = item.Observacao,
                        Resultado = item.Resultado
                    });
                }
            }
            return inconformidades;
        }

        public void Gerar(LocalReport localReport, EntradaLIT entrada)
        {
            // Each colour must still be in "R,G,B" form, since this call rewrites it to "#RRGGBB"
            // and the input keeps the new value.
            entrada.CorFonteTituloLaudo = GetHEX(entrada.CorFonteTituloLaudo);
            entrada.CorFonteTitulos = GetHEX(entrada.CorFonteTitulos);
            entrada.CorFundoTitulos = GetHEX(entrada.CorFundoTitulos);
            entrada.NumeroLaudo = "Nº: " + entrada.NumeroLaudo;

            // The enum name selects the case. A logo is loaded only when ExibirLogoModalidade is
            // true. Cases that assign no logo leave LogoModalidade as it was. FRETAMENTO,
            // APLICATIVO and the default clear it, and the default also leaves Modalidade
            // unchanged.
            switch (entrada.TipoModalidade.ToString())
            {
                case "LAUDOTECNICO":        
                    if (entrada.ExibirLogoModalidade) entrada.LogoModalidade = GetBytesFromImage(Properties.Resources.LAUDOTECNICO_Logos);
                    entrada.Modalidade = "LAUDO TÉCNICO"; 
                    break;
                case "INSPECAOTECNICA":     
                    entrada.Modalidade = "INSPEÇÃO TÉCNICA"; 
                    break;
                case "URBANO":              
                    if (entrada.ExibirLogoModalidade) entrada.LogoModalidade = GetBytesFromImage(Properties.Resources.Header___Urbano);
                    entrada.Modalidade = "URBANO"; 
                    break;
                case "SEGURADORA":          
                    entrada.Modalidade = "SEGURADORA"; 
                    break;
                case "VISTORIAQUALIDADE":   
                    entrada.Modalidade = "VISTORIA DE QUALIDADE"; 
                    break;
                case "RURAIS":              
                    if (entrada.ExibirLogoModalidade) entrada.LogoModalidade = GetBytesFromImage(Properties.Resources.RURAIS_Logos_11);
                    entrada.Modalidade = "RURAIS"; 
                    break;
                case "LOTACAO":             
                    if (entrada.ExibirLogoModalidade) entrada.LogoModalidade = GetBytesFromImage(Properties.Resources.LOTACAO_Logos_06);
                    entrada.Modalidade = "LOTAÇÃO"; 
                    break;
                case "TAXI":
                    if (entrada.ExibirLogoModalidade) entrada.LogoModalidade = GetBytesFromImage(Properties.Resources.TAXI_Logos_05);
                    // TAXI and ESCOLAR show the enum name itself as the label.
                    entrada.Modalidade = entrada.TipoModalidade.ToString(); 
                    break;
                case "OPACIDADE":           
                    entrada.Modalidade = "OPACIDADE"; 
                    break;
                case "OPACIDADE_RUIDO":     
                    entrada.Modalidade = "OPACIDADE e RUÍDO"; 
                    break;
                case "MOTOFRETE":
                    if (entrada.ExibirLogoModalidade) entrada.LogoModalidade = GetBytesFromImage(Properties.Resources.Header___Moto);
                    entrada.Modalidade = "MOTO-FRETE";
                    break;
                case "ESCOLAR":
                    if (entrada.ExibirLogoModalidade) entrada.LogoModalidade = GetBytesFromImage(Properties.Resources.ESCOLAR_Logos_15);
                    entrada.Modalidade = entrada.TipoModalidade.ToString();
                    break;
                case "FRETAMENTO":
                    entrada.LogoModalidade = null;
                    entrada.Modalidade = "FRETAMENTO";
                    break;
                case "APLICATIVO":
                    entrada.LogoModalidade = null;
                    entrada.Modalidade = "APLICATIVO";
                    break;
                default:
                    entrada.LogoModalidade = null;
                    break;
            }

            // Any result other than aprovado or reprovado leaves the logo, label and colour as
            // they were.
            if (entrada.resultado == TipoResultado.aprovado)
            {
                entrada.LogoResultado = GetBytesFromImage(Properties.Resources.aprovado);
                entrada.Resultado = entrada.RotuloAprovacao;
                entrada.CorResultado = "#4caf50";
            }

            if (entrada.resultado == TipoResultado.reprovado)
            {
                entrada.LogoResultado = GetBytesFromImage(Properties.Resources.reprovado);
                entrada.Resultado = entrada.RotuloReprovacao;
                entrada.CorResultado = "#F44336";
            }

            // Sources are emptied before refilling because this instance keeps them between calls.
            // BdsInconformidades gets a new DataSource below instead of being cleared.
            localReport.DataSources.Clear();
            BdsLIT.Clear();
            BdsCaracteristica.Clear();
            BdsFotoLinha.Clear();
            BdsItemInspecao.Clear();

            BdsLIT.Add(entrada);

            // Caracteristicas, FotosVeiculo and ItensInspecionados must be non-null. Only
            // Inconformidades gets a null guard.
            foreach (Caracteristica caracteristica in entrada.Caracteristicas)
                BdsCaracteristica.Add(caracteristica);

            foreach (FotoLinha foto in entrada.FotosVeiculo)
                BdsFotoLinha.Add(foto);

            foreach (ItenInspecao item in entrada.ItensInspecionados)
                BdsItemInspecao.Add(item);

            // An empty group list gives an empty dataset rather than a null one.
            if (entrada.Inconformidades == null)
                entrada.Inconformidades = new List<GrupoTeste>();

            BdsInconformidades.DataSource = ParseInconformidades(entrada.Inconformidades);

            // The report layout is loaded from the resource embedded under this name.
            localReport.ReportEmbeddedResource = "GeradorLaudoInspecaoTecnica.Reports.rptLIT.rdlc";

            localReport.Refresh();

            // A section stays shown only if its flag is set and its list has rows. The same
            // entrada object sits in BdsLIT, so the report reads these updated flags at the final
            // Refresh.
            entrada.ExibirCaracteristicas = entrada.ExibirCaracteristicas && entrada.Caracteristicas.Count > 0;
            entrada.ExibirItensInspecionados = entrada.ExibirItensInspecionados && entrada.ItensInspecionados.Count > 0;

            // Each name must match a dataset name declared in rptLIT.rdlc, or the report cannot
            // bind that data.
            localReport.DataSources.Add(new ReportDataSource("dbsEntradaLIT", BdsLIT));
            localReport.DataSources.Add(new ReportDataSource("dbsCaracteristicas", BdsCaracteristica));
            localReport.DataSources.Add(new ReportDataSource("dbsFotoLinha", BdsFotoLinha));
            localReport.DataSources.Add(new ReportDataSource("dbsItemInspecao", BdsItemInspecao));
            localReport.DataSources.Add(new ReportDataSource("dbsInconformidades", BdsInconformidades));
            localReport.Refresh();
        }

        public static string GetHEX(string RGB)
        {
            // Parts after the third are ignored. int.Parse throws on text that is not a number,
            // and Color.FromArgb throws for values outside 0–255.
            string[] splitted = RGB.Split(',');

            Color c = Color.FromArgb(int.Parse(splitted[0]), int.Parse(splitted[1]), int.Parse(splitted[2]));

            // X2 pads each channel to two uppercase hex digits. For example, "0,128,255" becomes
            // "#0080FF".
            return "#" + c.R.ToString("X2") + c.G.ToString("X2") + c.B.ToString("X2");
        }

        public static byte[] GetBytesFromImage(Image imageIn)
        {
            MemoryStream ms = new MemoryStream();
            // The image is re-encoded as JPEG, so any transparency in the resource image is lost.
            imageIn.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
            return ms.ToArray();
        }

        public byte[] GerarPDF(EntradaLIT entrada)
        {
            // Render requires these out parameters. Their values are not used here.
            Warning[] warnings;
            string[] streams;
            string mimeType, encoding, extension;

            LocalReport localReport = new LocalReport();

            Gerar(localReport, entrada);

            // PDF is requested with an empty device-info string, so the default PDF settings
            // apply.
            return localReport.Render("PDF", "", out mimeType, out encoding, out extension, out streams, out warnings);
        }
    }
}
