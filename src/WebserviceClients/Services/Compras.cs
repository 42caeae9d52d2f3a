using System.Collections.Generic;

namespace WebserviceClients.Services
{
    /// <summary>
    /// Client of the server's Compras service: each method posts its arguments to Compras/&lt;method&gt;.
    /// </summary>
    public static class Compras
    {
        public static List<string> ListaEspecialidades(string sessionId)
        {
            return ClienteHttp.Envia<List<string>>("Compras/ListaEspecialidades", sessionId, new { });
        }
    }
}
