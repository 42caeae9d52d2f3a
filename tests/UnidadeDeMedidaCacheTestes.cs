/*
 * Checks that measurement units link to their basic unit and filter active units. It also checks
 * lookup by abbreviation and which active units are compatible with a stock item's unit. KG and L
 * have no basic unit, while SC60, ARROBA and TON point to KG.
 */
using DataTransfer.DTO;
using Facilities.Caches;
using System.Linq;
using Xunit;

namespace Facilities.Tests
{
    [Collection("Servidor")]
    public class UnidadeDeMedidaCacheTestes
    {
        [Fact]
        public void Unidades_basicas_ligadas_e_ativas_compativeis()
        {
            Ambiente.Grava("EstoquesAPI/UnidadesDeMedida", @"[
                {'Id':1,'Abreviatura':'KG','IsAtiva':true,'TimeStamp':[1]},
                {'Id':2,'Abreviatura':'SC60','IsAtiva':true,'IdUnidadeBasica':1,'TimeStamp':[1]},
                {'Id':3,'Abreviatura':'ARROBA','IsAtiva':false,'IdUnidadeBasica':1,'TimeStamp':[1]},
                {'Id':4,'Abreviatura':'L','IsAtiva':true,'TimeStamp':[1]},
                {'Id':5,'Abreviatura':'TON','IsAtiva':true,'IdUnidadeBasica':1,'TimeStamp':[1]}]");
            Cache.UnidadeDeMedidaCache.Carrega();
            UnidadeDeMedidaCache cache = Cache.UnidadeDeMedidaCache;

            // Units with no IdUnidadeBasica are the basic ones.
            Assert.Equal(new[] { "KG", "L" }, cache.UnidadesBasicas.Select(u => u.Abreviatura));
            // SC60's basic unit is the very cached KG instance, not a copy.
            Assert.Same(cache.Consulta(1), cache.Consulta(2).UnidadeBasica);
            // Inactive ARROBA is excluded, and the result is sorted by Abreviatura.
            Assert.Equal(new[] { "KG", "L", "SC60", "TON" }, cache.UnidadesAtivas.Select(u => u.Abreviatura));
            // The abbreviation lookup trims spaces and ignores case, so " sc60 " finds unit 2.
            Assert.Equal(2, cache.Consulta(" sc60 ").Id);
            Assert.Null(cache.Consulta(""));
            // Unit 2's basic unit is KG, so the active units sharing that base are KG itself, SC60
            // and TON. L has another base and ARROBA is inactive.
            Assert.Equal(new[] { "KG", "SC60", "TON" }, cache.UnidadesAtivasCompativeis(new ItemDeEstoqueDTO() { IdUnidade = 2 }).Select(u => u.Abreviatura));
            // A null item gives all four active units.
            Assert.Equal(4, cache.UnidadesAtivasCompativeis(null).Count);
            // A basic unit yields the same set as the units derived from it.
            Assert.Equal(new[] { "KG", "SC60", "TON" }, cache.UnidadesAtivasCompativeis(new ItemDeEstoqueDTO() { IdUnidade = 1 }).Select(u => u.Abreviatura));

            // The version 9 matches the new record's TimeStamp.
            Assert.Equal(9, Ambiente.VersaoAposUmaCargaQueFalhou(cache, "EstoquesAPI/UnidadesDeMedida", "[{'Id':6,'Abreviatura':'M3','IsAtiva':true,'TimeStamp':[9]}]"));
            Assert.Equal("M3", cache.Consulta(6).Abreviatura);
        }
    }
}
