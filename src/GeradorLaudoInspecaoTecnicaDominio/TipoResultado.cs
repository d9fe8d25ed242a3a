/*
 * The default value, aprovado, gives #4caf50 in the tests, and reprovado gives #F44336.
 */
namespace GeradorLaudoInspecaoTecnicaDominio
{
    public enum TipoResultado
    {
        aprovado, reprovado
    }
}
