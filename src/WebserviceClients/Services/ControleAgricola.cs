using DataTransfer.DTO;
using System.Collections.Generic;

namespace WebserviceClients.Services
{
    /// <summary>
    /// Client of the server's ControleAgricola service: each method posts its arguments to ControleAgricola/&lt;method&gt;.
    /// </summary>
    public static class ControleAgricola
    {
        public static List<OperadorDTO> ListaOperadores(string sessionId)
        {
            return ClienteHttp.Envia<List<OperadorDTO>>("ControleAgricola/ListaOperadores", sessionId, new { });
        }
    }
}
