/*
 * A name and value pair for the characteristics section, such as "Placa".
 */
namespace GeradorLaudoInspecaoTecnicaDominio
{
    public class Caracteristica
    {
        public string Nome { get; set; }
        public string Valor { get; set; }
    }
}
