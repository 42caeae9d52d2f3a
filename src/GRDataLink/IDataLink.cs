using DataTransfer.DTO;
using Domain.entity;
using System.Collections.Generic;

namespace GRDataLink
{
    /// <summary>
    /// Where the caches that work both online and offline read their data from.
    /// </summary>
    public interface IDataLink
    {
        List<AnoAgricolaDTO> ListaAnosAgricolas();
        List<EmpresaDTO> ListaEmpresas();
        List<GrupoDeEstoqueDTO> ListaGruposDeEstoque();
        List<LocalDeArmazenagemDTO> ListaLocaisDeArmazenagemPermitidos();
        List<Fazenda> ListaFazendas();
    }
}
