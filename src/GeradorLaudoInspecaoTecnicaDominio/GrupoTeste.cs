/*
 * A group of test items that Gerar flattens into Inconformidade rows.
 */
using System.Collections.Generic;

namespace GeradorLaudoInspecaoTecnicaDominio
{
    public class GrupoTeste
    {
        public int CodGrupo { get; set; }
        public string NomeGrupo { get; set; }
        public List<ItemTeste> Itens { get; set; }
    }
}
