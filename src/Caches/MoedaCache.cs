/*
 * Caches the currencies listed by Services.Financeiro3 for the current Login.SessionId, as a list
 * in server order plus a dictionary by Id. Moedas and Consulta load on first use and wait while
 * carregando is set. Carrega keeps existing MoedaDTO instances and calls MoedaDTO.Copy on them
 * only when their TimeStamp differs. versao is the highest converted TimeStamp.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Services = WebserviceClients.Services;
using DataTransfer.DTO;
using Facilities.classes;
using Infra.TypeExtension;

namespace Facilities.Caches
{
    public class MoedaCache : CacheBase
    {
        private List<MoedaDTO> moedas;
        private Dictionary<int, MoedaDTO> moedasDic;

        /// <summary>
        /// Returns the same list instance that later loads clear and refill, so a caller holding it
        /// sees reloads in place.
        /// </summary>
        public List<MoedaDTO> Moedas
        {
            get
            {
                // garante que as moedas são carregadas
                if (moedas == null || carregando)
                {
                    System.Windows.Forms.Application.UseWaitCursor = true;

                    if (!carregando)
                        Carrega();

                    // espera ela acabar o carregamento
                    while (carregando)
                        System.Threading.Thread.Sleep(100);

                    System.Windows.Forms.Application.UseWaitCursor = false;
                }

                return moedas;
            }
        }

        public List<MoedaDTO> MoedasAtivas
        {
            // The entry with Id 1 is kept whenever present; any other currency needs the first and
            // last quotation dates and the last sale value all non-null. The result is ordered by
            // Id and rebuilt on every read.
            get { return Moedas.Where(m => m.Id == 1 || (m.DataDaPrimeiraCotacao != null && m.DataDaUltimaCotacao != null && m.ValorDaUltimaCotacaoVenda != null)).OrderBy(m => m.Id).ToList(); }
        }

        public override void Carrega()
        {
            if (carregando)
                return;

            carregando = true;

            try
            {
                List<MoedaDTO> resp = Services.Financeiro3.ListaMoedas(Login.SessionId);

                // Index of the previous load's instances; on the first load it starts empty, so
                // every response item is added as received.
                moedasDic = moedas == null ? new Dictionary<int, MoedaDTO>() : moedas.ToDictionary(e => e.Id);

                moedas = moedas ?? new List<MoedaDTO>();
                // Cleared and refilled in server order; the dictionary is then rebuilt from it, so a
                // currency no longer returned drops from both.
                moedas.Clear();

                foreach (MoedaDTO item in resp)
                {
                    if (!moedasDic.ContainsKey(item.Id))
                    {
                        moedasDic.Add(item.Id, item);
                        moedas.Add(item);
                    }
                    else
                    {
                        MoedaDTO moeda = moedasDic[item.Id];
                        moedas.Add(moeda);
                        // With an equal TimeStamp the cached object is left untouched.
                        if (!moeda.TimeStamp.SequenceEqual(item.TimeStamp))
                            MoedaDTO.Copy(item, moeda);
                    }
                }

                moedasDic = moedas.ToDictionary(e => e.Id);
                CalculaVersao();
            }
            finally
            {
                carregando = false;
            }
        }
        
        public override void CalculaVersao()
        {
            // Largest ConvertToInt over all TimeStamps, or 0 with no currencies; converted values
            // 2 and 7 give a version of 7.
            versao = moedas == null || !moedas.Any() ? 0 : moedas.OrderByDescending(e => e.TimeStamp.ConvertToInt()).Select(e => e.TimeStamp.ConvertToInt()).First();
        }

        public MoedaDTO Consulta(int id)
        {
            // garante que as moedas são carregadas
            if (moedas == null || carregando)
            {
                System.Windows.Forms.Application.UseWaitCursor = true;

                if(!carregando)
                    Carrega();

                // espera ela acabar o carregamento
                while(carregando)
                    System.Threading.Thread.Sleep(100);

                System.Windows.Forms.Application.UseWaitCursor = false;
            }

            // An unknown Id yields null instead of throwing.
            return moedasDic.ContainsKey(id) ? moedasDic[id] : null;
        }

        /// <summary>
        /// Needs a prior load, because moedas and moedasDic stay null until Carrega runs.
        /// </summary>
        public void Exclui(MoedaDTO moeda)
        {
            moedas.Remove(moeda);
            moedasDic.Remove(moeda.Id);
            CalculaVersao();
        }
    }
}
