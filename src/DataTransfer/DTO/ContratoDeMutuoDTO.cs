/*
 * Holds a client/supplier id and the name ContratosDeMutuoDTO.Denormalize fills from it.
 */
namespace DataTransfer.DTO
{
    public class ContratoDeMutuoDTO
    {
        public int IdClienteFornecedor { get; set; }
        public string NomeDoClienteFornecedor { get; set; }
    }
}
