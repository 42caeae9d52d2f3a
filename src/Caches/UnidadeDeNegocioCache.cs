/*
 * Fetches every business unit with one REST GET into a list and an Id dictionary. Consulta goes
 * through AguardaCarregamento, which loads on first use, then returns the unit for the id or null
 * when it is absent. A Carrega call made while carregando is set returns at once.
 */
using DataTransfer.DTO;
using Infra.TypeExtension;
using System.Collections.Generic;
using System.Linq;
using WebserviceClients.Rest;

namespace Facilities.Caches
{
    /// <summary>
    /// Keeps the business units by id, loaded from the REST service.
    /// </summary>
    public class UnidadeDeNegocioCache : CacheBase
    {
        private List<UnidadeDeNegocioDTO> unidades;
        private Dictionary<int, UnidadeDeNegocioDTO> unidadesDic;

        public override void Carrega()
        {
            if (carregando)
                return;

            carregando = true;

            try
            {
                unidades = RestClient.Get<List<UnidadeDeNegocioDTO>>("AdministracaoAPI/UnidadesDeNegocio");
                // A repeated Id makes ToDictionary throw; the finally block still clears
                // carregando.
                unidadesDic = unidades.ToDictionary(u => u.Id);

                CalculaVersao();
            }
            finally
            {
                carregando = false;
            }
        }

        public override void CalculaVersao()
        {
            versao = unidades == null || !unidades.Any() ? 0 : unidades.Max(e => e.TimeStamp.ConvertToInt());
        }

        public UnidadeDeNegocioDTO Consulta(int id)
        {
            AguardaCarregamento(unidadesDic != null);
            return unidadesDic.ContainsKey(id) ? unidadesDic[id] : null;
        }
    }
}
