/*
 * Argument-free calls to the server's PlanejamentoAgricola service. Each posts the session id via
 * ClienteHttp.Envia and returns the deserialized list.
 */
using DataTransfer.DTO;
using Domain.entity;
using System.Collections.Generic;

namespace WebserviceClients.Services
{
    /// <summary>
    /// Client of the server's PlanejamentoAgricola service: each method posts its arguments to PlanejamentoAgricola/&lt;method&gt;.
    /// </summary>
    public static class PlanejamentoAgricola
    {
        public static List<CulturaDTO> ListaCulturas(string sessionId)
        {
            return ClienteHttp.Envia<List<CulturaDTO>>("PlanejamentoAgricola/ListaCulturas", sessionId, new { });
        }

        /// <summary>
        /// Lavouras and talhões come back as Domain entities, while ListaCulturas returns DTOs.
        /// </summary>
        public static List<Lavoura> ListaLavouras(string sessionId)
        {
            return ClienteHttp.Envia<List<Lavoura>>("PlanejamentoAgricola/ListaLavouras", sessionId, new { });
        }

        public static List<Talhao> ListaTalhoes(string sessionId)
        {
            return ClienteHttp.Envia<List<Talhao>>("PlanejamentoAgricola/ListaTalhoes", sessionId, new { });
        }
    }
}
