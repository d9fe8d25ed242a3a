/*
 * The name and result of one inspected item, listed in dbsItemInspecao.
 */
namespace GeradorLaudoInspecaoTecnicaDominio
{
    public class ItenInspecao
    {
        public string NomeItem { get; set; }
        public string Resultado { get; set; }
    }
}
