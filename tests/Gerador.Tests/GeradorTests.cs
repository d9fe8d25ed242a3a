/*
 * xUnit tests that run Gerador against LocalReport, then inspect the report's data sources and the
 * EntradaLIT that Gerar changed in place. Entrada builds a minimal entry, Grupo builds
 * nonconformity groups, and Linhas reads a named data source back as a list. Each test therefore
 * states only its one change and its assertions.
 */
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using GeradorLaudoInspecaoTecnicaDominio;
using Microsoft.Reporting.WinForms;
using Xunit;
using static GeradorLaudoInspecaoTecnicaDominio.TipoModalidade;

namespace GeradorLaudoInspecaoTecnica.Tests
{
    public class GeradorTests
    {
        /// <summary>
        /// Every list has one element and every Exibir flag is true, so the tests that empty the
        /// lists can see the flags switched off.
        /// </summary>
        private static EntradaLIT Entrada(TipoModalidade modalidade = URBANO)
        {
            return new EntradaLIT
            {
                NumeroLaudo = "123",
                TipoModalidade = modalidade,
                RotuloAprovacao = "APROVADO",
                RotuloReprovacao = "REPROVADO",
                CorFonteTituloLaudo = "255,0,0",
                CorFonteTitulos = "0,128,255",
                CorFundoTitulos = "16,32,48",
                ExibirLogoModalidade = true,
                ExibirCaracteristicas = true,
                ExibirItensInspecionados = true,
                Caracteristicas = new List<Caracteristica> { new Caracteristica() },
                FotosVeiculo = new List<FotoLinha> { new FotoLinha() },
                ItensInspecionados = new List<ItenInspecao> { new ItenInspecao() },
                Inconformidades = new List<GrupoTeste>()
            };
        }

        /// <summary>
        /// Each item name becomes an ItemTeste with Observacao "obs &lt;name&gt;" and Resultado
        /// "NC", so each flattened row can be checked as one joined string.
        /// </summary>
        private static GrupoTeste Grupo(int codigo, string nome, params string[] itens)
        {
            return new GrupoTeste
            {
                CodGrupo = codigo,
                NomeGrupo = nome,
                Itens = itens.Select(item => new ItemTeste { NomeItem = item, Observacao = "obs " + item, Resultado = "NC" }).ToList()
            };
        }

        /// <summary>
        /// Single throws when no data source, or more than one, has this name.
        /// </summary>
        private static List<object> Linhas(LocalReport report, string nome)
        {
            return ((IEnumerable)report.DataSources.Single(d => d.Name == nome).Value).Cast<object>().ToList();
        }

        [Fact]
        public void GerarFillsTheReportWithTheMappedEntry()
        {
            EntradaLIT entrada = Entrada();
            LocalReport report = new LocalReport();

            new Gerador().Gerar(report, entrada);

            Assert.Equal("GeradorLaudoInspecaoTecnica.Reports.rptLIT.rdlc", report.ReportEmbeddedResource);
            // The order matters: the five data sources must be added in exactly this sequence.
            Assert.Equal(new[] { "dbsEntradaLIT", "dbsCaracteristicas", "dbsFotoLinha", "dbsItemInspecao", "dbsInconformidades" }, report.DataSources.Select(d => d.Name));
            // The only row is the entry object itself, so the assertions below read Gerar's
            // changes through the same reference.
            Assert.Same(entrada, Linhas(report, "dbsEntradaLIT").Single());
            Assert.Equal("Nº: 123", entrada.NumeroLaudo);
            // Each component becomes two uppercase hex digits, so "0,128,255" gives #0080FF.
            Assert.Equal(new[] { "#FF0000", "#0080FF", "#102030" }, new[] { entrada.CorFonteTituloLaudo, entrada.CorFonteTitulos, entrada.CorFundoTitulos });
            // resultado keeps its default, aprovado, so the approval label and #4caf50 are
            // expected.
            Assert.Equal("APROVADO", entrada.Resultado);
            Assert.Equal("#4caf50", entrada.CorResultado);
            Assert.NotNull(entrada.LogoResultado);
            Assert.True(entrada.ExibirCaracteristicas && entrada.ExibirItensInspecionados);
        }

        [Fact]
        public void GerarPDFRendersTheLaudo()
        {
            Gerador gerador = new Gerador();
            byte[] pdf = gerador.GerarPDF(Entrada());

            Assert.Equal("%PDF", Encoding.ASCII.GetString(pdf, 0, 4));
            // A second call on the same Gerador with an equal fresh entry must give the same
            // length, so reusing one instance must not change the output size.
            Assert.Equal(pdf.Length, gerador.GerarPDF(Entrada()).Length);
        }

        [Fact]
        public void GetHEXWritesRGBAsHexadecimal()
        {
            // Worked example: 10 gives 0A, 11 gives 0B, and 255 gives FF.
            Assert.Equal("#0A0BFF", Gerador.GetHEX("10,11,255"));
        }

        [Fact]
        public void GetBytesFromImageWritesJPEG()
        {
            // FF D8 is the JPEG start-of-image marker, so only the first two bytes are compared.
            Assert.Equal(new byte[] { 0xFF, 0xD8 }, Gerador.GetBytesFromImage(new Bitmap(4, 4)).Take(2));
        }

        // logo: true when Gerar sets a logo image, false when it keeps the caller's (empty) one, null when it clears it.
        [Theory]
        [InlineData(LAUDOTECNICO, "LAUDO TÉCNICO", true)]
        [InlineData(INSPECAOTECNICA, "INSPEÇÃO TÉCNICA", false)]
        [InlineData(URBANO, "URBANO", true)]
        [InlineData(SEGURADORA, "SEGURADORA", false)]
        [InlineData(VISTORIAQUALIDADE, "VISTORIA DE QUALIDADE", false)]
        [InlineData(RURAIS, "RURAIS", true)]
        [InlineData(LOTACAO, "LOTAÇÃO", true)]
        [InlineData(TAXI, "TAXI", true)]
        [InlineData(OPACIDADE, "OPACIDADE", false)]
        [InlineData(OPACIDADE_RUIDO, "OPACIDADE e RUÍDO", false)]
        [InlineData(MOTOFRETE, "MOTO-FRETE", true)]
        [InlineData(ESCOLAR, "ESCOLAR", true)]
        [InlineData(FRETAMENTO, "FRETAMENTO", null)]
        [InlineData(APLICATIVO, "APLICATIVO", null)]
        [InlineData((TipoModalidade)99, null, null)]
        [InlineData(URBANO, "URBANO", false, false)]
        public void GerarMapsTheModality(TipoModalidade modalidade, string rotulo, bool? logo, bool exibirLogo = true)
        {
            // exibirLogo is true except in the last case, where URBANO keeps the caller's empty
            // logo although it would otherwise get one.
            EntradaLIT entrada = Entrada(modalidade);
            entrada.ExibirLogoModalidade = exibirLogo;
            entrada.LogoModalidade = new byte[0];

            new Gerador().Gerar(new LocalReport(), entrada);

            Assert.Equal(rotulo, entrada.Modalidade);
            Assert.Equal(logo, entrada.LogoModalidade == null ? (bool?)null : entrada.LogoModalidade.Length > 0);
        }

        [Fact]
        public void GerarMapsReprovado()
        {
            EntradaLIT entrada = Entrada();
            // Changing only the enum must switch both the label, to RotuloReprovacao, and the
            // colour, to #F44336.
            entrada.resultado = TipoResultado.reprovado;

            new Gerador().Gerar(new LocalReport(), entrada);

            Assert.Equal("REPROVADO", entrada.Resultado);
            Assert.Equal("#F44336", entrada.CorResultado);
            Assert.NotNull(entrada.LogoResultado);
        }

        [Fact]
        public void GerarFlattensTheGroupsIntoInconformidades()
        {
            EntradaLIT entrada = Entrada();
            // Groups holding two items and one item must give three rows, in group order and then
            // item order.
            entrada.Inconformidades = new List<GrupoTeste> { Grupo(1, "Luz", "Farol", "Seta"), Grupo(2, "Pneu", "Sulco") };
            LocalReport report = new LocalReport();

            new Gerador().Gerar(report, entrada);

            Assert.Equal(new[] { "1 Luz Farol obs Farol NC", "1 Luz Seta obs Seta NC", "2 Pneu Sulco obs Sulco NC" },
                Linhas(report, "dbsInconformidades").Cast<Inconformidade>().Select(i => string.Join(" ", i.CodGrupo, i.NomeGrupo, i.NomeItem, i.Observacao, i.Resultado)));
        }

        [Fact]
        public void GerarWithEmptyListsGivesNoInconformidadesAndHidesTheSections()
        {
            EntradaLIT entrada = Entrada();
            entrada.Caracteristicas.Clear();
            entrada.ItensInspecionados.Clear();
            // A null list, not just an empty one, must still give an empty dbsInconformidades
            // source rather than throw.
            entrada.Inconformidades = null;
            LocalReport report = new LocalReport();

            new Gerador().Gerar(report, entrada);

            Assert.Empty(Linhas(report, "dbsInconformidades"));
            Assert.False(entrada.ExibirCaracteristicas);
            Assert.False(entrada.ExibirItensInspecionados);
        }
    }
}
