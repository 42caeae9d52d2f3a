/*
 * Holds a single settable string, Nome, and nothing else at all.
 */
namespace DataTransfer.DTO
{
    public class CentroDeCustoDTO
    {
        public string Nome { get; set; }
    }
}
