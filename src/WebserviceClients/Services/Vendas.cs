/*
 * Six argument-free calls to the server's Vendas service. Each sends only the session id through
 * ClienteHttp.Envia to its own path and returns the deserialized list; nothing is kept between
 * calls.
 */
using DataTransfer.DTO;
using Domain.entity;
using System.Collections.Generic;

namespace WebserviceClients.Services
{
    /// <summary>
    /// Client of the server's Vendas service: each method posts its arguments to Vendas/&lt;method&gt;.
    /// </summary>
    public static class Vendas
    {
        /// <summary>
        /// Condutores, proprietários and veículos are three separate requests, and nothing here
        /// links their results.
        /// </summary>
        public static List<CondutorDTO> ListaCondutores(string sessionId)
        {
            return ClienteHttp.Envia<List<CondutorDTO>>("Vendas/ListaCondutores", sessionId, new { });
        }

        /// <summary>
        /// Returns Domain entities, while the other five calls return DTOs or strings.
        /// </summary>
        public static List<FaturaPadrao> ListaFaturasPadrao(string sessionId)
        {
            return ClienteHttp.Envia<List<FaturaPadrao>>("Vendas/ListaFaturasPadrao", sessionId, new { });
        }

        public static List<InscricaoEstadualDTO> ListaInscricoesEstaduais(string sessionId)
        {
            return ClienteHttp.Envia<List<InscricaoEstadualDTO>>("Vendas/ListaInscricoesEstaduais", sessionId, new { });
        }

        /// <summary>
        /// Plain strings, so callers get the place names only, without ids.
        /// </summary>
        public static List<string> ListaLocaisDeEntrega(string sessionId)
        {
            return ClienteHttp.Envia<List<string>>("Vendas/ListaLocaisDeEntrega", sessionId, new { });
        }

        public static List<ProprietarioDeVeiculoDTO> ListaProprietariosDeVeiculos(string sessionId)
        {
            return ClienteHttp.Envia<List<ProprietarioDeVeiculoDTO>>("Vendas/ListaProprietariosDeVeiculos", sessionId, new { });
        }

        public static List<VeiculoDTO> ListaVeiculos(string sessionId)
        {
            return ClienteHttp.Envia<List<VeiculoDTO>>("Vendas/ListaVeiculos", sessionId, new { });
        }
    }
}
