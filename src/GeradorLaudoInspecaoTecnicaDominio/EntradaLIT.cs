/*
 * Holds all the input for one report and is itself the only row of the dbsEntradaLIT data source.
 * Callers set the enums, lists, flags and "R,G,B" colours. The tests show that Gerar then rewrites
 * NumeroLaudo and the colours in place, derives Modalidade, Resultado, CorResultado and the logos,
 * and clears the Exibir flags when a list is empty.
 */
using System.Collections.Generic;

namespace GeradorLaudoInspecaoTecnicaDominio
{
    public class EntradaLIT
    {
        public string NumeroLaudo { get; set; }
        public string Modalidade { get; set; }
        public string Resultado { get; set; }
        public string RotuloAprovacao { get; set; }
        public string RotuloReprovacao { get; set; }
        public string CorResultado { get; set; }
        public string CorFonteTituloLaudo { get; set; }
        public string CorFonteTitulos { get; set; }
        public string CorFundoTitulos { get; set; }
        public TipoModalidade TipoModalidade { get; set; }
        /// <summary>
        /// Differs from the Resultado string only by case: this enum is the input, and the string
        /// is the label derived from it.
        /// </summary>
        public TipoResultado resultado { get; set; }
        public bool ExibirLogoModalidade { get; set; }
        public bool ExibirCaracteristicas { get; set; }
        public bool ExibirItensInspecionados { get; set; }
        public byte[] LogoModalidade { get; set; }
        public byte[] LogoResultado { get; set; }
        public List<Caracteristica> Caracteristicas { get; set; }
        public List<FotoLinha> FotosVeiculo { get; set; }
        public List<ItenInspecao> ItensInspecionados { get; set; }
        public List<GrupoTeste> Inconformidades { get; set; }
    }
}
