/*
 * Wraps three argument-free Financeiro calls; each sends the session id to its path via
 * ClienteHttp.Envia and returns the deserialized list.
 */
using DataTransfer.DTO;
using Domain.entity;
using System.Collections.Generic;

namespace WebserviceClients.Services
{
    /// <summary>
    /// Client of the server's Financeiro service: each method posts its arguments to Financeiro/&lt;method&gt;.
    /// </summary>
    public static class Financeiro
    {
        public static List<Banco> ListaBancos(string sessionId)
        {
            return ClienteHttp.Envia<List<Banco>>("Financeiro/ListaBancos", sessionId, new { });
        }

        /// <summary>
        /// Accounts come back with their IdsUsuariosAutorizados. The tests show
        /// CacheLocal.ContasCorrentesPermitidas narrowing them to the signed-in user.
        /// </summary>
        public static List<ContaCorrenteDTO> ListaContasCorrentes(string sessionId)
        {
            return ClienteHttp.Envia<List<ContaCorrenteDTO>>("Financeiro/ListaContasCorrentes", sessionId, new { });
        }

        /// <summary>
        /// The tests feed this list to CacheLocal, which splits it into entrada and saida views.
        /// </summary>
        public static List<EventoFinanceiro> ListaEventosFinanceiros(string sessionId)
        {
            return ClienteHttp.Envia<List<EventoFinanceiro>>("Financeiro/ListaEventosFinanceiros", sessionId, new { });
        }
    }
}
