using DataTransfer.DTO;
using System.Collections.Generic;

namespace WebserviceClients.Services
{
    /// <summary>
    /// Client of the server's PecuariaService service: each method posts its arguments to PecuariaService/&lt;method&gt;.
    /// </summary>
    public static class PecuariaService
    {
        public static List<LocalDePecuariaDTO> ListaLocaisDePecuaria(string sessionId)
        {
            return ClienteHttp.Envia<List<LocalDePecuariaDTO>>("PecuariaService/ListaLocaisDePecuaria", sessionId, new { });
        }

        public static List<RacaAnimalDTO> ListaRacasAnimais(string sessionId)
        {
            return ClienteHttp.Envia<List<RacaAnimalDTO>>("PecuariaService/ListaRacasAnimais", sessionId, new { });
        }
    }
}
