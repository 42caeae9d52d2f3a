/*
 * Tests AnoAgricolaCache against ServidorSubstituto. Each case serves a year list and the
 * ID_ANO_AGRICOLA_ATUAL parameter, reloads the cache, and checks the lists, lookups by id and by
 * date, the current-year fallback, and how reloads update existing instances.
 */
using Facilities.Caches;
using System;
using System.Linq;
using Xunit;

namespace Facilities.Tests
{
    /// <summary>
    /// Because it is in the Servidor collection, xUnit does not run it in parallel with the other
    /// tests that change the served files, Login and the static caches.
    /// </summary>
    [Collection("Servidor")]
    public class AnoAgricolaCacheTestes
    {
        private static void Carrega(string anos, string idAtual)
        {
            Ambiente.Grava("PlanejamentoAgricolaAPI/AnosAgricolas", anos);
            // The parameter is served and reloaded before the year cache loads, so both sources
            // are current when it reloads.
            Ambiente.GravaParametros("ID_ANO_AGRICOLA_ATUAL", idAtual);
            Cache.AnoAgricolaCache.Carrega();
        }

        /// <summary>
        /// Years 10 (inactive), 11 and 12, with back-to-back July–June ranges, all at TimeStamp 1.
        /// </summary>
        private const string TresAnos = @"[
            {'Id':10,'Ativo':false,'AnoFormatado':'2024/2025','DataInicial':'2024-07-01','DataFinal':'2025-06-30','TimeStamp':[1]},
            {'Id':11,'Ativo':true,'AnoFormatado':'2025/2026','DataInicial':'2025-07-01','DataFinal':'2026-06-30','TimeStamp':[1]},
            {'Id':12,'Ativo':true,'AnoFormatado':'2026/2027','DataInicial':'2026-07-01','DataFinal':'2027-06-30','TimeStamp':[1]}]";

        [Fact]
        public void Lista_ativos_atual_e_consultas()
        {
            Carrega(TresAnos, "11");
            AnoAgricolaCache cache = Cache.AnoAgricolaCache;

            Assert.Equal(new[] { 10, 11, 12 }, cache.AnosAgricolas.Select(a => a.Id));
            // Active years only, newest first.
            Assert.Equal(new[] { 12, 11 }, cache.AnosAgricolasAtivos.Select(a => a.Id));
            Assert.Equal(11, cache.AnoAgricolaAtual.Id);
            Assert.Same(cache.AnosAgricolas[0], cache.Consulta(10));
            // Date bounds are inclusive: 30 June 2026 is the last day of year 11 and 1 July 2026
            // the first of year 12.
            Assert.Equal(11, cache.Consulta(new DateTime(2026, 6, 30)).Id);
            Assert.Equal(12, cache.Consulta(new DateTime(2026, 7, 1)).Id);
            Assert.Null(cache.Consulta(new DateTime(2030, 1, 1)));
            Assert.Null(cache.Consulta(99));
            Assert.Null(cache.Consulta((int?)null));

            // Only the last year's TimeStamp changes to 9, and Versao comes back as 9, so a load
            // that threw does not stop the next one from applying.
            Assert.Equal(9, Ambiente.VersaoAposUmaCargaQueFalhou(cache, "PlanejamentoAgricolaAPI/AnosAgricolas", TresAnos.Replace("[1]}]", "[9]}]")));
            Assert.Equal(12, cache.Consulta(12).Id);
        }

        [Fact]
        public void Atual_desconhecido_usa_o_primeiro_ativo_e_sem_ativos_lanca()
        {
            Carrega(TresAnos, "99");
            // Unknown id 99 falls back to the first active year, which is 12.
            Assert.Equal(12, Cache.AnoAgricolaCache.AnoAgricolaAtual.Id);

            Carrega("[{'Id':10,'Ativo':false,'AnoFormatado':'2024/2025','TimeStamp':[1]}]", "");
            // With no active year, reading AnoAgricolaAtual throws; the load itself does not.
            Assert.Equal("Nenhum ano ativo foi encontrado!", Assert.Throws<Exception>(() => Cache.AnoAgricolaCache.AnoAgricolaAtual).Message);
        }

        [Fact]
        public void Recarga_mantem_as_instancias_e_copia_so_o_que_mudou_de_TimeStamp()
        {
            Carrega(TresAnos, "11");
            var ano = Cache.AnoAgricolaCache.Consulta(11);

            // With the same TimeStamp, the changed text is ignored and the old instance stays.
            Carrega(TresAnos.Replace("'2025/2026'", "'mudou sem TimeStamp'"), "11");
            Assert.Same(ano, Cache.AnoAgricolaCache.AnosAgricolas[1]);
            Assert.Equal("2025/2026", ano.AnoFormatado);

            // A new TimeStamp copies the text into the existing instance, so references held by
            // callers stay valid.
            Carrega(TresAnos.Replace("'2025/2026','DataInicial':'2025-07-01','DataFinal':'2026-06-30','TimeStamp':[1]", "'25/26','DataInicial':'2025-07-01','DataFinal':'2026-06-30','TimeStamp':[2]"), "11");
            Assert.Same(ano, Cache.AnoAgricolaCache.Consulta(11));
            Assert.Equal("25/26", ano.AnoFormatado);
        }
    }
}
