using DataTransfer.Proxy;
using Domain.entity;
using System.Collections.Generic;

namespace WebserviceClients.Services
{
    /// <summary>
    /// Client of the server's Servicos service: each method posts its arguments to Servicos/&lt;method&gt;.
    /// </summary>
    public static class Servicos
    {
        public static List<ContratoDeServicosProxy> ListaContratosAtivos(string sessionId)
        {
            return ClienteHttp.Envia<List<ContratoDeServicosProxy>>("Servicos/ListaContratosAtivos", sessionId, new { });
        }

        public static List<Servico> ListaServicos(string sessionId)
        {
            return ClienteHttp.Envia<List<Servico>>("Servicos/ListaServicos", sessionId, new { });
        }
    }
}
