/*
 * Wraps six server calls that each POST an empty JSON object through ClienteHttp.Envia with the
 * session id the caller passes, not Login.SessionId, and deserialize the reply into a list of the
 * named type. Because the body object is not null, Envia takes its POST branch and sets the JSON
 * content type; a null argument there would send a GET instead.
 */
using DataTransfer.DTO;
using Domain.entity;
using System.Collections.Generic;

namespace WebserviceClients.Services
{
    /// <summary>
    /// Client of the server's Administracao service: each method posts its arguments to Administracao/&lt;method&gt;.
    /// </summary>
    public static class Administracao
    {
        public static List<ElementoDeInterfaceDTO> ListaElementosDeInterface(string sessionId)
        {
            return ClienteHttp.Envia<List<ElementoDeInterfaceDTO>>("Administracao/ListaElementosDeInterface", sessionId, new { });
        }

        public static List<ModeloDeEmailDTO> ListaModelosDeEmail(string sessionId)
        {
            return ClienteHttp.Envia<List<ModeloDeEmailDTO>>("Administracao/ListaModelosDeEmail", sessionId, new { });
        }

        public static List<ParametroDeSistemaDTO> ListaParametrosDeSistema(string sessionId)
        {
            return ClienteHttp.Envia<List<ParametroDeSistemaDTO>>("Administracao/ListaParametrosDeSistema", sessionId, new { });
        }

        public static List<PerfilDTO> ListaPerfis(string sessionId)
        {
            return ClienteHttp.Envia<List<PerfilDTO>>("Administracao/ListaPerfis", sessionId, new { });
        }

        /// <summary>
        /// This list is typed with the Domain.entity class, while the other five use DTO types.
        /// </summary>
        public static List<TipoDeDocumento> ListaTiposDeDocumentos(string sessionId)
        {
            return ClienteHttp.Envia<List<TipoDeDocumento>>("Administracao/ListaTiposDeDocumentos", sessionId, new { });
        }

        public static List<UsuarioDTO> ListaUsuarios(string sessionId)
        {
            return ClienteHttp.Envia<List<UsuarioDTO>>("Administracao/ListaUsuarios", sessionId, new { });
        }
    }
}
