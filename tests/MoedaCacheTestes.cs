/*
 * Checks which currencies count as active and how the cache version comes from the records'
 * TimeStamp byte arrays.
 */
using Facilities.Caches;
using System.Linq;
using Xunit;

namespace Facilities.Tests
{
    [Collection("Servidor")]
    public class MoedaCacheTestes
    {
        [Fact]
        public void Ativas_sao_a_moeda_1_e_as_cotadas()
        {
            Ambiente.Grava("Financeiro3/ListaMoedas", @"[
                {'Id':4,'DataDaPrimeiraCotacao':'2020-01-02','DataDaUltimaCotacao':'2026-12-11','ValorDaUltimaCotacaoVenda':5.43,'TimeStamp':[1]},
                {'Id':1,'TimeStamp':[1]},
                {'Id':2,'DataDaPrimeiraCotacao':'2020-01-02','DataDaUltimaCotacao':'2026-12-11','TimeStamp':[1]},
                {'Id':3,'DataDaPrimeiraCotacao':'2020-01-02','ValorDaUltimaCotacaoVenda':1.1,'TimeStamp':[1]}]");
            Cache.MoedaCache.Carrega();

            // Currency 1 is active with no quotes at all. Currency 4 has first and last quote
            // dates plus a sale value. Currency 2 lacks the value and currency 3 lacks the last
            // date, so both are excluded. The result is ordered by id although 4 is first in the
            // JSON.
            Assert.Equal(new[] { 1, 4 }, Cache.MoedaCache.MoedasAtivas.Select(m => m.Id));
            Assert.Equal(5.43m, Cache.MoedaCache.Consulta(4).ValorDaUltimaCotacaoVenda);
            Assert.Null(Cache.MoedaCache.Consulta(9));

            // After reload only currency 1 remains, and it stays active.
            Assert.Equal(9, Ambiente.VersaoAposUmaCargaQueFalhou(Cache.MoedaCache, "Financeiro3/ListaMoedas", "[{'Id':1,'TimeStamp':[9]}]"));
            Assert.Equal(new[] { 1 }, Cache.MoedaCache.MoedasAtivas.Select(m => m.Id));
        }

        [Fact]
        public void Versao_e_o_maior_TimeStamp_pelos_quatro_ultimos_bytes()
        {
            Ambiente.Grava("Financeiro3/ListaMoedas", "[{'Id':1,'TimeStamp':[255,255,255,255,0,0,1,2]},{'Id':2,'TimeStamp':[0,0,0,0,0,0,1,1]},{'Id':3,'TimeStamp':[0,0,0,0,0,0,0,255]}]");
            Cache.MoedaCache.Carrega();

            // The last four bytes are read big-endian: record 1 gives 0,0,1,2 = 258, record 2
            // gives 257 and record 3 gives 255. The leading 255 bytes of record 1 are ignored, and
            // the maximum is 258.
            Assert.Equal(258, Cache.MoedaCache.Versao);

            Ambiente.Grava("Financeiro3/ListaMoedas", "[]");
            Cache.MoedaCache.Carrega();
            // An empty list gives version 0.
            Assert.Equal(0, Cache.MoedaCache.Versao);
        }
    }
}
