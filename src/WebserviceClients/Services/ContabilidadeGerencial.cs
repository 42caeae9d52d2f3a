/*
 * Thin wrappers over the server's ContabilidadeGerencial calls. Each method sends the session id
 * and an anonymous object of arguments to one fixed path through ClienteHttp.Envia, and returns
 * the answer deserialized as its declared type. Results are returned directly and are not stored
 * in this class.
 */
using DataTransfer.DTO;
using Domain.entity;
using System.Collections.Generic;

namespace WebserviceClients.Services
{
    /// <summary>
    /// Client of the server's ContabilidadeGerencial service: each method posts its arguments to ContabilidadeGerencial/&lt;method&gt;.
    /// </summary>
    public static class ContabilidadeGerencial
    {
        /// <summary>
        /// Returns Domain entities, while the three calls below return CentroDeCustoDTO.
        /// </summary>
        public static List<CentroDeCusto> ListaCentrosDeCustos(string sessionId)
        {
            return ClienteHttp.Envia<List<CentroDeCusto>>("ContabilidadeGerencial/ListaCentrosDeCustos", sessionId, new { });
        }

        public static List<CentroDeCustoDTO> ListaCentrosDeCustosAtivos(string sessionId)
        {
            return ClienteHttp.Envia<List<CentroDeCustoDTO>>("ContabilidadeGerencial/ListaCentrosDeCustosAtivos", sessionId, new { });
        }

        public static List<CentroDeCustoDTO> ListaCentrosDeCustosDTO(string sessionId)
        {
            return ClienteHttp.Envia<List<CentroDeCustoDTO>>("ContabilidadeGerencial/ListaCentrosDeCustosDTO", sessionId, new { });
        }

        /// <summary>
        /// The argument object carries origem under that same name. The tests serve
        /// CacheLocal.CentrosDeCustosDaPecuaria from this path.
        /// </summary>
        public static List<CentroDeCustoDTO> ListaCentrosDeCustosDaOrigem(string sessionId, string origem)
        {
            return ClienteHttp.Envia<List<CentroDeCustoDTO>>("ContabilidadeGerencial/ListaCentrosDeCustosDaOrigem", sessionId, new { origem });
        }

        /// <summary>
        /// Returns entities, while ListaGrausDeContasContabeis, a different path, returns DTOs.
        /// </summary>
        public static List<GrauDeContaContabil> ListaGrausDeContaContabil(string sessionId)
        {
            return ClienteHttp.Envia<List<GrauDeContaContabil>>("ContabilidadeGerencial/ListaGrausDeContaContabil", sessionId, new { });
        }

        public static List<GrauDeContaContabilDTO> ListaGrausDeContasContabeis(string sessionId)
        {
            return ClienteHttp.Envia<List<GrauDeContaContabilDTO>>("ContabilidadeGerencial/ListaGrausDeContasContabeis", sessionId, new { });
        }
    }
}
