/*
 * Holds a name and a list of UsuarioDaGranja entries for authorized users.
 */
using System.Collections.Generic;

namespace Domain.entity
{
    public class Granja
    {
        public string Nome { get; set; }
        public List<UsuarioDaGranja> UsuariosAutorizados { get; set; }
    }
}
