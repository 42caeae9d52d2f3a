/*
 * Holds a contract's code, its client and business-unit ids, and those names, which Program
 * prints.
 */
namespace DataTransfer.Proxy
{
    public class ContratoDeServicosProxy
    {
        public string CodigoOuNumeroDoContrato { get; set; }
        public int IdCliente { get; set; }
        public int IdUnidadeDeNegocio { get; set; }
        public string NomeDoCliente { get; set; }
        public string NomeDaUnidadeDeNegocio { get; set; }
    }
}
