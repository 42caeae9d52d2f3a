/*
 * Carries one storage location row, with the ids of its authorized users, and copies all five
 * properties between two instances.
 */
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class LocalDeArmazenagemDTO
    {
        public int Id { get; set; }
        public string Nome { get; set; }
        public int IdEmpresa { get; set; }
        public List<int> IdsUsuariosAutorizados { get; set; }
        public byte[] TimeStamp { get; set; }

        public static void Copia(LocalDeArmazenagemDTO origem, LocalDeArmazenagemDTO destino)
        {
            destino.Id = origem.Id;
            destino.Nome = origem.Nome;
            destino.IdEmpresa = origem.IdEmpresa;
            // Copies the list reference, so both objects then share and change one list.
            destino.IdsUsuariosAutorizados = origem.IdsUsuariosAutorizados;
            destino.TimeStamp = origem.TimeStamp;
        }
    }
}
