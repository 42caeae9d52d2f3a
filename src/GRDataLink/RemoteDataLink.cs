/*
 * Implements IDataLink with one REST GET per list through RestClient, so each request carries
 * Login.SessionId as it stands at call time, and the JSON reply is deserialized straight into the
 * list. Nothing is kept between calls, so each call asks the server again. DataLinkProxy starts
 * with an instance of this class.
 */
using DataTransfer.DTO;
using Domain.entity;
using System.Collections.Generic;
using WebserviceClients.Rest;

namespace GRDataLink
{
    /// <summary>
    /// The online data link: reads each list from the server's REST API.
    /// </summary>
    public class RemoteDataLink : IDataLink
    {
        public List<AnoAgricolaDTO> ListaAnosAgricolas()
        {
            return RestClient.Get<List<AnoAgricolaDTO>>("PlanejamentoAgricolaAPI/AnosAgricolas");
        }

        public List<EmpresaDTO> ListaEmpresas()
        {
            return RestClient.Get<List<EmpresaDTO>>("AdministracaoAPI/Empresas");
        }

        public List<GrupoDeEstoqueDTO> ListaGruposDeEstoque()
        {
            return RestClient.Get<List<GrupoDeEstoqueDTO>>("EstoquesAPI/GruposDeEstoque");
        }

        public List<LocalDeArmazenagemDTO> ListaLocaisDeArmazenagemPermitidos()
        {
            return RestClient.Get<List<LocalDeArmazenagemDTO>>("EstoquesAPI/LocaisDeArmazenagem/Permitidos");
        }

        public List<Fazenda> ListaFazendas()
        {
            return RestClient.Get<List<Fazenda>>("PlanejamentoAgricolaAPI/Fazendas");
        }
    }
}
