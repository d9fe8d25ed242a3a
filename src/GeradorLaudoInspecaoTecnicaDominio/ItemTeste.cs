/*
 * One test item inside a GrupoTeste, with its observation and result.
 */
namespace GeradorLaudoInspecaoTecnicaDominio
{
    public class ItemTeste
    {
        public string NomeItem { get; set; }
        public string Observacao { get; set; }
        public string Resultado { get; set; }
    }
}
