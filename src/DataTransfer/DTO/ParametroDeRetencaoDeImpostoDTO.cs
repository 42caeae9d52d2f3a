/*
 * Holds Imposto, an account, a due day and a supplier id and name; CriaParametro sets only the
 * first two.
 */
namespace DataTransfer.DTO
{
    public class ParametroDeRetencaoDeImpostoDTO
    {
        public string Imposto { get; set; }
        public ContaContabilDTO ContaContabil { get; set; }
        public int DiaDeVencimento { get; set; }
        public int IdFornecedor { get; set; }
        public string NomeDoFornecedor { get; set; }
    }
}
