/*
 * Wraps a list of GranjaDTO, a nested class that has no members.
 */
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class GranjasDTO
    {
        public List<GranjaDTO> Granjas { get; set; }

        public class GranjaDTO
        {
        }
    }
}
