/*
 * Tests CacheLocal's lazily fetched properties against ServidorSubstituto. Setting a property to
 * null makes its next read fetch again. The reads then show sorting, per-user filtering, and names
 * filled from other caches or from maps in a container. They also show three ways a failed fetch
 * behaves: the exception propagates and nothing is stored; an empty value is returned but not
 * stored; or an empty substitute is stored until the setter gets null.
 */
using DataTransfer.DTO;
using Facilities.Caches;
using Facilities.classes;
using System.Linq;
using System.Net;
using Xunit;

namespace Facilities.Tests
{
    /// <summary>
    /// Shares the Servidor collection, so it never runs in parallel with other tests that use the
    /// served folder, Login and the static caches.
    /// </summary>
    [Collection("Servidor")]
    public class CacheLocalTestes
    {
        [Fact]
        public void Listas_dos_servicos_na_sessao_e_na_ordem_do_getter()
        {
            Ambiente.Grava("Administracao/ListaUsuarios", "[{'Nome':'Zé'},{'Nome':'Ana'}]");
            Ambiente.Grava("ContabilidadeGerencial/ListaCentrosDeCustosDaOrigem", "[{'Nome':'Curral'}]");
            Ambiente.Grava("Compras/ListaEspecialidades", "['Elétrica','Hidráulica']");
            Ambiente.Grava("Financeiro3/ListaParametrosDeFolhaDePagamento", "[{},{}]");
            // Setting each property to null forces the next read to go to the server, whatever an
            // earlier test left there.
            CacheLocal.Usuarios = null;
            CacheLocal.CentrosDeCustosDaPecuaria = null;
            CacheLocal.Especialidades = null;
            CacheLocal.ParametrosDeFolhaDePagamento = null;

            // The second served user comes out first, so Usuarios is sorted by Nome.
            Assert.Equal(new[] { "Ana", "Zé" }, CacheLocal.Usuarios.Select(u => u.Nome));
            // The second read returns the same list, so the first fetch was stored.
            Assert.Same(CacheLocal.Usuarios, CacheLocal.Usuarios);
            // This property is filled from ListaCentrosDeCustosDaOrigem.
            Assert.Equal("Curral", CacheLocal.CentrosDeCustosDaPecuaria.Single().Nome);
            Assert.Equal(new[] { "Elétrica", "Hidráulica" }, CacheLocal.Especialidades);
            // Empty JSON objects still count as items.
            Assert.Equal(2, CacheLocal.ParametrosDeFolhaDePagamento.Count);
        }

        [Fact]
        public void Listas_do_REST()
        {
            Ambiente.Grava("AdministracaoAPI/ContasDeEmail", "[{'Descricao':'vendas'},{'Descricao':'compras'}]");
            Ambiente.Grava("PlanejamentoAgricolaAPI/OperacoesAgricolas", "[{},{},{}]");
            CacheLocal.ContasDeEmail = null;
            CacheLocal.OperacoesAgricolas = null;

            // Sorted by Descricao: compras comes before vendas.
            Assert.Equal(new[] { "compras", "vendas" }, CacheLocal.ContasDeEmail.Select(c => c.Descricao));
            Assert.Equal(3, CacheLocal.OperacoesAgricolas.Count);
        }

        [Fact]
        public void Vistas_por_usuario_e_derivadas()
        {
            // Only the first account lists user 7, the signed-in IdUsuario; the account with no
            // list is not permitted either.
            Ambiente.Grava("Financeiro/ListaContasCorrentes", "[{'IdsUsuariosAutorizados':[7,8]},{'IdsUsuariosAutorizados':[8]},{}]");
            // Entrada keeps Venda and Aluguel, sorted by name. Antigo is inactive, and Outro's
            // lowercase 'entrada' matches neither view, so the natureza check is case-sensitive.
            Ambiente.Grava("Financeiro/ListaEventosFinanceiros", @"[{'Ativo':true,'Nome':'Venda','Natureza':'ENTRADA'},{'Ativo':true,'Nome':'Aluguel','Natureza':'ENTRADA'},
                {'Ativo':false,'Nome':'Antigo','Natureza':'ENTRADA'},{'Ativo':true,'Nome':'Frete','Natureza':'SAIDA'},{'Ativo':true,'Nome':'Outro','Natureza':'entrada'}]");
            // Granjas B and A list user 7 and C does not, so only A and B remain, sorted by name.
            Ambiente.Grava("Racao/ListaGranjas", "[{'Nome':'Granja B','UsuariosAutorizados':[{'IdUsuario':7}]},{'Nome':'Granja C','UsuariosAutorizados':[{'IdUsuario':8}]},{'Nome':'Granja A','UsuariosAutorizados':[{'IdUsuario':7}]}]");
            Ambiente.Grava("Servicos/ListaContratosAtivos", "[{'CodigoOuNumeroDoContrato':'CT-2','IdCliente':21,'IdUnidadeDeNegocio':2},{'CodigoOuNumeroDoContrato':'CT-1','IdCliente':20,'IdUnidadeDeNegocio':1}]");
            Ambiente.Grava("FinanceiroAPI/ClientesFornecedores", "[{'Id':20,'Nome':'Cooperativa','TimeStamp':[1]},{'Id':21,'Nome':'Transportes','IsFornecedor':true,'TimeStamp':[1]}]");
            Ambiente.Grava("AdministracaoAPI/UnidadesDeNegocio", "[{'Id':1,'Nome':'Grãos','TimeStamp':[1]},{'Id':2,'Nome':'Pecuária','TimeStamp':[1]}]");
            Ambiente.Grava("PlanejamentoAgricolaAPI/Fazendas", "[{},{}]");
            // Contract names come from these two caches, so they are loaded before
            // ContratosDeServicosAtivos is read.
            Cache.ClienteFornecedorCache.Carrega();
            Cache.UnidadeDeNegocioCache.Carrega();
            CacheLocal.ContasCorrentes = null;
            CacheLocal.EventosFinanceiros = null;
            CacheLocal.Granjas = null;
            CacheLocal.ContratosDeServicosAtivos = null;
            CacheLocal.Fazendas = null;

            Assert.Single(CacheLocal.ContasCorrentesPermitidas);
            Assert.Equal(new[] { "Aluguel", "Venda" }, CacheLocal.EventosFinanceirosDeEntrada.Select(e => e.Nome));
            Assert.Equal(new[] { "Frete" }, CacheLocal.EventosFinanceirosDeSaida.Select(e => e.Nome));
            Assert.Equal(new[] { "Granja A", "Granja B" }, CacheLocal.GranjasAutorizadasAoUsuario.Select(g => g.Nome));
            // Sorted by contract code; cliente 21 and unidade 2 resolve to their own names.
            Assert.Equal(new[] { "CT-1 Cooperativa Grãos", "CT-2 Transportes Pecuária" },
                CacheLocal.ContratosDeServicosAtivos.Select(c => c.CodigoOuNumeroDoContrato + " " + c.NomeDoCliente + " " + c.NomeDaUnidadeDeNegocio));
            Assert.Equal(2, CacheLocal.Fazendas.Count);
        }

        [Fact]
        public void Conteineres_desnormalizados()
        {
            // A container with name maps keyed by id as JSON strings. ContratosDeMutuo hands back
            // the contracts with each NomeDoClienteFornecedor filled from the map.
            Ambiente.Grava("Financeiro3/ListaContratosDeMutuo", "{'Contratos':[{'IdClienteFornecedor':3},{'IdClienteFornecedor':4}],'NomesDosClientesFornecedores':{'3':'Banco Rural','4':'Cooperativa'}}");
            Ambiente.Grava("ComprasAPI/OrdensDeCompras/OrdensComprasDeServicosAgricolas", "{'Ordens':[{'IdFornecedor':9}],'NomesDosFornecedores':{'9':'Pulverizações Silva'}}");
            CacheLocal.ContratosDeMutuo = null;
            CacheLocal.OrdensDeComprasDeServicosAgricolas = null;

            Assert.Equal(new[] { "Banco Rural", "Cooperativa" }, CacheLocal.ContratosDeMutuo.Select(c => c.NomeDoClienteFornecedor));
            // Here the container itself is kept, with each order's NomeDoFornecedor filled.
            Assert.Equal("Pulverizações Silva", CacheLocal.OrdensDeComprasDeServicosAgricolas.Ordens.Single().NomeDoFornecedor);
        }

        [Fact]
        public void Falha_que_propaga_deixa_o_campo_nulo_e_a_proxima_leitura_busca_de_novo()
        {
            Ambiente.Remove("Graos/ListaMotoristas");
            CacheLocal.Motoristas = null;
            // A 404 reaches the caller as a WebException whose response carries the status.
            Assert.Equal(HttpStatusCode.NotFound, ((HttpWebResponse)Assert.Throws<WebException>(() => CacheLocal.Motoristas).Response).StatusCode);

            Ambiente.Grava("Graos/ListaMotoristas", "[{}]");
            // No reset was needed: the failed read left the field null, so this read fetched
            // again.
            Assert.Single(CacheLocal.Motoristas);

            Ambiente.Grava("Racao/ListaCentrosDeCustosAtivosRelacionadosAGranjas", "[{'Nome':'Granja'}]");
            CacheLocal.CentrosDeCustosAtivosRelacionadosAGranjas = null;
            // A session the server does not expect makes it answer 401.
            Login.SessionId = "outra-sessao";
            try
            {
                Assert.Equal(HttpStatusCode.Unauthorized, ((HttpWebResponse)Assert.Throws<WebException>(() => CacheLocal.CentrosDeCustosAtivosRelacionadosAGranjas).Response).StatusCode);
            }
            finally
            {
                // Restored in finally so a failed assertion cannot leave later tests signed in
                // with the wrong session.
                Ambiente.Entra();
            }
            Assert.Single(CacheLocal.CentrosDeCustosAtivosRelacionadosAGranjas);
        }

        [Fact]
        public void Falha_com_lista_vazia_devolvida_sem_guardar()
        {
            Ambiente.Remove("ServicosAPI/ServicosISS");
            Ambiente.Remove("ContabilidadeGerencialAPI/PlanoDeContasDaDemonstracaoDeFluxoDeCaixa");
            CacheLocal.ServicosISS = null;

            // With nothing served, the reads do not throw. They return an empty list and a
            // placeholder with one group holding one account.
            Assert.Empty(CacheLocal.ServicosISS);
            Assert.NotNull(CacheLocal.PlanoDeContasDaDemonstracaoDeFluxoDeCaixa.Grupos.Single().Contas.Single());

            Ambiente.Grava("ServicosAPI/ServicosISS", "{'Servicos':[{},{}]}");
            Ambiente.Grava("ContabilidadeGerencialAPI/PlanoDeContasDaDemonstracaoDeFluxoDeCaixa", "{'Grupos':[{'Contas':[]},{'Contas':[]}]}");
            // The new data show up without resetting the properties, so the fallbacks were not
            // stored.
            Assert.Equal(2, CacheLocal.ServicosISS.Count);
            Assert.Equal(2, CacheLocal.PlanoDeContasDaDemonstracaoDeFluxoDeCaixa.Grupos.Count);
        }

        [Fact]
        public void Falha_com_substituto_vazio_guardado_ate_o_setter_receber_nulo()
        {
            Ambiente.Remove("Administracao/ListaPerfis");
            Ambiente.Remove("Imobilizado/ListaImoveisRurais");
            Ambiente.Remove("RacoesAPI/Granjas/GranjasAtivasPermitidas");
            CacheLocal.Perfis = null;
            CacheLocal.ImoveisRurais = null;
            CacheLocal.GranjasAtivasPermitidas = null;

            // The substitutes are empty, down to the nested Municipios, Itens and Granjas
            // collections.
            Assert.Empty(CacheLocal.Perfis);
            Assert.Empty(CacheLocal.ImoveisRurais.Municipios);
            Assert.Empty(CacheLocal.ImoveisRurais.Itens);
            Assert.Empty(CacheLocal.GranjasAtivasPermitidas.Granjas);

            Ambiente.Grava("Administracao/ListaPerfis", "[{'Nome':'Gerente'},{'Nome':'Caixa'}]");
            // The list is still empty after the data is served, because the substitute was stored
            // and is returned until reset.
            Assert.Empty(CacheLocal.Perfis);

            CacheLocal.Perfis = null;
            // After the reset, the profiles are fetched and sorted by Nome.
            Assert.Equal(new[] { "Caixa", "Gerente" }, CacheLocal.Perfis.Select(p => p.Nome));
        }
    }
}
