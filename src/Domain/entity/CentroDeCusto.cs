/*
 * Holds a single settable string, Nome, and nothing else at all.
 */
namespace Domain.entity
{
    public class CentroDeCusto
    {
        public string Nome { get; set; }
    }
}
