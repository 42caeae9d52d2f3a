/*
 * Caches storage locations fetched in bulk from the Estoques service with the login session, but
 * only when DataLinkProxy.DataLink is a RemoteDataLink. Locais returns the cached locations joined
 * to EmpresaCache.Empresas and sorted by name. LocaisPermitidos asks the DataLink directly when
 * offline and otherwise filters Locais by the logged-in user. Carrega merges into the existing
 * list and index the same way as the other caches, but always copies fresh data into cached
 * objects. Adiciona and Exclui patch list, index and version without a reload.
 */
using DataTransfer.DTO;
using Facilities.classes;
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
    public class LocalDeArmazenagemCache : CacheBase
    {
        /// <summary>
        /// Kept in name order, because Carrega sorts the service result before merging.
        /// </summary>
        List<LocalDeArmazenagemDTO> locais = null;
        Dictionary<int, LocalDeArmazenagemDTO> locaisDic = null;

        public List<LocalDeArmazenagemDTO> Locais
        {
            get
            {
                // Offline mode fails here before any cached data is read or loaded.
                if (DataLinkProxy.DataLink.GetType() != typeof(RemoteDataLink))
                    throw new Exception("Operação não permitida em modo offline!");

                // The inner join drops any location whose IdEmpresa has no matching company.
                // Callers get a new name-sorted list, not the cached one.
                if (locais != null && !carregando)
                    return locais
                        .Join(
                            Cache.EmpresaCache.Empresas, 
                            l => l.IdEmpresa, 
                            e => e.Id, 
                            (l, e) => new { l, e })
                        .OrderBy(a => a.l.Nome)
                        .Select(a => a.l)
                        .ToList();

                Application.UseWaitCursor = true;
                if (!carregando)
                    Carrega();
                while (carregando)
                    Thread.Sleep(100);
                Application.UseWaitCursor = false;

                // Same projection as the fast path, applied after the wait finishes.
                return locais
                        .Join(
                            Cache.EmpresaCache.Empresas, 
                            l => l.IdEmpresa, 
                            e => e.Id, 
                            (l, e) => new { l, e })
                        .OrderBy(a => a.l.Nome)
                        .Select(a => a.l)
                        .ToList();
            }
        }

        /// <summary>
        /// Online, a location is listed only when its IdsUsuariosAutorizados contains
        /// Login.IdUsuario.
        /// </summary>
        public List<LocalDeArmazenagemDTO> LocaisPermitidos
        {
            get
            {
                // Se for offline, solicita a lista ao DataLink...
                if (DataLinkProxy.DataLink.GetType() != typeof(RemoteDataLink))
                    return DataLinkProxy.DataLink.ListaLocaisDeArmazenagemPermitidos();

                // Se for online, filtra a lista do cache...
                return Locais
                    .Where(local => local.IdsUsuariosAutorizados.Contains(Login.IdUsuario))
                    .ToList();
            }
        }

        /// <summary>
        /// Carrega todos os Locais de Armazenagem
        /// Obs.: a interface com o WebService é via REST;
        ///       os dados são obtidos em bloco para um Cache local.
        /// </summary>
        public override void Carrega()
        {
            if (carregando)
                return;

            carregando = true;

            try
            {
                // Sorting here fixes the order of the refilled cached list.
                List<LocalDeArmazenagemDTO> dtos = Estoques.ListaLocaisDeArmazenagem(Login.SessionId)
                    .OrderBy(l => l.Nome)
                    .ToList();

                // The old contents are indexed first so reloaded DTOs are matched to instances
                // callers already hold; on the first load the index starts empty.
                locaisDic = locais == null 
                    ? new Dictionary<int, LocalDeArmazenagemDTO>()
                    : locais.ToDictionary(l => l.Id);

                // The list instance is reused and cleared so existing holders see the new
                // contents.
                locais = locais ?? new List<LocalDeArmazenagemDTO>();
                locais.Clear();
                foreach (LocalDeArmazenagemDTO dto in dtos)
                    if (!locaisDic.ContainsKey(dto.Id))
                    {
                        locaisDic.Add(dto.Id, dto);
                        locais.Add(dto);
                    }
                    else 
                    {
                        // The cached instance stays in the list; unlike the other caches, no
                        // timestamp comparison gates the copy below.
                        LocalDeArmazenagemDTO objExistente = locaisDic[dto.Id];
                        locais.Add(objExistente);

                        // Na atualização do cache eu preciso do método Copia diretamente dos DTOs
                        // Assim estou trazendo todas as informações do DTO e não apenas parte delas.
                        LocalDeArmazenagemDTO.Copia(dto, objExistente);
                    }
            
                // Rebuilt from the refilled list so locations missing from the new result drop out
                // of the index.
                locaisDic = locais.ToDictionary(u => u.Id);

                CalculaVersao();
            }
            finally
            {
                // Clears the flag even when the service call throws, so waiting callers stop
                // polling.
                carregando = false;
            }
        }

        public override void CalculaVersao()
        {
            // versao becomes the highest timestamp as an int, or 0 when nothing is loaded.
            versao = locais == null || !locais.Any()
                ? 0
                : locais
                    .OrderByDescending(l => l.TimeStamp.ConvertToInt())
                    .Select(l => l.TimeStamp.ConvertToInt())
                    .First();
        }

        public LocalDeArmazenagemDTO Consulta(int id)
        {
            // Direct lookup when loaded and idle; an unknown Id gives null.
            if (locaisDic != null && !carregando)
                if (!locaisDic.ContainsKey(id))
                    return null;
                else
                    return locaisDic[id];

            Application.UseWaitCursor = true;
            if (!carregando)
                Carrega();
            while (carregando)
                Thread.Sleep(100);
            Application.UseWaitCursor = false;

            if (!locaisDic.ContainsKey(id))
                return null;
            else
                return locaisDic[id];
        }

        /// <summary>
        /// A null Id gives null without loading anything.
        /// </summary>
        public LocalDeArmazenagemDTO Consulta(int? id)
        {
            if (id.HasValue)
                return Consulta(id.Value);
            else
                return null;
        }

        /// <summary>
        /// Needs a prior load, since both collections are null before it; Dictionary.Add throws on
        /// an Id already indexed.
        /// </summary>
        public void Adiciona(LocalDeArmazenagemDTO local)
        {
            locais.Add(local);
            locaisDic.Add(local.Id, local);
            CalculaVersao();
        }

        /// <summary>
        /// Both removals ignore an entry that is not present; the version is recomputed, so it can
        /// drop.
        /// </summary>
        public void Exclui(LocalDeArmazenagemDTO local)
        {
            locais.Remove(local);
            locaisDic.Remove(local.Id);
            CalculaVersao();
        }
    }
}
