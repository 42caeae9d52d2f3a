/*
 * Holds only IdUsuario, the user id within a Granja's authorized list.
 */
namespace Domain.entity
{
    public class UsuarioDaGranja
    {
        public int IdUsuario { get; set; }
    }
}
