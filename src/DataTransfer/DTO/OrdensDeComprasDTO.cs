using System.Collections.Generic;

namespace DataTransfer.DTO
{
    /// <summary>
    /// The purchase orders with the names of their suppliers sent apart, once each.
    /// </summary>
    public class OrdensDeComprasDTO
    {
        public List<OrdemDeCompraDTO> Ordens { get; set; }
        public Dictionary<int, string> NomesDosFornecedores { get; set; }

        public void Denormaliza()
        {
            foreach (OrdemDeCompraDTO ordem in Ordens)
                ordem.NomeDoFornecedor = NomesDosFornecedores[ordem.IdFornecedor];
        }
    }
}
