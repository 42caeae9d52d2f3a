/*
 * Fetches every client and supplier with one REST GET and keeps them as a list and as a dictionary
 * by Id, for lookups by id and for the supplier subset. Each reader first calls
 * AguardaCarregamento, which runs Carrega on first use; Carrega raises carregando around the
 * request and recomputes versao from the rows.
 */
using DataTransfer.DTO;
using Infra.TypeExtension;
using System.Collections.Generic;
using System.Linq;
using WebserviceClients.Rest;

namespace Facilities.Caches
{
    /// <summary>
    /// Keeps the clients and suppliers by id, loaded from the REST service.
    /// </summary>
    public class ClienteFornecedorCache : CacheBase
    {
        private List<ClienteFornecedorDTO> clientesFornecedores;
        private Dictionary<int, ClienteFornecedorDTO> clientesFornecedoresDic;

        public List<ClienteFornecedorDTO> Fornecedores
        {
            get
            {
                AguardaCarregamento(clientesFornecedores != null);
                // Filters again on every read into a new list whose elements are the cached
                // objects themselves.
                return clientesFornecedores.Where(c => c.IsFornecedor).ToList();
            }
        }

        public override void Carrega()
        {
            if (carregando)
                return;

            carregando = true;

            try
            {
                clientesFornecedores = RestClient.Get<List<ClienteFornecedorDTO>>("FinanceiroAPI/ClientesFornecedores");
                clientesFornecedoresDic = clientesFornecedores.ToDictionary(c => c.Id);

                CalculaVersao();
            }
            finally
            {
                carregando = false;
            }
        }

        public override void CalculaVersao()
        {
            // Rows whose TimeStamp ends 00 00 01 0A and 00 00 00 FF give 266 and 255, so versao
            // becomes 266; no rows gives 0.
            versao = clientesFornecedores == null || !clientesFornecedores.Any() ? 0 : clientesFornecedores.Max(e => e.TimeStamp.ConvertToInt());
        }

        public ClienteFornecedorDTO Consulta(int id)
        {
            AguardaCarregamento(clientesFornecedoresDic != null);
            return clientesFornecedoresDic.ContainsKey(id) ? clientesFornecedoresDic[id] : null;
        }
    }
}
