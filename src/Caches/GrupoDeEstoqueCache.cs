/*
 * Keeps an in-memory copy of the stock groups returned by GRDataLink, held both as a list in
 * server order and as a dictionary by Id. Each group is linked to its accounting accounts through
 * Cache.ContaContabilCache. Grupos and Consulta call Carrega on first use and wait while the
 * carregando flag inherited from CacheBase is set. Carrega keeps the instances that are already
 * cached, and versao follows the highest converted TimeStamp.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WebserviceClients;
using DataTransfer.DTO;
using Infra.TypeExtension;

namespace Facilities.Caches
{
    public class GrupoDeEstoqueCache : CacheBase
    {
        /// <summary>
        /// Both this list and gruposDic are first created by Carrega, so Adiciona and Exclui need a
        /// load to have happened before them.
        /// </summary>
        private List<GrupoDeEstoqueDTO> grupos;
        private Dictionary<int, GrupoDeEstoqueDTO> gruposDic;

        public List<GrupoDeEstoqueDTO> Grupos
        {
            get
            {
                // garante que os estoques são carregadas
                if (grupos == null || carregando)
                {
                    System.Windows.Forms.Application.UseWaitCursor = true;

                    // When carregando is already set, another thread is loading, so this caller
                    // only sleeps in the loop below; a Carrega run here is synchronous, so the
                    // loop then ends at once.
                    if (!carregando)
                        Carrega();

                    // espera ela acabar o carregamento
                    while (carregando)
                        System.Threading.Thread.Sleep(100);

                    System.Windows.Forms.Application.UseWaitCursor = false;
                }

                return grupos;
            }
        }

        public List<GrupoDeEstoqueDTO> GruposAtivos { get { return Grupos.Where(g => g.Ativo).OrderBy(g => g.Nome).ToList(); } }

        public override void Carrega()
        {
            if (carregando)
                return;

            carregando = true;

            try
            {
                var resp = GRDataLink.DataLinkProxy.DataLink.ListaGruposDeEstoque();

                // Index of the instances from the previous load, so groups still returned by the
                // server keep their object identity; it starts empty on the first load.
                gruposDic = grupos == null ? new Dictionary<int, GrupoDeEstoqueDTO>() : grupos.ToDictionary(e => e.Id);

                grupos = grupos ?? new List<GrupoDeEstoqueDTO>();
                grupos.Clear();

                foreach (var item in resp)
                {
                    if (!gruposDic.ContainsKey(item.Id))
                    {
                        gruposDic.Add(item.Id, item);
                        grupos.Add(item);
                    
                        carregaObjetosRelacionados(item);
                    }
                    else
                    {
                        var itemCache = gruposDic[item.Id];
                        grupos.Add(itemCache);
                        // Only a changed TimeStamp triggers Copia on the cached instance, which
                        // stays in the list either way.
                        if (!itemCache.TimeStamp.SequenceEqual(item.TimeStamp))
                            GrupoDeEstoqueDTO.Copia(item, itemCache);

                        // Account links are resolved again for every group on every load, changed
                        // or not.
                        carregaObjetosRelacionados(itemCache);
                    }
                }

                // Rebuilt from the refilled list, so groups the server no longer returns leave the
                // index too; an Id repeated in the response is appended twice and makes
                // ToDictionary throw, and finally still clears carregando.
                gruposDic = grupos.ToDictionary(e => e.Id);
                CalculaVersao();
            }
            finally
            {
                carregando = false;
            }
        }

        public override void CalculaVersao()
        {
            // Highest ConvertToInt of any TimeStamp, e.g. converted values 5, 9 and 3 give 9; a
            // null or empty list gives 0.
            versao = grupos == null || !grupos.Any() ? 0 : grupos.OrderByDescending(e => e.TimeStamp.ConvertToInt()).Select(e => e.TimeStamp.ConvertToInt()).First();
        }

        public GrupoDeEstoqueDTO Consulta(int id)
        {
            // garante que os estoques são carregadas
            if (grupos == null || carregando)
            {
                System.Windows.Forms.Application.UseWaitCursor = true;

                if (!carregando)
                    Carrega();

                // espera ela acabar o carregamento
                while (carregando)
                    System.Threading.Thread.Sleep(100);

                System.Windows.Forms.Application.UseWaitCursor = false;
            }

            return gruposDic.ContainsKey(id) ? gruposDic[id] : null;
        }

        public GrupoDeEstoqueDTO Consulta(int? id)
        {
            if (id != null)
                return Consulta(id.Value);
            
            return null;
        }

        public void Adiciona(GrupoDeEstoqueDTO grupo)
        {
            grupos.Add(grupo);
            // A duplicate Id makes Dictionary.Add throw ArgumentException after the list already
            // holds the group.
            gruposDic.Add(grupo.Id, grupo);
            CalculaVersao();
        }

        public void Exclui(GrupoDeEstoqueDTO grupo)
        {
            grupos.Remove(grupo);
            gruposDic.Remove(grupo.Id);
            CalculaVersao();
        }

        private void carregaObjetosRelacionados(GrupoDeEstoqueDTO grupo)
        {
            grupo.ContaDeEstoque = Cache.ContaContabilCache.ConsultaContaPorId(grupo.IdContaContabil);
            grupo.ContaDeOrcamento = Cache.ContaContabilCache.ConsultaContaPorId(grupo.IdContaOrcamento);
            grupo.ContaDeCustoDespesa = Cache.ContaContabilCache.ConsultaContaPorId(grupo.IdCustoDespesa);
            grupo.ContaMercadoriasAReceber = Cache.ContaContabilCache.ConsultaContaPorId(grupo.IdContaMercadoriasAReceber);
            grupo.ContaTransferencias = Cache.ContaContabilCache.ConsultaContaPorId(grupo.IdContaTransferencias);
        }
    }
}
