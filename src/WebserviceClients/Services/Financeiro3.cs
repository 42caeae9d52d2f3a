/*
 * Calls to the server's Financeiro3 service. Each posts only the session id via ClienteHttp.Envia
 * and returns the deserialized answer.
 */
using DataTransfer.DTO;
using System.Collections.Generic;

namespace WebserviceClients.Services
{
    /// <summary>
    /// Client of the server's Financeiro3 service: each method posts its arguments to Financeiro3/&lt;method&gt;.
    /// </summary>
    public static class Financeiro3
    {
        public static List<CategoriaDeClienteFornecedorDTO> ListaCategoriasDeClientesFornecedores(string sessionId)
        {
            return ClienteHttp.Envia<List<CategoriaDeClienteFornecedorDTO>>("Financeiro3/ListaCategoriasDeClientesFornecedores", sessionId, new { });
        }

        /// <summary>
        /// Despite the Lista name, this returns one container. The tests show it holding Contratos
        /// plus a NomesDosClientesFornecedores map keyed by id, which CacheLocal uses to fill each
        /// contract's name.
        /// </summary>
        public static ContratosDeMutuoDTO ListaContratosDeMutuo(string sessionId)
        {
            return ClienteHttp.Envia<ContratosDeMutuoDTO>("Financeiro3/ListaContratosDeMutuo", sessionId, new { });
        }

        /// <summary>
        /// The test environment serves an empty list here at startup so the first cache load has
        /// something to read.
        /// </summary>
        public static List<MoedaDTO> ListaMoedas(string sessionId)
        {
            return ClienteHttp.Envia<List<MoedaDTO>>("Financeiro3/ListaMoedas", sessionId, new { });
        }

        public static List<ParametroDeFolhaDePagamentoDTO> ListaParametrosDeFolhaDePagamento(string sessionId)
        {
            return ClienteHttp.Envia<List<ParametroDeFolhaDePagamentoDTO>>("Financeiro3/ListaParametrosDeFolhaDePagamento", sessionId, new { });
        }
    }
}
