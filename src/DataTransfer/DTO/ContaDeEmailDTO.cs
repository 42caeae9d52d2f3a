/*
 * Holds a single settable string, Descricao, and nothing else at all.
 */
namespace DataTransfer.DTO
{
    public class ContaDeEmailDTO
    {
        public string Descricao { get; set; }
    }
}
