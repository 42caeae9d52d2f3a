using System.Collections.Generic;

namespace DataTransfer.DTO
{
    /// <summary>
    /// The loan contracts with the names of their clients/suppliers sent apart, once each.
    /// </summary>
    public class ContratosDeMutuoDTO
    {
        public List<ContratoDeMutuoDTO> Contratos { get; set; }
        public Dictionary<int, string> NomesDosClientesFornecedores { get; set; }

        public void Denormalize()
        {
            foreach (ContratoDeMutuoDTO contrato in Contratos)
                contrato.NomeDoClienteFornecedor = NomesDosClientesFornecedores[contrato.IdClienteFornecedor];
        }
    }
}
