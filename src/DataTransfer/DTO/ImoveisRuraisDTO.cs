/*
 * Holds municipalities keyed by int and a list of items; both nested classes are empty.
 */
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class ImoveisRuraisDTO
    {
        public Dictionary<int, Municipio> Municipios { get; set; }
        public List<Item> Itens { get; set; }

        public class Municipio
        {
        }

        public class Item
        {
        }
    }
}
