/*
 * Holds only Nome, the element type ListaUsuarios returns.
 */
namespace DataTransfer.DTO
{
    public class UsuarioDTO
    {
        public string Nome { get; set; }
    }
}
