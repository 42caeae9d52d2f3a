/*
 * Carries one stock group row with five optional account ids and five ContaContabilDTO properties
 * beside them; Copia overwrites all fourteen properties of destino from origem, and a null
 * argument throws on the first assignment.
 */
namespace DataTransfer.DTO
{
    public class GrupoDeEstoqueDTO
    {
        public int Id { get; set; }
        public string Nome { get; set; }
        public bool Ativo { get; set; }
        public byte[] TimeStamp { get; set; }
        /// <summary>
        /// These ids and the account objects below are separate properties: setting an id loads no
        /// object, and setting an object changes no id.
        /// </summary>
        public int? IdContaContabil { get; set; }
        public int? IdContaOrcamento { get; set; }
        public int? IdCustoDespesa { get; set; }
        public int? IdContaMercadoriasAReceber { get; set; }
        public int? IdContaTransferencias { get; set; }
        public ContaContabilDTO ContaDeEstoque { get; set; }
        public ContaContabilDTO ContaDeOrcamento { get; set; }
        public ContaContabilDTO ContaDeCustoDespesa { get; set; }
        public ContaContabilDTO ContaMercadoriasAReceber { get; set; }
        public ContaContabilDTO ContaTransferencias { get; set; }

        public static void Copia(GrupoDeEstoqueDTO origem, GrupoDeEstoqueDTO destino)
        {
            destino.Id = origem.Id;
            destino.Nome = origem.Nome;
            destino.Ativo = origem.Ativo;
            destino.TimeStamp = origem.TimeStamp;
            destino.IdContaContabil = origem.IdContaContabil;
            destino.IdContaOrcamento = origem.IdContaOrcamento;
            destino.IdCustoDespesa = origem.IdCustoDespesa;
            destino.IdContaMercadoriasAReceber = origem.IdContaMercadoriasAReceber;
            destino.IdContaTransferencias = origem.IdContaTransferencias;
            // These lines copy references, so both DTOs then point at the same account objects and
            // a change made through one shows in the other.
            destino.ContaDeEstoque = origem.ContaDeEstoque;
            destino.ContaDeOrcamento = origem.ContaDeOrcamento;
            destino.ContaDeCustoDespesa = origem.ContaDeCustoDespesa;
            destino.ContaMercadoriasAReceber = origem.ContaMercadoriasAReceber;
            destino.ContaTransferencias = origem.ContaTransferencias;
        }
    }
}
