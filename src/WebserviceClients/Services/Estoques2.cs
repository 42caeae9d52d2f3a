using DataTransfer.Proxy;
using System.Collections.Generic;

namespace WebserviceClients.Services
{
    /// <summary>
    /// Client of the server's Estoques2 service: each method posts its arguments to Estoques2/&lt;method&gt;.
    /// </summary>
    public static class Estoques2
    {
        public static List<BalancaProxy> ListaBalancas(string sessionId)
        {
            return ClienteHttp.Envia<List<BalancaProxy>>("Estoques2/ListaBalancas", sessionId, new { });
        }
    }
}
