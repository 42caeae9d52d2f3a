/*
 * Holds only IdsMunicipios, a list of municipality ids, and nothing else.
 */
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class FiltroDeImoveisRuraisDTO
    {
        public List<int> IdsMunicipios { get; set; }
    }
}
