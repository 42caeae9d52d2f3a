using DataTransfer.DTO;
using System.Collections.Generic;

namespace WebserviceClients.Services
{
    /// <summary>
    /// Client of the server's Financeiro2 service: each method posts its arguments to Financeiro2/&lt;method&gt;.
    /// </summary>
    public static class Financeiro2
    {
        public static List<ContaDeAdiantamentoDTO> ListaContasDeAdiantamento(string sessionId)
        {
            return ClienteHttp.Envia<List<ContaDeAdiantamentoDTO>>("Financeiro2/ListaContasDeAdiantamento", sessionId, new { });
        }
    }
}
