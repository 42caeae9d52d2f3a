using DataTransfer.DTO;
using Domain.entity;
using System.Collections.Generic;

namespace WebserviceClients.Services
{
    /// <summary>
    /// Client of the server's Racao service: each method posts its arguments to Racao/&lt;method&gt;.
    /// </summary>
    public static class Racao
    {
        public static List<CentroDeCustoDTO> ListaCentrosDeCustosAtivosRelacionadosAGranjas(string sessionId)
        {
            return ClienteHttp.Envia<List<CentroDeCustoDTO>>("Racao/ListaCentrosDeCustosAtivosRelacionadosAGranjas", sessionId, new { });
        }

        public static List<Granja> ListaGranjas(string sessionId, bool apenasAtivas, bool apenasPermitidas)
        {
            return ClienteHttp.Envia<List<Granja>>("Racao/ListaGranjas", sessionId, new { apenasAtivas, apenasPermitidas });
        }
    }
}
