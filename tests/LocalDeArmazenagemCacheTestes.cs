/*
 * Checks which storage places the cache lists, which ones the user may access, and that reload
 * works. Only company 1 is recorded, so place 3, which belongs to company 5, refers to an unknown
 * company.
 */
using Facilities.Caches;
using System.Linq;
using Xunit;

namespace Facilities.Tests
{
    [Collection("Servidor")]
    public class LocalDeArmazenagemCacheTestes
    {
        [Fact]
        public void Locais_das_empresas_conhecidas_em_ordem_e_permitidos_ao_usuario()
        {
            Ambiente.Grava("AdministracaoAPI/Empresas", "[{'Id':1,'Ativa':true,'RazaoSocial':'Boa Vista','CnpjCpf':'1','TimeStamp':[1]}]");
            Ambiente.Grava("Estoques/ListaLocaisDeArmazenagem", @"[
                {'Id':1,'Nome':'Silo B','IdEmpresa':1,'IdsUsuariosAutorizados':[7],'TimeStamp':[1]},
                {'Id':2,'Nome':'Armazém A','IdEmpresa':1,'IdsUsuariosAutorizados':[8],'TimeStamp':[1]},
                {'Id':3,'Nome':'Outra empresa','IdEmpresa':5,'IdsUsuariosAutorizados':[7],'TimeStamp':[1]}]");
            // The company cache is reset so that only company 1 is known when the places load.
            Cache.EmpresaCache.Reinicia();
            Cache.LocalDeArmazenagemCache.Carrega();

            // Place 3 is omitted because its company is unknown. The rest come back by Nome, not
            // by id.
            Assert.Equal(new[] { "Armazém A", "Silo B" }, Cache.LocalDeArmazenagemCache.Locais.Select(l => l.Nome));
            // Places 1 and 3 both authorize user 7, yet only place 1 is returned. The permission
            // list also drops places of unknown companies.
            Assert.Equal(new[] { 1 }, Cache.LocalDeArmazenagemCache.LocaisPermitidos.Select(l => l.Id));
            // Lookup by id still finds place 3, so that filter applies only to the lists.
            Assert.Equal("Outra empresa", Cache.LocalDeArmazenagemCache.Consulta(3).Nome);

            Assert.Equal(9, Ambiente.VersaoAposUmaCargaQueFalhou(Cache.LocalDeArmazenagemCache, "Estoques/ListaLocaisDeArmazenagem", "[{'Id':4,'Nome':'Novo','IdEmpresa':1,'IdsUsuariosAutorizados':[],'TimeStamp':[9]}]"));
            Assert.Equal("Novo", Cache.LocalDeArmazenagemCache.Consulta(4).Nome);
        }
    }
}
