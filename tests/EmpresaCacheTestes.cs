/*
 * Checks the company cache's lookups, filters and reload. The data is rewritten and the cache is
 * reset before every test. Four companies are used: company 2 is inactive, companies 1 and 3 share
 * a CnpjCpf, and company 4 has an all-zero document.
 */
using Facilities.Caches;
using System.Linq;
using Xunit;

namespace Facilities.Tests
{
    [Collection("Servidor")]
    public class EmpresaCacheTestes
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so this runs before each one. Calling
        /// Reinicia after rewriting the data stops the shared cache from keeping companies left by
        /// an earlier test.
        /// </summary>
        public EmpresaCacheTestes()
        {
            Ambiente.Grava("AdministracaoAPI/Empresas", @"[
                {'Id':1,'Ativa':true,'RazaoSocial':'Boa Vista','CnpjCpf':'12.345.678/0001-90','TimeStamp':[1]},
                {'Id':2,'Ativa':false,'RazaoSocial':'Serra Azul','CnpjCpf':'98.765.432/0001-10','TimeStamp':[1]},
                {'Id':3,'Ativa':true,'RazaoSocial':'Boa Vista Filial','CnpjCpf':'12.345.678/0001-90','TimeStamp':[1]},
                {'Id':4,'Ativa':true,'RazaoSocial':'Sem documento','CnpjCpf':'000.000.000-00','TimeStamp':[1]}]");
            Cache.EmpresaCache.Reinicia();
        }

        [Fact]
        public void Ativas_consultas_e_distintas_pelo_CnpjCpf()
        {
            EmpresaCache cache = Cache.EmpresaCache;

            Assert.Equal(new[] { 1, 3, 4 }, cache.EmpresasAtivas.Select(e => e.Id));
            Assert.Equal("Serra Azul", cache.Consulta(2).RazaoSocial);
            Assert.Null(cache.Consulta(9));
            Assert.Null(cache.Consulta((int?)null));
            // Digits alone match the stored punctuated document, so the comparison ignores
            // formatting.
            Assert.Equal(2, cache.ConsultaEmpresaPeloCnpjCpf("98765432000110").Id);
            // Companies 1 and 3 share this document, and the single lookup yields company 1.
            Assert.Equal(1, cache.ConsultaEmpresaPeloCnpjCpf("12.345.678/0001-90").Id);
            Assert.Equal(new[] { 1, 3 }, cache.ListaEmpresasAtivasPeloCnpjCpf("12.345.678/0001-90").Select(e => e.Id));
            // Company 3 drops out as a duplicate document of company 1. The ids are sorted because
            // the order of the distinct list is not asserted.
            Assert.Equal(new[] { 1, 4 }, cache.ListaEmpresasDistintasAtivas().Select(e => e.Id).OrderBy(id => id));

            // The expected version 9 is the TimeStamp of the one new record. The next line
            // confirms the reloaded data replaced the old list.
            Assert.Equal(9, Ambiente.VersaoAposUmaCargaQueFalhou(cache, "AdministracaoAPI/Empresas", "[{'Id':5,'Ativa':true,'RazaoSocial':'Nova','CnpjCpf':'1','TimeStamp':[9]}]"));
            Assert.Equal("Nova", cache.Consulta(5).RazaoSocial);
        }

        [Fact]
        public void CnpjCpf_zerado_ou_nulo_nao_encontra_empresa()
        {
            // Company 4 is active with this zeroed document, yet no company is found. The list
            // lookup gives null, not an empty list.
            Assert.Null(Cache.EmpresaCache.ConsultaEmpresaPeloCnpjCpf("000.000.000-00"));
            Assert.Null(Cache.EmpresaCache.ConsultaEmpresaPeloCnpjCpf(null));
            Assert.Null(Cache.EmpresaCache.ListaEmpresasAtivasPeloCnpjCpf("00.000.000/0000-00"));
        }
    }
}
