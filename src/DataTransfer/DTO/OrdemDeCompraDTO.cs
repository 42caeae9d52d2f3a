/*
 * Holds a supplier id and the name OrdensDeComprasDTO.Denormaliza fills from it.
 */
namespace DataTransfer.DTO
{
    public class OrdemDeCompraDTO
    {
        public int IdFornecedor { get; set; }
        public string NomeDoFornecedor { get; set; }
    }
}
