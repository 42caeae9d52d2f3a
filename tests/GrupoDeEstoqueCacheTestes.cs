/*
 * Checks that stock groups take their five accounts from the accounting-account cache, filter
 * active groups and reload. Accounts are written and loaded before groups, so group 1's ids 101 to
 * 105 can be found.
 */
using Facilities.Caches;
using System.Linq;
using Xunit;

namespace Facilities.Tests
{
    [Collection("Servidor")]
    public class GrupoDeEstoqueCacheTestes
    {
        [Fact]
        public void Grupos_recebem_as_cinco_contas_do_cache_de_contas()
        {
            Ambiente.Grava("ContabilidadeGerencialAPI/ContasContabeis", "[{'Id':101,'TimeStamp':[1]},{'Id':102,'TimeStamp':[1]},{'Id':103,'TimeStamp':[1]},{'Id':104,'TimeStamp':[1]},{'Id':105,'TimeStamp':[1]}]");
            Ambiente.Grava("EstoquesAPI/GruposDeEstoque", @"[
                {'Id':1,'Nome':'Sementes','Ativo':true,'IdContaContabil':101,'IdContaOrcamento':102,'IdCustoDespesa':103,'IdContaMercadoriasAReceber':104,'IdContaTransferencias':105,'TimeStamp':[1]},
                {'Id':2,'Nome':'Adubos','Ativo':true,'IdContaContabil':999,'TimeStamp':[1]},
                {'Id':3,'Nome':'Antigos','Ativo':false,'TimeStamp':[1]}]");
            // The account cache is loaded first; the group assertions rely on accounts already
            // present in it.
            Cache.ContaContabilCache.Carrega();
            Cache.GrupoDeEstoqueCache.Carrega();

            var grupo = Cache.GrupoDeEstoqueCache.Consulta(1);
            Assert.Equal(new[] { 101, 102, 103, 104, 105 }, new[] { grupo.ContaDeEstoque, grupo.ContaDeOrcamento, grupo.ContaDeCustoDespesa, grupo.ContaMercadoriasAReceber, grupo.ContaTransferencias }.Select(c => c.Id));
            // Group 2 points to account 999, which is not cached, so its account is null. Its
            // budget account is absent from the JSON and is also null.
            Assert.Null(Cache.GrupoDeEstoqueCache.Consulta(2).ContaDeEstoque);
            Assert.Null(Cache.GrupoDeEstoqueCache.Consulta(2).ContaDeOrcamento);
            // Group 3 is inactive and is left out. The others come back by Nome, so "Adubos"
            // precedes "Sementes" although its id is higher.
            Assert.Equal(new[] { "Adubos", "Sementes" }, Cache.GrupoDeEstoqueCache.GruposAtivos.Select(g => g.Nome));
            Assert.Null(Cache.GrupoDeEstoqueCache.Consulta((int?)null));

            // The version 9 matches the new record's TimeStamp.
            Assert.Equal(9, Ambiente.VersaoAposUmaCargaQueFalhou(Cache.GrupoDeEstoqueCache, "EstoquesAPI/GruposDeEstoque", "[{'Id':4,'Nome':'Novo','Ativo':true,'TimeStamp':[9]}]"));
            Assert.Equal("Novo", Cache.GrupoDeEstoqueCache.Consulta(4).Nome);
        }
    }
}
