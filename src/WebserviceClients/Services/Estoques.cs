using DataTransfer.DTO;
using System.Collections.Generic;

namespace WebserviceClients.Services
{
    /// <summary>
    /// Client of the server's Estoques service: each method posts its arguments to Estoques/&lt;method&gt;.
    /// </summary>
    public static class Estoques
    {
        public static List<string> ListaNomesDeRequisitantes(string sessionId)
        {
            return ClienteHttp.Envia<List<string>>("Estoques/ListaNomesDeRequisitantes", sessionId, new { });
        }

        public static List<LocalDeArmazenagemDTO> ListaLocaisDeArmazenagem(string sessionId)
        {
            return ClienteHttp.Envia<List<LocalDeArmazenagemDTO>>("Estoques/ListaLocaisDeArmazenagem", sessionId, new { });
        }
    }
}
