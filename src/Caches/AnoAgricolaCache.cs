/*
 * Keeps the agricultural years returned by DataLinkProxy.DataLink in memory as a list plus an Id
 * index, and answers lookups by Id, by nullable Id, by date and for the current year. Readers go
 * through AnosAgricolas or Consulta. If nothing is loaded yet, or a load is running, they start
 * Carrega when no load is under way, then poll every 100 ms until the inherited carregando flag
 * clears, with the wait cursor shown meanwhile. Carrega refreshes in place, keeping each cached
 * object's identity. CalculaVersao then stores the highest timestamp as versao.
 */
using DataTransfer.DTO;
using GRDataLink;
using Infra.TypeExtension;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using WebserviceClients.Services;

namespace Facilities.Caches
{
    public class AnoAgricolaCache : CacheBase
    {
        /// <summary>
        /// The same list instance is kept across reloads; it is null only until the first load.
        /// </summary>
        List<AnoAgricolaDTO> anosAgricolas = null;
        /// <summary>
        /// Id index; it is rebuilt at the end of every load so it holds exactly the objects now in
        /// the list.
        /// </summary>
        Dictionary<int, AnoAgricolaDTO> anosAgricolasDic = null;

        public List<AnoAgricolaDTO> AnosAgricolas
        {
            get
            {
                // Fast path only when data exists and no load is in progress; otherwise the caller
                // waits for a fresh load.
                if (anosAgricolas != null && !carregando)
                    return anosAgricolas;

                Application.UseWaitCursor = true;
                if (!carregando)
                    Carrega();
                // A caller that found another load already running waits here for it instead of
                // starting a second one.
                while (carregando)
                    Thread.Sleep(100);
                Application.UseWaitCursor = false;

                return anosAgricolas;
            }
        }

        /// <summary>
        /// Builds a new list on each call, so callers can reorder it without touching the cache.
        /// </summary>
        public List<AnoAgricolaDTO> AnosAgricolasAtivos
        {
            get
            {
                return AnosAgricolas
                    .Where(ano => ano.Ativo)
                    .OrderByDescending(ano => ano.AnoFormatado)
                    .ToList();
            }
        }

        public AnoAgricolaDTO AnoAgricolaAtual
        {
            get
            {
                // Falls back to the first active year in AnosAgricolasAtivos order when the
                // parameter's Id is not cached, and throws only when there is no active year at
                // all.
                var idAgricolaAtual = Cache.ParametroDeSistemaCache.Consulta("ID_ANO_AGRICOLA_ATUAL").ValorAsInt;
                var result = Consulta(idAgricolaAtual);

                if(result != null){
                    return result;
                }

                if (!AnosAgricolasAtivos.Any())
                    throw new Exception("Nenhum ano ativo foi encontrado!");

                return AnosAgricolasAtivos.First();
            }
        }

        /// <summary>
        /// Carrega todos os Anos Agrícolas (DataLink)
        /// </summary>
        public override void Carrega()
        {
            if (carregando)
                return;

            carregando = true;

            try
            {
                List<AnoAgricolaDTO> dtos = DataLinkProxy.DataLink.ListaAnosAgricolas();

                // The old contents are indexed before the list is cleared, so incoming DTOs can be
                // matched to the objects callers already hold; on the first load the index starts
                // empty.
                anosAgricolasDic = anosAgricolas == null
                    ? new Dictionary<int, AnoAgricolaDTO>()
                    : anosAgricolas.ToDictionary(e => e.Id);

                anosAgricolas = anosAgricolas ?? new List<AnoAgricolaDTO>();
                // Clearing instead of replacing lets holders of the list see the refreshed
                // contents.
                anosAgricolas.Clear();
                foreach (AnoAgricolaDTO dto in dtos)
                    if (!anosAgricolasDic.ContainsKey(dto.Id))
                    {
                        anosAgricolasDic.Add(dto.Id, dto);
                        anosAgricolas.Add(dto);
                    }
                    else
                    {
                        // The existing instance, not the new DTO, goes into the list, so outside
                        // references stay current.
                        AnoAgricolaDTO objExistente = anosAgricolasDic[dto.Id];
                        anosAgricolas.Add(objExistente);

                        // Timestamps are compared byte by byte; Copia runs only when they differ.
                        bool iguais = objExistente.TimeStamp.SequenceEqual(dto.TimeStamp);
                        if (!iguais)
                            AnoAgricolaDTO.Copia(dto, objExistente);
                    }

                // Rebuilt from the refilled list so years removed at the source drop out of the index.
                anosAgricolasDic = anosAgricolas.ToDictionary(e => e.Id);
                CalculaVersao();
            }
            finally
            {
                // Runs even if ListaAnosAgricolas throws, so waiting readers stop polling and read
                // whatever the fields hold.
                carregando = false;
            }
        }

        public override void CalculaVersao()
        {
            // Highest timestamp as an int, e.g. timestamps converting to 5, 9 and 7 give 9; an
            // empty or unloaded list gives 0.
            versao = anosAgricolas == null || !anosAgricolas.Any()
                ? 0
                : anosAgricolas
                    .OrderByDescending(e => e.TimeStamp.ConvertToInt())
                    .Select(e => e.TimeStamp.ConvertToInt())
                    .First();
        }

        public AnoAgricolaDTO Consulta(int id)
        {
            // Missing Ids return null instead of throwing.
            if (anosAgricolasDic != null && !carregando)
                if (!anosAgricolasDic.ContainsKey(id))
                    return null;
                else
                    return anosAgricolasDic[id];

            Application.UseWaitCursor = true;
            if (!carregando)
                Carrega();
            while (carregando)
                Thread.Sleep(100);
            Application.UseWaitCursor = false;

            if (!anosAgricolasDic.ContainsKey(id))
                return null;
            else
                return anosAgricolasDic[id];
        }

        public AnoAgricolaDTO Consulta(int? id)
        {
            if (!id.HasValue)
                return null;
            else
                return Consulta(id.Value);
        }

        public AnoAgricolaDTO Consulta(DateTime data)
        {
            // Both bounds are inclusive; returns the first matching year in list order, or null
            // when no range contains the date.
            return this.AnosAgricolas
                .FirstOrDefault(a => a.DataInicial <= data && a.DataFinal >= data);
        }
    }
}
