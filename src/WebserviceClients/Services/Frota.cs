using DataTransfer.DTO;
using System.Collections.Generic;

namespace WebserviceClients.Services
{
    /// <summary>
    /// Client of the server's Frota service: each method posts its arguments to Frota/&lt;method&gt;.
    /// </summary>
    public static class Frota
    {
        public static List<TipoDeManutencaoDTO> ListaTiposDeManutencoes(string sessionId)
        {
            return ClienteHttp.Envia<List<TipoDeManutencaoDTO>>("Frota/ListaTiposDeManutencoes", sessionId, new { });
        }
    }
}
