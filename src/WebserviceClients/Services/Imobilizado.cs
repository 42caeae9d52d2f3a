/*
 * Calls to the server's Imobilizado service through ClienteHttp.Envia. Two of them carry arguments
 * in the anonymous object under their parameter names.
 */
using DataTransfer.DTO;
using Domain.entity;
using System.Collections.Generic;

namespace WebserviceClients.Services
{
    /// <summary>
    /// Client of the server's Imobilizado service: each method posts its arguments to Imobilizado/&lt;method&gt;.
    /// </summary>
    public static class Imobilizado
    {
        public static List<CategoriaDeImobilizado> ListaCategoriasDeImobilizado(string sessionId)
        {
            return ClienteHttp.Envia<List<CategoriaDeImobilizado>>("Imobilizado/ListaCategoriasDeImobilizado", sessionId, new { });
        }

        /// <summary>
        /// The filter DTO is sent whole as the property filtro. The answer is one container, which
        /// the tests show with Municipios and Itens collections.
        /// </summary>
        public static ImoveisRuraisDTO ListaImoveisRurais(string sessionId, FiltroDeImoveisRuraisDTO filtro)
        {
            return ClienteHttp.Envia<ImoveisRuraisDTO>("Imobilizado/ListaImoveisRurais", sessionId, new { filtro });
        }

        /// <summary>
        /// Both flags are sent under their own names and are interpreted only by the server.
        /// </summary>
        public static List<ItemDeImobilizadoDTO> ListaItensDeImobilizado(string sessionId, bool apenasAtivos, bool incluiBaixados)
        {
            return ClienteHttp.Envia<List<ItemDeImobilizadoDTO>>("Imobilizado/ListaItensDeImobilizado", sessionId, new { apenasAtivos, incluiBaixados });
        }

        public static List<ItemDeImobilizadoDTO> ListaItensQueConsomemCombustivel(string sessionId)
        {
            return ClienteHttp.Envia<List<ItemDeImobilizadoDTO>>("Imobilizado/ListaItensQueConsomemCombustivel", sessionId, new { });
        }
    }
}
