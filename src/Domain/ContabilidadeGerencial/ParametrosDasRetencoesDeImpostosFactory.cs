/*
 * Builds a parameter from a tax name and account, leaving due day, supplier id and name at their
 * defaults.
 */
using DataTransfer.DTO;

namespace Domain.ContabilidadeGerencial
{
    public class ParametrosDasRetencoesDeImpostosFactory
    {
        public ParametroDeRetencaoDeImpostoDTO CriaParametro(string imposto, ContaContabilDTO conta)
        {
            return new ParametroDeRetencaoDeImpostoDTO() { Imposto = imposto, ContaContabil = conta };
        }
    }
}
