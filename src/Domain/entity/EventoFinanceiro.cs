/*
 * Holds an active flag, a name and a Natureza string, nothing more.
 */
namespace Domain.entity
{
    public class EventoFinanceiro
    {
        public bool Ativo { get; set; }
        public string Nome { get; set; }
        public string Natureza { get; set; }
    }
}
