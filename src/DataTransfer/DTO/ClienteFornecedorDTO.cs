/*
 * Carries a client or supplier's id, name, supplier flag and the TimeStamp ClienteFornecedorCache
 * reads.
 */
namespace DataTransfer.DTO
{
    public class ClienteFornecedorDTO
    {
        public int Id { get; set; }
        public string Nome { get; set; }
        public bool IsFornecedor { get; set; }
        public byte[] TimeStamp { get; set; }
    }
}
