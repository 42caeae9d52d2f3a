using DataTransfer.DTO;
using Infra.TypeExtension;
using System.Collections.Generic;
using System.Linq;
using WebserviceClients.Rest;

namespace Facilities.Caches
{
    /// <summary>
    /// Keeps the accounting accounts by id, loaded from the REST service.
    /// </summary>
    public class ContaContabilCache : CacheBase
    {
        private List<ContaContabilDTO> contas;
        private Dictionary<int, ContaContabilDTO> contasDic;

        public override void Carrega()
        {
            if (carregando)
                return;

            carregando = true;

            try
            {
                contas = RestClient.Get<List<ContaContabilDTO>>("ContabilidadeGerencialAPI/ContasContabeis");
                contasDic = contas.ToDictionary(c => c.Id);

                CalculaVersao();
            }
            finally
            {
                carregando = false;
            }
        }

        public override void CalculaVersao()
        {
            versao = contas == null || !contas.Any() ? 0 : contas.Max(e => e.TimeStamp.ConvertToInt());
        }

        /// <summary>
        /// Null for a null or unknown id.
        /// </summary>
        public ContaContabilDTO ConsultaContaPorId(int? id)
        {
            if (!id.HasValue)
                return null;

            AguardaCarregamento(contasDic != null);
            return contasDic.ContainsKey(id.Value) ? contasDic[id.Value] : null;
        }

        /// <summary>
        /// The account whose id the system parameter of that name holds.
        /// </summary>
        public ContaContabilDTO ConsultaContaParametrizada(string nome)
        {
            return ConsultaContaPorId(Cache.ParametroDeSistemaCache.ValorDeParametroAsInt(nome));
        }
    }
}
