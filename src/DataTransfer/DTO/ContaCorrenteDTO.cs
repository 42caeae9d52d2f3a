/*
 * Holds only IdsUsuariosAutorizados, a list of user ids that may be null.
 */
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class ContaCorrenteDTO
    {
        public List<int> IdsUsuariosAutorizados { get; set; }
    }
}
