/*
 * Argument-free calls to the server's Graos service. Each sends the session id through
 * ClienteHttp.Envia and returns the deserialized list.
 */
using DataTransfer.DTO;
using System.Collections.Generic;

namespace WebserviceClients.Services
{
    /// <summary>
    /// Client of the server's Graos service: each method posts its arguments to Graos/&lt;method&gt;.
    /// </summary>
    public static class Graos
    {
        /// <summary>
        /// Returns plain strings, with no DTO.
        /// </summary>
        public static List<string> ListaLocaisDeDestinoDosRomaneios(string sessionId)
        {
            return ClienteHttp.Envia<List<string>>("Graos/ListaLocaisDeDestinoDosRomaneios", sessionId, new { });
        }

        /// <summary>
        /// A 404 from the server reaches the caller as a WebException, as the CacheLocal.Motoristas
        /// test shows.
        /// </summary>
        public static List<MotoristaDTO> ListaMotoristas(string sessionId)
        {
            return ClienteHttp.Envia<List<MotoristaDTO>>("Graos/ListaMotoristas", sessionId, new { });
        }

        public static List<TabelaDeClassificacaoDeGraosDTO> ListaTabelasDeClassificacaoDTO(string sessionId)
        {
            return ClienteHttp.Envia<List<TabelaDeClassificacaoDeGraosDTO>>("Graos/ListaTabelasDeClassificacaoDTO", sessionId, new { });
        }
    }
}
