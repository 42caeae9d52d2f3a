/*
 * Caches units of measure read from the EstoquesAPI/UnidadesDeMedida REST endpoint, with an Id
 * index and a link from each derived unit to its basic unit object. Callers read it through
 * Unidades, filtered views and several Consulta overloads. Those views cover basic units, active
 * units and active units compatible with a stock item. Loading uses the same wait-and-poll pattern
 * and in-place merge as the other caches. Cached objects are overwritten only when their timestamp
 * changes. After each merge a second pass fills UnidadeBasica from the index. Adiciona and Exclui
 * adjust the cache locally.
 */
using DataTransfer.DTO;
using GRDataLink;
using Infra.TypeExtension;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using WebserviceClients;
using WebserviceClients.Rest;

namespace Facilities.Caches
{
    public class UnidadeDeMedidaCache : CacheBase
    {
        List<UnidadeDeMedidaDTO> unidades = null;
        Dictionary<int, UnidadeDeMedidaDTO> unidadesDic = null;

        public List<UnidadeDeMedidaDTO> Unidades
        {
            get
            {
                if (unidades != null && !carregando)
                    return unidades;

                Application.UseWaitCursor = true;
                if (!carregando)
                    Carrega();
                while (carregando)
                    Thread.Sleep(100);
                Application.UseWaitCursor = false;

                return unidades;
            }
        }

        /// <summary>
        /// A unit is basic when it has no IdUnidadeBasica.
        /// </summary>
        public List<UnidadeDeMedidaDTO> UnidadesBasicas
        {
            get
            {
                return Unidades
                    .Where(u => !u.IdUnidadeBasica.HasValue)
                    .OrderBy(u => u.Abreviatura)
                    .ToList();
            }
        }

        public List<UnidadeDeMedidaDTO> UnidadesAtivas
        {
            get
            {
                // Reads through the shared Cache.UnidadeDeMedidaCache instance rather than this
                // object's Unidades.
                return Cache.UnidadeDeMedidaCache.Unidades.Where(u => u.IsAtiva)
                    .OrderBy(u => u.Abreviatura)
                    .ToList();
            }
        }

        /// <summary>
        /// Carrega todas as Unidades de Medidas
        /// Obs.: a interface com o WebService é via JSON.
        /// </summary>
        public override void Carrega()
        {
            if (carregando)
                return;

            carregando = true;

            try
            {
                // The JSON response is deserialized straight into the DTO list.
                List<UnidadeDeMedidaDTO> dtos = RestClient.Get<List<UnidadeDeMedidaDTO>>("EstoquesAPI/UnidadesDeMedida");

                unidadesDic = unidades == null
                    ? new Dictionary<int, UnidadeDeMedidaDTO>()
                    : unidades.ToDictionary(e => e.Id);

                unidades = unidades ?? new List<UnidadeDeMedidaDTO>();
                unidades.Clear();
                foreach (UnidadeDeMedidaDTO dto in dtos)
                    if (!unidadesDic.ContainsKey(dto.Id))
                    {
                        unidadesDic.Add(dto.Id, dto);
                        unidades.Add(dto);
                    }
                    else
                    {
                        UnidadeDeMedidaDTO objExistente = unidadesDic[dto.Id];
                        unidades.Add(objExistente);

                        // Byte-by-byte timestamp check; unchanged units are not copied.
                        bool iguais = objExistente.TimeStamp.SequenceEqual(dto.TimeStamp);

                        if (!iguais)
                            UnidadeDeMedidaDTO.Copia(dto, objExistente);
                    }

                // The index is rebuilt first so the linking pass sees every unit now loaded.
                unidadesDic = unidades.ToDictionary(u => u.Id);
                // A derived unit can point to a basic unit that appears later in the response. A
                // basic Id with no loaded match leaves UnidadeBasica as it was.
                foreach (UnidadeDeMedidaDTO unidade in unidades)
                    if (unidade.IdUnidadeBasica.HasValue)
                        if (unidadesDic.ContainsKey(unidade.IdUnidadeBasica.Value))
                            unidade.UnidadeBasica = unidadesDic[unidade.IdUnidadeBasica.Value];

                CalculaVersao();
            }
            finally
            {
                // Cleared in finally so a failed request does not leave callers polling forever.
                carregando = false;
            }
        }

        public override void CalculaVersao()
        {
            // The highest timestamp as an int becomes versao; an empty cache gives 0.
            versao = unidades == null || !unidades.Any()
                ? 0
                : unidades
                    .OrderByDescending(e => e.TimeStamp.ConvertToInt())
                    .Select(e => e.TimeStamp.ConvertToInt())
                    .First();
        }

        public UnidadeDeMedidaDTO Consulta(int id)
        {
            // Direct index lookup when loaded and idle; an unknown Id yields null.
            if (unidadesDic != null && !carregando)
                if (!unidadesDic.ContainsKey(id))
                    return null;
                else
                    return unidadesDic[id];

            Application.UseWaitCursor = true;
            if (!carregando)
                Carrega();
            while (carregando)
                Thread.Sleep(100);
            Application.UseWaitCursor = false;

            if (!unidadesDic.ContainsKey(id))
                return null;
            else
                return unidadesDic[id];
        }

        public UnidadeDeMedidaDTO Consulta(int? id)
        {
            if (id.HasValue)
                return Consulta(id.Value);
            else
                return null;
        }

        /// <summary>
        /// Both sides are trimmed and upper-cased, so " kg" matches "KG". Null or empty input
        /// returns null without loading.
        /// </summary>
        public UnidadeDeMedidaDTO Consulta(string abreviatura)
        {
            if (!string.IsNullOrEmpty(abreviatura))
                return Unidades.FirstOrDefault(u => u.Abreviatura.Trim().ToUpper() == abreviatura.Trim().ToUpper());
            else
                return null;
        }

        /// <summary>
        /// Before the first load, the unit passed in is not added; the list is filled only from the
        /// server.
        /// </summary>
        public void Adiciona(UnidadeDeMedidaDTO unidade)
        {
            if (unidades == null)
            {
                Carrega();
                return;
            }

            unidades.Add(unidade);
            unidadesDic.Add(unidade.Id, unidade);
            CalculaVersao();
        }

        /// <summary>
        /// Entries not present are ignored by both removals; the version is then recomputed.
        /// </summary>
        public void Exclui(UnidadeDeMedidaDTO unidade)
        {
            unidades.Remove(unidade);
            unidadesDic.Remove(unidade.Id);
            CalculaVersao();
        }

        /// <summary>
        /// With item unit 3 whose basic unit is 1, active units match when their Id is 3 or 1, or
        /// their IdUnidadeBasica is 3 or 1. A null item returns every active unit.
        /// </summary>
        public List<UnidadeDeMedidaDTO> UnidadesAtivasCompativeis(ItemDeEstoqueDTO itemDeEstoque)
        {
            // Null item, unknown unit or a basic unit gives a null basic Id, which then matches
            // no unit.
            int? idUnidadeBasicaDoItem = Consulta(itemDeEstoque?.IdUnidade)?.IdUnidadeBasica;

            return Cache.UnidadeDeMedidaCache.Unidades
                .Where(u => {
                    if (!u.IsAtiva)
                        return false;
                    
                    // The HasValue guard matters: with a null basic Id, the lifted == between two
                    // nulls is true, so without it every basic unit would match.
                    return (itemDeEstoque == null)
                        || (u.Id == itemDeEstoque.IdUnidade)
                        || (u.IdUnidadeBasica == itemDeEstoque.IdUnidade)
                        || (idUnidadeBasicaDoItem.HasValue && u.IdUnidadeBasica == idUnidadeBasicaDoItem)
                        || (u.Id == idUnidadeBasicaDoItem);
                })
                .OrderBy(u => u.Abreviatura)
                .ToList();
        }
    }
}
