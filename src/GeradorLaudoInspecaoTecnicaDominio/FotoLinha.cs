/*
 * One row of vehicle photos with two encoded image slots; either slot may be null.
 */
namespace GeradorLaudoInspecaoTecnicaDominio
{
    public class FotoLinha
    {
        public byte[] Foto1 { get; set; }
        public byte[] Foto2 { get; set; }
    }
}
