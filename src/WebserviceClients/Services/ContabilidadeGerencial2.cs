/*
 * Three argument-free calls to the server's ContabilidadeGerencial2 service. Each sends only the
 * session id through ClienteHttp.Envia and deserializes the answer as the declared return type.
 */
using DataTransfer.DTO;
using System.Collections.Generic;

namespace WebserviceClients.Services
{
    /// <summary>
    /// Client of the server's ContabilidadeGerencial2 service: each method posts its arguments to ContabilidadeGerencial2/&lt;method&gt;.
    /// </summary>
    public static class ContabilidadeGerencial2
    {
        /// <summary>
        /// Answers a single hierarchy object rather than a list like the other two calls.
        /// </summary>
        public static HierarquiaDeContasDoBudgetDTO ConsultaHierarquiaDeContasDoBudget(string sessionId)
        {
            return ClienteHttp.Envia<HierarquiaDeContasDoBudgetDTO>("ContabilidadeGerencial2/ConsultaHierarquiaDeContasDoBudget", sessionId, new { });
        }

        public static List<CfopDTO> ListaCfops(string sessionId)
        {
            return ClienteHttp.Envia<List<CfopDTO>>("ContabilidadeGerencial2/ListaCfops", sessionId, new { });
        }

        /// <summary>
        /// This is a separate path from ListaCfops, and the server decides which CFOPs it includes.
        /// </summary>
        public static List<CfopDTO> ListaCfopsUtilizaveisEmNFSe(string sessionId)
        {
            return ClienteHttp.Envia<List<CfopDTO>>("ContabilidadeGerencial2/ListaCfopsUtilizaveisEmNFSe", sessionId, new { });
        }
    }
}
