/*
 * Groups the six tax parameters and lists their supplier ids in the fixed order IR, PIS, COFINS,
 * CSLL, ISS, INSS.
 */
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class ParametrosDasRetencoesDeImpostosDTO
    {
        public ParametroDeRetencaoDeImpostoDTO ParametroIR { get; set; }
        public ParametroDeRetencaoDeImpostoDTO ParametroPIS { get; set; }
        public ParametroDeRetencaoDeImpostoDTO ParametroCOFINS { get; set; }
        public ParametroDeRetencaoDeImpostoDTO ParametroCSLL { get; set; }
        public ParametroDeRetencaoDeImpostoDTO ParametroISS { get; set; }
        public ParametroDeRetencaoDeImpostoDTO ParametroINSS { get; set; }

        public List<int> IdsFornecedores()
        {
            // Duplicates are kept, so one supplier on two taxes appears twice; all six parameters
            // must be set, since reading IdFornecedor on a null one throws.
            return new List<int>
            {
                ParametroIR.IdFornecedor,
                ParametroPIS.IdFornecedor,
                ParametroCOFINS.IdFornecedor,
                ParametroCSLL.IdFornecedor,
                ParametroISS.IdFornecedor,
                ParametroINSS.IdFornecedor
            };
        }
    }
}
