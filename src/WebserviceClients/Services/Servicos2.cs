using Domain.entity;
using System.Collections.Generic;

namespace WebserviceClients.Services
{
    /// <summary>
    /// Client of the server's Servicos2 service: each method posts its arguments to Servicos2/&lt;method&gt;.
    /// </summary>
    public static class Servicos2
    {
        public static List<Obrigacao> ListaObrigacoes(string sessionId)
        {
            return ClienteHttp.Envia<List<Obrigacao>>("Servicos2/ListaObrigacoes", sessionId, new { });
        }

        public static List<string> ListaTiposDeObrigacoes(string sessionId)
        {
            return ClienteHttp.Envia<List<string>>("Servicos2/ListaTiposDeObrigacoes", sessionId, new { });
        }
    }
}
