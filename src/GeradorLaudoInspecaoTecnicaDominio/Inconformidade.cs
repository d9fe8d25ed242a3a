/*
 * A flat dbsInconformidades row: one ItemTeste together with its group's code and name.
 */
namespace GeradorLaudoInspecaoTecnicaDominio
{
    public class Inconformidade
    {
        public int CodGrupo { get; set; }
        public string NomeGrupo { get; set; }
        public string NomeItem { get; set; }
        public string Observacao { get; set; }
        public string Resultado { get; set; }
    }
}
