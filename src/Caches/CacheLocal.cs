/*
 * Keeps process-wide lookup data for the client, loaded on first use and then reused. Most public
 * static properties return a private static field and, on a read that finds that field null, fill
 * it once from a Services facade called with Login.SessionId, from Rest.RestClient.Get on a
 * relative API route, or from DataLink. Later reads return that same instance until a setter
 * assigns something else, and assigning null makes the next read load again. A few properties are
 * rebuilt on every read from a cached list and the current Login.IdUsuario. Many getters call
 * CursorFacilities.showWait before a load and showDefault in a finally block, and several of them
 * catch a failed load and store an empty result.
 */
using DataTransfer.DTO;
using DataTransfer.Proxy;
using Domain.entity;
using Facilities.classes;
using static GRDataLink.DataLinkProxy;
using System;
using System.Collections.Generic;
using System.Linq;
using Rest = WebserviceClients.Rest;
using Services = WebserviceClients.Services;

namespace Facilities.Caches
{
    /// <summary>
    /// All cache slots are static fields, so their contents are shared by every caller in the
    /// process and outlive any one form. The only thing in this class that changes a slot after it
    /// is loaded is its setter, and a few slots have no setter at all.
    /// </summary>
    public static class CacheLocal
    {
        /// <summary>
        /// Unlike most slots, this one holds a single DTO object rather than a list. A null value
        /// means it has not been loaded yet.
        /// </summary>
        private static EventosDeFolhaDePagamentoDTO eventosDeFolha;
        public static EventosDeFolhaDePagamentoDTO EventosDeFolha
        {
            get
            {
                if (eventosDeFolha == null)
                {
                    // Loaded through the REST client, which takes no session id here. If the call
                    // returns null the field stays null, so the next read calls the endpoint again
                    // instead of caching the empty reply.
                    eventosDeFolha = Rest.RestClient.Get<EventosDeFolhaDePagamentoDTO>("FinanceiroAPI/EventosDeFolhaDePagamento/Lista");
                }
                return eventosDeFolha;
            }
            // Assigning null discards the cached object, so the next read reloads it. Assigning
            // any other value makes the getter return that value from then on without contacting
            // the server.
            set { eventosDeFolha = value; }
        }

        /// <summary>
        /// Cache slot for obligations as domain entities. Null means not loaded; once set, it is
        /// not refreshed unless the setter replaces it.
        /// </summary>
        private static List<Domain.entity.Obrigacao> obrigacoes;
        public static List<Domain.entity.Obrigacao> Obrigacoes
        {
            get
            {
                if (obrigacoes == null)
                {
                    // ToList copies the service result into a List. That one List instance is then
                    // handed to every later reader, so a caller that adds or removes items changes
                    // what the rest of the program sees.
                    obrigacoes = Services.Servicos2.ListaObrigacoes(Login.SessionId).ToList();
                }
                return obrigacoes;
            }
            set { obrigacoes = value; }
        }

        /// <summary>
        /// Obligation types are kept as plain strings, not objects, so callers match them by text.
        /// </summary>
        private static List<string> tiposDeObrigacoes;
        public static List<string> TiposDeObrigacoes
        {
            get
            {
                if (tiposDeObrigacoes == null)
                {
                    // Loaded with the session id current at the first read. A later change to
                    // Login.SessionId does not refresh this list; only the setter does.
                    tiposDeObrigacoes = Services.Servicos2.ListaTiposDeObrigacoes(Login.SessionId).ToList();
                }
                return tiposDeObrigacoes;
            }
            set { tiposDeObrigacoes = value; }
        }

        private static List<TipoDeDocumento> tiposDeDocumentos;
        public static List<TipoDeDocumento> TiposDeDocumentos
        {
            get
            {
                if (tiposDeDocumentos == null)
                {
                    // Same lazy pattern: the service result is copied with ToList and cached. If
                    // the service returns null, ToList throws ArgumentNullException and the field
                    // stays null, so the next read retries.
                    tiposDeDocumentos = Services.Administracao.ListaTiposDeDocumentos(Login.SessionId).ToList();
                }
                return tiposDeDocumentos;
            }
            set { tiposDeDocumentos = value; }
        }

        private static List<Banco> bancos;
        public static List<Banco> Bancos
        {
            get
            {
                if (bancos == null)
                {
                    // Bank list, loaded once per process. No sorting is applied, so the order is
                    // whatever the service returns.
                    bancos = Services.Financeiro.ListaBancos(Login.SessionId).ToList();
                }
                return bancos;
            }
            set { bancos = value; }
        }

        private static List<CulturaDTO> culturas;
        public static List<CulturaDTO> Culturas
        {
            get
            {
                if (culturas == null)
                {
                    // Crop list from the planning service, cached in the order it arrives.
                    culturas = Services.PlanejamentoAgricola.ListaCulturas(Login.SessionId).ToList();
                }
                return culturas;
            }
            set { culturas = value; }
        }

        private static List<Fazenda> fazendas;
        public static List<Fazenda> Fazendas
        {
            get
            {
                if (fazendas == null)
                {
                    // Unlike the service calls, ListaFazendas takes no session id. Its result is
                    // stored as returned, without ToList, so the cache holds the very list the
                    // data link produced, and a null reply leaves the slot unloaded.
                    fazendas = DataLink.ListaFazendas();
                }
                return fazendas;
            }
            set { fazendas = value; }
        }

        private static List<TabelaDeClassificacaoDeGraosDTO> tabelasDeClassificacaoDeGraos;
        public static List<TabelaDeClassificacaoDeGraosDTO> TabelasDeClassificacaoDeGraos
        {
            get
            {
                if (tabelasDeClassificacaoDeGraos == null)
                {
                    // Grain classification tables, loaded once as DTOs.
                    tabelasDeClassificacaoDeGraos = Services.Graos.ListaTabelasDeClassificacaoDTO(Login.SessionId).ToList();
                }
                return tabelasDeClassificacaoDeGraos;
            }
            set { tabelasDeClassificacaoDeGraos = value; }
        }

        private static List<OperadorDTO> operadores;
        public static List<OperadorDTO> Operadores
        {
            get
            {
                if (operadores == null)
                {
                    // Operators from the agricultural control service, cached unsorted.
                    operadores = Services.ControleAgricola.ListaOperadores(Login.SessionId).ToList();
                }
                return operadores;
            }
            set { operadores = value; }
        }

        private static List<OperacaoAgricolaDTO> operacoesAgricolas;
        public static List<OperacaoAgricolaDTO> OperacoesAgricolas
        {
            get
            {
                if (operacoesAgricolas == null)
                {
                    // The REST client deserializes straight into a List, so no ToList is needed. A
                    // null reply leaves the field null and causes another request on the next
                    // read.
                    operacoesAgricolas = Rest.RestClient.Get<List<OperacaoAgricolaDTO>>("PlanejamentoAgricolaAPI/OperacoesAgricolas");
                }
                return operacoesAgricolas;
            }
            set { operacoesAgricolas = value; }
        }

        private static List<Talhao> talhoes;
        public static List<Talhao> Talhoes
        {
            get
            {
                if (talhoes == null)
                {
                    // Plots from the planning service, cached in service order.
                    talhoes = Services.PlanejamentoAgricola.ListaTalhoes(Login.SessionId).ToList();
                }
                return talhoes;
            }
            set { talhoes = value; }
        }

        private static List<FaturaPadrao> faturasPadrao;
        public static List<FaturaPadrao> FaturasPadrao
        {
            get
            {
                if (faturasPadrao == null)
                {
                    // Standard invoices from the sales service, loaded once.
                    faturasPadrao = Services.Vendas.ListaFaturasPadrao(Login.SessionId).ToList();
                }
                return faturasPadrao;
            }
            set { faturasPadrao = value; }
        }

        /// <summary>
        /// Holds domain entities for account levels. GrausDeContasContabeisDTO below is filled by a
        /// different service method and cached separately, so resetting one does not reset the
        /// other.
        /// </summary>
        private static List<GrauDeContaContabil> grausDoPlanoDeContas;
        public static List<GrauDeContaContabil> GrausDoPlanoDeContas
        {
            get
            {
                if (grausDoPlanoDeContas == null)
                {
                    // Comes from the management accounting service, copied into a List and kept
                    // for later reads.
                    grausDoPlanoDeContas = Services.ContabilidadeGerencial.ListaGrausDeContaContabil(Login.SessionId).ToList();
                }
                return grausDoPlanoDeContas;
            }
            set { grausDoPlanoDeContas = value; }
        }

        private static List<GrauDeContaContabilDTO> grausDeContasContabeisDTO;
        public static List<GrauDeContaContabilDTO> GrausDeContasContabeisDTO
        {
            get
            {
                if (grausDeContasContabeisDTO == null)
                {
                    // Independent of GrausDoPlanoDeContas even though both describe account
                    // levels. Each slot loads, caches and resets on its own.
                    grausDeContasContabeisDTO = Services.ContabilidadeGerencial.ListaGrausDeContasContabeis(Login.SessionId).ToList();
                }
                return grausDeContasContabeisDTO;
            }
            set { grausDeContasContabeisDTO = value; }
        }

        private static List<UsuarioDTO> usuarios;
        public static List<UsuarioDTO> Usuarios
        {
            get
            {
                if (usuarios == null)
                {
                    // Sorted by Nome once, at load time, using the default string comparer. A list
                    // assigned through the setter is kept in whatever order it already has.
                    usuarios = Services.Administracao.ListaUsuarios(Login.SessionId).OrderBy(u => u.Nome).ToList();
                }
                return usuarios;
            }
            set { usuarios = value; }
        }

        private static List<BalancaProxy> balancas;
        public static List<BalancaProxy> Balancas
        {
            get
            {
                if (balancas == null)
                {
                    // Scale list from the second inventory service, loaded once.
                    balancas = Services.Estoques2.ListaBalancas(Login.SessionId).ToList();
                }
                return balancas;
            }
            set { balancas = value; }
        }

        private static List<ContaCorrenteDTO> contasCorrentes;
        public static List<ContaCorrenteDTO> ContasCorrentes
        {
            get
            {
                if (contasCorrentes == null)
                {
                    // Full list of bank accounts, not filtered by user. ContasCorrentesPermitidas
                    // derives the per-user view from it.
                    contasCorrentes = Services.Financeiro.ListaContasCorrentes(Login.SessionId).ToList();
                }
                return contasCorrentes;
            }
            set { contasCorrentes = value; }
        }

        /// <summary>
        /// Rebuilt on every read and never stored. It first loads ContasCorrentes if needed, then
        /// returns a new List with the accounts whose IdsUsuariosAutorizados contains
        /// Login.IdUsuario.
        /// </summary>
        public static List<ContaCorrenteDTO> ContasCorrentesPermitidas
        {
            get
            {
                // The null test comes first, so an account with no authorized list is skipped
                // rather than throwing. Example with IdUsuario 7: an account with ids {3, 7} is
                // kept, while one with {3} and one with null are dropped. Changing the returned
                // list does not affect ContasCorrentes.
                return ContasCorrentes.Where(c => c.IdsUsuariosAutorizados != null && c.IdsUsuariosAutorizados.Contains(Login.IdUsuario)).ToList();
            }
        }

        /// <summary>
        /// This slot and the two after it each hold cost centers from a different service method.
        /// They are loaded, sorted and reset independently.
        /// </summary>
        private static List<CentroDeCusto> centrosDeCustos;
        public static List<CentroDeCusto> CentrosDeCustos
        {
            get
            {
                if (centrosDeCustos == null)
                {
                    // Sorted by Nome at load, so pickers bound to this list show cost centers
                    // alphabetically.
                    centrosDeCustos = Services.ContabilidadeGerencial.ListaCentrosDeCustos(Login.SessionId).OrderBy(centro => centro.Nome).ToList();
                }
                return centrosDeCustos;
            }
            set { centrosDeCustos = value; }
        }

        private static List<CentroDeCustoDTO> centrosDeCustosDTO;
        public static List<CentroDeCustoDTO> CentrosDeCustosDTO
        {
            get
            {
                if (centrosDeCustosDTO == null)
                {
                    // DTO form of the cost centers, also sorted by Nome. It is unrelated to the
                    // entity list above except in content.
                    centrosDeCustosDTO = Services.ContabilidadeGerencial.ListaCentrosDeCustosDTO(Login.SessionId).OrderBy(centro => centro.Nome).ToList();
                }
                return centrosDeCustosDTO;
            }
            set { centrosDeCustosDTO = value; }
        }

        private static List<CentroDeCustoDTO> centrosDeCustosAtivos;
        public static List<CentroDeCustoDTO> CentrosDeCustosAtivos
        {
            get
            {
                if (centrosDeCustosAtivos == null)
                {
                    // Only the list returned by the active-cost-center service method, sorted by
                    // Nome. Setting CentrosDeCustos does not change it.
                    centrosDeCustosAtivos = Services.ContabilidadeGerencial.ListaCentrosDeCustosAtivos(Login.SessionId).OrderBy(centro => centro.Nome).ToList();
                }
                return centrosDeCustosAtivos;
            }
            set { centrosDeCustosAtivos = value; }
        }

        private static List<Lavoura> lavouras;
        public static List<Lavoura> Lavouras
        {
            get
            {
                if (lavouras == null)
                {
                    // Crop fields from the planning service, cached unsorted.
                    lavouras = Services.PlanejamentoAgricola.ListaLavouras(Login.SessionId).ToList();
                }
                return lavouras;
            }
            set { lavouras = value; }
        }

        /// <summary>
        /// Subset of fixed-asset items from its own service method. It is cached separately from
        /// ItensDeImobilizado, so one can be stale while the other is reloaded.
        /// </summary>
        private static List<ItemDeImobilizadoDTO> itensDeImobilizadoQueConsomemCombustivel;
        public static List<ItemDeImobilizadoDTO> ItensDeImobilizadoQueConsomemCombustivel
        {
            get
            {
                if (itensDeImobilizadoQueConsomemCombustivel == null)
                {
                    // Loaded once with the session id and copied into a List.
                    itensDeImobilizadoQueConsomemCombustivel = Services.Imobilizado.ListaItensQueConsomemCombustivel(Login.SessionId).ToList();
                }
                return itensDeImobilizadoQueConsomemCombustivel;
            }
            set { itensDeImobilizadoQueConsomemCombustivel = value; }
        }

        private static List<ItemDeImobilizadoDTO> itensDeImobilizado;
        public static List<ItemDeImobilizadoDTO> ItensDeImobilizado
        {
            get
            {
                if (itensDeImobilizado == null)
                {
                    // The two boolean arguments are passed as written, so any change to them
                    // changes which items enter this cache for the rest of the process.
                    itensDeImobilizado = Services.Imobilizado.ListaItensDeImobilizado(Login.SessionId, true, false).ToList();
                }
                return itensDeImobilizado;
            }
            set { itensDeImobilizado = value; }
        }

        private static List<CategoriaDeImobilizado> categoriasDeImobilizado;
        public static List<CategoriaDeImobilizado> CategoriasDeImobilizado
        {
            get
            {
                if (categoriasDeImobilizado == null)
                {
                    // Fixed-asset categories, loaded once as domain entities.
                    categoriasDeImobilizado = Services.Imobilizado.ListaCategoriasDeImobilizado(Login.SessionId).ToList();
                }
                return categoriasDeImobilizado;
            }
            set { categoriasDeImobilizado = value; }
        }

        private static List<NaturezaDeOperacaoDTO> naturezasDeOperacoes;
        public static List<NaturezaDeOperacaoDTO> NaturezasDeOperacoes
        {
            get
            {
                if (naturezasDeOperacoes == null)
                {
                    // Operation natures come from the sales REST route. A null reply leaves the
                    // slot unloaded so the next read asks again.
                    naturezasDeOperacoes = Rest.RestClient.Get<List<NaturezaDeOperacaoDTO>>("VendasAPI/NaturezasDeOperacoes");
                }
                return naturezasDeOperacoes;
            }
            set { naturezasDeOperacoes = value; }
        }

        private static List<InscricaoEstadualDTO> inscricoesEstaduais;
        public static List<InscricaoEstadualDTO> InscricoesEstaduais
        {
            get
            {
                if (inscricoesEstaduais == null)
                {
                    // State registrations from the sales service, cached in service order.
                    inscricoesEstaduais = Services.Vendas.ListaInscricoesEstaduais(Login.SessionId).ToList();
                }
                return inscricoesEstaduais;
            }
            set { inscricoesEstaduais = value; }
        }

        private static List<EventoFinanceiro> eventosFinanceiros;
        public static List<EventoFinanceiro> EventosFinanceiros
        {
            get
            {
                if (eventosFinanceiros == null)
                {
                    // Only events with Ativo true are kept, sorted by Nome, before caching.
                    // Inactive events never reach this slot or the two filtered views built from
                    // it.
                    eventosFinanceiros = Services.Financeiro.ListaEventosFinanceiros(Login.SessionId).Where(evento => evento.Ativo).OrderBy(evento => evento.Nome).ToList();
                }
                return eventosFinanceiros;
            }
            set { eventosFinanceiros = value; }
        }

        /// <summary>
        /// Rebuilt on each read from EventosFinanceiros. It keeps events whose Natureza equals
        /// ENTRADA exactly, compared ordinally and case-sensitively, so a value such as Entrada
        /// appears in neither this view nor the SAIDA view.
        /// </summary>
        public static List<EventoFinanceiro> EventosFinanceirosDeEntrada
        {
            get
            {
                // The OrderBy repeats the Nome order the cache already has. The result is a new
                // list on every call, so callers may change it freely.
                return EventosFinanceiros.Where(evento => evento.Natureza == "ENTRADA").OrderBy(evento => evento.Nome).ToList();
            }
        }

        public static List<EventoFinanceiro> EventosFinanceirosDeSaida
        {
            get
            {
                // Same filter for SAIDA. An event whose Natureza is neither ENTRADA nor SAIDA is
                // still in EventosFinanceiros but in neither view.
                return EventosFinanceiros.Where(evento => evento.Natureza == "SAIDA").OrderBy(evento => evento.Nome).ToList();
            }
        }

        private static List<ContaDeEmailDTO> contasDeEmail;

        /// <summary>
        /// Uses an early return for the cache hit; otherwise it behaves like the null-check getters
        /// above.
        /// </summary>
        public static List<ContaDeEmailDTO> ContasDeEmail
        {
            get
            {
                if (contasDeEmail != null)
                    return contasDeEmail;

                // Sorted by Descricao before caching. If the endpoint returns null, OrderBy throws
                // ArgumentNullException before the assignment, so the field stays null and the
                // next read tries again.
                contasDeEmail = Rest.RestClient.Get<List<ContaDeEmailDTO>>("AdministracaoAPI/ContasDeEmail").OrderBy(c => c.Descricao).ToList();
                return contasDeEmail;
            }
            set { contasDeEmail = value; }
        }

        /// <summary>
        /// Holds active service contracts with display names copied in from two other caches when
        /// the list is loaded.
        /// </summary>
        private static List<ContratoDeServicosProxy> contratosDeServicosAtivos;
        public static List<ContratoDeServicosProxy> ContratosDeServicosAtivos
        {
            get
            {
                if (contratosDeServicosAtivos != null)
                    return contratosDeServicosAtivos;

                // Sorted by CodigoOuNumeroDoContrato and assigned to the field before the name
                // lookups below run.
                contratosDeServicosAtivos = Services.Servicos.ListaContratosAtivos(Login.SessionId).OrderBy(c => c.CodigoOuNumeroDoContrato).ToList();
                // The names are filled in only here, during the first load. Contracts supplied
                // through the setter are returned as given, without this enrichment.
                foreach (var contrato in contratosDeServicosAtivos)
                {
                    // Each contract triggers lookups in the client/supplier and business-unit
                    // caches. Because the field is already assigned, an exception here leaves the
                    // cached list in place with names filled only for the contracts before it, and
                    // later reads return that list without running the loop again.
                    contrato.NomeDoCliente = Cache.ClienteFornecedorCache.Consulta(contrato.IdCliente).Nome;
                    contrato.NomeDaUnidadeDeNegocio = Cache.UnidadeDeNegocioCache.Consulta(contrato.IdUnidadeDeNegocio).Nome;
                }
                return contratosDeServicosAtivos;
            }
            set { contratosDeServicosAtivos = value; }
        }

        private static List<ParametroDeFolhaDePagamentoDTO> parametrosDeFolhaDePagamento;
        public static List<ParametroDeFolhaDePagamentoDTO> ParametrosDeFolhaDePagamento
        {
            get
            {
                if (parametrosDeFolhaDePagamento == null)
                {
                    // Stored exactly as the service returns it, without ToList, so a null reply
                    // leaves the slot unloaded and another call is made next time.
                    parametrosDeFolhaDePagamento = Services.Financeiro3.ListaParametrosDeFolhaDePagamento(Login.SessionId);
                }
                return parametrosDeFolhaDePagamento;
            }
            set { parametrosDeFolhaDePagamento = value; }
        }

        private static List<Servico> servicos;
        public static List<Servico> Servicos
        {
            get
            {
                if (servicos == null)
                {
                    // Service catalog from the services facade, copied into a List and cached.
                    servicos = Services.Servicos.ListaServicos(Login.SessionId).ToList();
                }
                return servicos;
            }
            set { servicos = value; }
        }

        private static List<ServicoISSDTO> servicosISS;
        public static List<ServicoISSDTO> ServicosISS
        {
            get
            {
                // The try block also covers the cache check, so the finally resets the cursor on
                // every read, including reads answered from the cache.
                try
                {
                    if (servicosISS != null)
                        return servicosISS;

                    // showWait runs only when a load is needed. The finally below restores the
                    // cursor whether the load succeeds or throws.
                    CursorFacilities.showWait();
                    // The endpoint returns a wrapper object, and only its Servicos list is cached.
                    // If the wrapper itself is null, reading Servicos throws and the catch takes
                    // over.
                    servicosISS = Rest.RestClient.Get<ServicosISSDTO>("ServicosAPI/ServicosISS").Servicos;
                    return servicosISS;
                }
                catch
                {
                    // The empty list is returned but not stored, so the field stays null and the
                    // next read calls the endpoint again. Callers cannot tell a failed load from a
                    // service that really has no items.
                    return new List<ServicoISSDTO>();
                }
                finally
                {
                    CursorFacilities.showDefault();
                }
            }
            set { servicosISS = value; }
        }

        private static List<CfopDTO> cfops;
        public static List<CfopDTO> Cfops
        {
            get
            {
                if (cfops == null)
                {
                    // All CFOPs from the second accounting service, loaded once.
                    cfops = Services.ContabilidadeGerencial2.ListaCfops(Login.SessionId).ToList();
                }
                return cfops;
            }
            set { cfops = value; }
        }

        private static List<CfopDTO> cfopsUtilizaveisEmNFSe;
        public static List<CfopDTO> CfopsUtilizaveisEmNFSe
        {
            get
            {
                if (cfopsUtilizaveisEmNFSe == null)
                {
                    // A separate slot from its own service method, so it is loaded and reset
                    // independently of Cfops.
                    cfopsUtilizaveisEmNFSe = Services.ContabilidadeGerencial2.ListaCfopsUtilizaveisEmNFSe(Login.SessionId).ToList();
                }
                return cfopsUtilizaveisEmNFSe;
            }
            set { cfopsUtilizaveisEmNFSe = value; }
        }

        private static List<CfopDTO> cfopsUtilizaveisEmCTe;
        /// <summary>
        /// Has no setter, so once loaded this list cannot be replaced or reset from outside the
        /// class. A null reply still leaves it unloaded, so it is requested again.
        /// </summary>
        public static List<CfopDTO> CfopsUtilizaveisEmCTe
        {
            get
            {
                if (cfopsUtilizaveisEmCTe == null)
                {
                    cfopsUtilizaveisEmCTe = Rest.RestClient.Get<List<CfopDTO>>("ContabilidadeGerencialAPI/CfopsUtilizaveisEmCTe");
                }
                return cfopsUtilizaveisEmCTe;
            }
        }

        private static List<Granja> granjas;
        public static List<Granja> Granjas
        {
            get
            {
                if (granjas == null)
                {
                    // Sorted by Nome at load. The two boolean arguments are passed as written and
                    // decide which farms reach this cache.
                    granjas = Services.Racao.ListaGranjas(Login.SessionId, true, false).OrderBy(granja => granja.Nome).ToList();
                }
                return granjas;
            }
            set { granjas = value; }
        }

        /// <summary>
        /// Rebuilt on each read. It keeps the farms where any entry of UsuariosAutorizados has
        /// IdUsuario equal to Login.IdUsuario, then sorts them by Nome. Example with IdUsuario 5: a
        /// farm whose authorized users have ids 2 and 5 is kept, and one with only 2 is dropped.
        /// </summary>
        public static List<Granja> GranjasAutorizadasAoUsuario
        {
            get { return Granjas.Where(granja => granja.UsuariosAutorizados.Select(c => c.IdUsuario).Contains(Login.IdUsuario)).OrderBy(granja => granja.Nome).ToList(); }
        }

        private static List<ItemDeEstoqueDTO> racoes;
        public static List<ItemDeEstoqueDTO> Racoes
        {
            get
            {
                if (racoes == null)
                {
                    // Feed items come from the rations REST route, deserialized straight into a
                    // List.
                    racoes = Rest.RestClient.Get<List<ItemDeEstoqueDTO>>("RacoesAPI/Racoes");
                }
                return racoes;
            }
            set { racoes = value; }
        }

        private static List<ContaDeAdiantamentoDTO> contasDeAdiantamento;
        public static List<ContaDeAdiantamentoDTO> ContasDeAdiantamento
        {
            get
            {
                if (contasDeAdiantamento == null)
                {
                    // Advance accounts from the second finance service, cached in service order.
                    contasDeAdiantamento = Services.Financeiro2.ListaContasDeAdiantamento(Login.SessionId).ToList();
                }
                return contasDeAdiantamento;
            }
            set { contasDeAdiantamento = value; }
        }

        private static List<string> locaisDeEntregaDeContratosDeVendaDeGraos;
        public static List<string> LocaisDeEntregaDeContratosDeVendaDeGraos
        {
            get
            {
                if (locaisDeEntregaDeContratosDeVendaDeGraos == null)
                {
                    // Delivery locations are plain strings, so callers select and compare them by
                    // text.
                    locaisDeEntregaDeContratosDeVendaDeGraos = Services.Vendas.ListaLocaisDeEntrega(Login.SessionId).ToList();
                }
                return locaisDeEntregaDeContratosDeVendaDeGraos;
            }
            set { locaisDeEntregaDeContratosDeVendaDeGraos = value; }
        }

        private static List<string> nomesDeRequisitantesDeMateriais;
        public static List<string> NomesDeRequisitantesDeMateriais
        {
            get
            {
                if (nomesDeRequisitantesDeMateriais == null)
                {
                    // Requester names for material requests, loaded once as strings.
                    nomesDeRequisitantesDeMateriais = Services.Estoques.ListaNomesDeRequisitantes(Login.SessionId).ToList();
                }
                return nomesDeRequisitantesDeMateriais;
            }
            // An expression-bodied setter with the same effect as the block form used elsewhere:
            // null forces a reload on the next read.
            set => nomesDeRequisitantesDeMateriais = value;
        }

        private static List<string> especialidades;
        public static List<string> Especialidades
        {
            get
            {
                if (especialidades == null)
                {
                    // Specialties from the purchasing service. Select(e => e) leaves each string
                    // unchanged before ToList.
                    especialidades = Services.Compras.ListaEspecialidades(Login.SessionId).Select(e => e).ToList();
                }
                return especialidades;
            }
            set { especialidades = value; }
        }

        private static List<MotoristaDTO> motoristas;
        public static List<MotoristaDTO> Motoristas
        {
            get
            {
                // Early-return form of the lazy load. The list is fetched only when the field is
                // null.
                if (motoristas != null)
                    return motoristas;

                motoristas = Services.Graos.ListaMotoristas(Login.SessionId).ToList();
                return motoristas;
            }
            set { motoristas = value; }
        }

        private static List<string> locaisDeDestinoDosRomaneios;
        public static List<string> LocaisDeDestinoDosRomaneios
        {
            get
            {
                if (locaisDeDestinoDosRomaneios == null)
                {
                    // Destination strings for weighing tickets, loaded once from the grain
                    // service.
                    locaisDeDestinoDosRomaneios = Services.Graos.ListaLocaisDeDestinoDosRomaneios(Login.SessionId).ToList();
                }
                return locaisDeDestinoDosRomaneios;
            }
            set
            {
                // Assigning null clears the cache, so the next read reloads from the grain
                // service.
                locaisDeDestinoDosRomaneios = value;
            }
        }

        private static List<TabelaDeCustosDeRecepcaoProxy> tabelasDeCustosDeRecepcao;
        public static List<TabelaDeCustosDeRecepcaoProxy> TabelasDeCustosDeRecepcao
        {
            get
            {
                if (tabelasDeCustosDeRecepcao == null)
                {
                    // Reception cost tables from the grain REST route. A null reply is not cached.
                    tabelasDeCustosDeRecepcao = Rest.RestClient.Get<List<TabelaDeCustosDeRecepcaoProxy>>("GraosAPI/TabelasDeCustosDeRecepcao/Tabelas");
                }
                return tabelasDeCustosDeRecepcao;
            }
            set
            {
                tabelasDeCustosDeRecepcao = value;
            }
        }

        private static List<OrigemDeIntegracaoDTO> origensDeIntegracao;
        public static List<OrigemDeIntegracaoDTO> OrigensDeIntegracao
        {
            get
            {
                if (origensDeIntegracao == null)
                {
                    // Integration origins from the integration REST route, loaded once.
                    origensDeIntegracao = Rest.RestClient.Get<List<OrigemDeIntegracaoDTO>>("IntegracaoAPI/OrigensDeIntegracao");
                }
                return origensDeIntegracao;
            }
            set { origensDeIntegracao = value; }
        }

        /// <summary>
        /// A cost-center slot separate from CentrosDeCustosAtivos and from Granjas. Each is loaded
        /// through its own call and reset only through its own setter.
        /// </summary>
        private static List<CentroDeCustoDTO> centrosDeCustosAtivosRelacionadosAGranjas;
        public static List<CentroDeCustoDTO> CentrosDeCustosAtivosRelacionadosAGranjas
        {
            get
            {
                // The cache check sits outside the try, so a cache hit calls neither showWait nor
                // showDefault.
                if (centrosDeCustosAtivosRelacionadosAGranjas != null)
                    return centrosDeCustosAtivosRelacionadosAGranjas;

                // There is no catch. On a failed load the finally restores the cursor, the
                // exception reaches the caller, and the field stays null, so the next read
                // retries.
                try
                {
                    CursorFacilities.showWait();
                    // Stored as the service returns it, without ToList or sorting.
                    centrosDeCustosAtivosRelacionadosAGranjas = Services.Racao.ListaCentrosDeCustosAtivosRelacionadosAGranjas(Login.SessionId);
                }
                finally
                {
                    CursorFacilities.showDefault();
                }

                return centrosDeCustosAtivosRelacionadosAGranjas;
            }
            set { centrosDeCustosAtivosRelacionadosAGranjas = value; }
        }

        private static List<CentroDeCustoDTO> centrosDeCustosDaPecuaria;
        public static List<CentroDeCustoDTO> CentrosDeCustosDaPecuaria
        {
            get
            {
                if (centrosDeCustosDaPecuaria != null)
                {
                    return centrosDeCustosDaPecuaria;
                }

                try
                {
                    CursorFacilities.showWait();
                    // The origin is passed as this literal text, accent included. The result is
                    // copied with ToList before caching.
                    centrosDeCustosDaPecuaria = Services.ContabilidadeGerencial.ListaCentrosDeCustosDaOrigem(Login.SessionId, "Local de pecuária").ToList();
                }
                finally
                {
                    CursorFacilities.showDefault();
                }

                return centrosDeCustosDaPecuaria;
            }
            set { centrosDeCustosDaPecuaria = value; }
        }

        private static List<LocalDePecuariaDTO> locaisDePecuaria;
        public static List<LocalDePecuariaDTO> LocaisDePecuaria
        {
            get
            {
                if (locaisDePecuaria != null)
                {
                    return locaisDePecuaria;
                }

                try
                {
                    CursorFacilities.showWait();
                    // Livestock locations, loaded with a wait cursor. A failure reaches the caller
                    // after the cursor is restored.
                    locaisDePecuaria = Services.PecuariaService.ListaLocaisDePecuaria(Login.SessionId).ToList();
                }
                finally
                {
                    CursorFacilities.showDefault();
                }

                return locaisDePecuaria;
            }
            set { locaisDePecuaria = value; }
        }

        private static List<RacaAnimalDTO> racasAnimais;
        public static List<RacaAnimalDTO> RacasAnimais
        {
            get
            {
                if (racasAnimais != null)
                {
                    return racasAnimais;
                }

                try
                {
                    CursorFacilities.showWait();
                    // Animal breeds, loaded like the livestock locations. An exception leaves the
                    // slot null so the next read retries.
                    racasAnimais = Services.PecuariaService.ListaRacasAnimais(Login.SessionId).ToList();
                }
                finally
                {
                    CursorFacilities.showDefault();
                }

                return racasAnimais;
            }
            set { racasAnimais = value; }
        }

        private static List<ContratoDeMutuoDTO> contratosDeMutuo;
        public static List<ContratoDeMutuoDTO> ContratosDeMutuo
        {
            get
            {
                if (contratosDeMutuo != null)
                {
                    return contratosDeMutuo;
                }

                try
                {
                    CursorFacilities.showWait();
                    // The service returns a container object rather than the list itself.
                    var container = Services.Financeiro3.ListaContratosDeMutuo(Login.SessionId);
                    // Denormalize runs on the container before its Contratos list is taken, and
                    // the field is assigned only after it returns. If either call throws, the
                    // field stays null and the exception propagates once the cursor is restored.
                    container.Denormalize();

                    // Only the Contratos list is kept; the container itself is not cached.
                    contratosDeMutuo = container.Contratos;
                }
                finally
                {
                    CursorFacilities.showDefault();
                }

                return contratosDeMutuo;
            }
            set { contratosDeMutuo = value; }
        }

        private static List<PerfilDTO> perfis;
        public static List<PerfilDTO> Perfis
        {
            get
            {
                if (perfis != null)
                {
                    return perfis;
                }

                try
                {
                    CursorFacilities.showWait();
                    // Sorted by Nome before caching, so profile pickers list entries
                    // alphabetically.
                    perfis = Services.Administracao.ListaPerfis(Login.SessionId).OrderBy(p => p.Nome).ToList();
                }
                catch
                {
                    // Any failure, whether from the service, the sort or ToList, caches an empty
                    // list. Because the field is then non-null, later reads return the empty list
                    // without retrying until the setter assigns null.
                    perfis = new List<PerfilDTO>();
                }
                finally
                {
                    CursorFacilities.showDefault();
                }

                return perfis;
            }
            set { perfis = value; }
        }

        private static HierarquiaDeContasDoBudgetDTO contasDoBudget;
        public static HierarquiaDeContasDoBudgetDTO ContasDoBudget
        {
            get
            {
                if (contasDoBudget != null)
                {
                    return contasDoBudget;
                }

                try
                {
                    CursorFacilities.showWait();
                    // Holds a single hierarchy object rather than a list, loaded from the second
                    // accounting service.
                    contasDoBudget = Services.ContabilidadeGerencial2.ConsultaHierarquiaDeContasDoBudget(Login.SessionId);
                }
                catch
                {
                    // A new DTO built with its parameterless constructor is cached on failure, so
                    // callers get a non-null object. Its members hold whatever that constructor
                    // sets. The failure is not retried until the setter resets the field.
                    contasDoBudget = new HierarquiaDeContasDoBudgetDTO();
                }
                finally
                {
                    CursorFacilities.showDefault();
                }

                return contasDoBudget;
            }
            set { contasDoBudget = value; }
        }

        private static List<UnidadeDaFederacaoDTO> unidadesDaFederacao;
        public static List<UnidadeDaFederacaoDTO> UnidadesDaFederacao
        {
            get
            {
                if (unidadesDaFederacao != null)
                {
                    return unidadesDaFederacao;
                }

                try
                {
                    CursorFacilities.showWait();
                    // Federal units from the finance REST route. On failure the catch below caches
                    // an empty list.
                    unidadesDaFederacao = Rest.RestClient.Get<List<UnidadeDaFederacaoDTO>>("FinanceiroAPI/UnidadesDaFederacao");
                }
                catch
                {
                    // This empty list is stored, so one failed request makes the slot look loaded
                    // and empty for the rest of the process, unless the setter assigns null.
                    unidadesDaFederacao = new List<UnidadeDaFederacaoDTO>();
                }
                finally
                {
                    CursorFacilities.showDefault();
                }

                return unidadesDaFederacao;
            }
            set { unidadesDaFederacao = value; }
        }

        private static ImoveisRuraisDTO imoveisRurais;
        public static ImoveisRuraisDTO ImoveisRurais
        {
            get
            {
                if (imoveisRurais != null)
                {
                    return imoveisRurais;
                }

                try
                {
                    CursorFacilities.showWait();
                    // The filter is sent with an empty, non-null IdsMunicipios list. Changing this
                    // filter changes what every reader of ImoveisRurais receives.
                    var parametro = new FiltroDeImoveisRuraisDTO() { IdsMunicipios = new List<int>() };
                    imoveisRurais = Services.Imobilizado.ListaImoveisRurais(Login.SessionId, parametro);
                }
                catch
                {
                    // The fallback sets both collections to empty, non-null instances, so callers
                    // can enumerate Municipios and Itens without null checks. Like the other catch
                    // fallbacks that assign the field, it is cached.
                    imoveisRurais = new ImoveisRuraisDTO() { Municipios = new Dictionary<int, ImoveisRuraisDTO.Municipio>(), Itens = new List<ImoveisRuraisDTO.Item>() };
                }
                finally
                {
                    CursorFacilities.showDefault();
                }

                return imoveisRurais;
            }
            set { imoveisRurais = value; }
        }

        private static List<VariedadeDTO> variedades;
        public static List<VariedadeDTO> Variedades
        {
            get
            {
                // Here the try covers the cache check, so showDefault runs in the finally even
                // when the cached list is returned.
                try
                {
                    if (variedades != null)
                    {
                        return variedades;
                    }

                    CursorFacilities.showWait();
                    // Loaded from the planning REST route. A thrown exception is caught below and
                    // replaced by a cached empty list.
                    variedades = Rest.RestClient.Get<List<VariedadeDTO>>("PlanejamentoAgricolaAPI/Variedades");
                }
                catch
                {
                    // Storing the empty list stops retries. Setting Variedades to null is the only
                    // way in this class to request the data again.
                    variedades = new List<VariedadeDTO>();
                }
                finally
                {
                    CursorFacilities.showDefault();
                }

                return variedades;
            }
            set { variedades = value; }
        }

        private static List<ModeloDeEmailDTO> modelosDeEmails;
        public static List<ModeloDeEmailDTO> ModelosDeEmails
        {
            get
            {
                try
                {
                    if (modelosDeEmails != null)
                    {
                        return modelosDeEmails;
                    }

                    CursorFacilities.showWait();
                    // Email templates from the administration service, copied into a List. Same
                    // cached-empty fallback as above.
                    modelosDeEmails = Services.Administracao.ListaModelosDeEmail(Login.SessionId).ToList();
                }
                catch
                {
                    modelosDeEmails = new List<ModeloDeEmailDTO>();
                }
                finally
                {
                    CursorFacilities.showDefault();
                }

                return modelosDeEmails;
            }
            set { modelosDeEmails = value; }
        }

        private static List<CategoriaDeClienteFornecedorDTO> categoriasDeClientesFornecedores;
        public static List<CategoriaDeClienteFornecedorDTO> CategoriasDeClientesFornecedores
        {
            get
            {
                try
                {
                    if (categoriasDeClientesFornecedores != null)
                    {
                        return categoriasDeClientesFornecedores;
                    }

                    CursorFacilities.showWait();
                    // Stored as returned, without ToList. If the service returns null without
                    // throwing, the field stays null and the next read loads again.
                    categoriasDeClientesFornecedores = Services.Financeiro3.ListaCategoriasDeClientesFornecedores(Login.SessionId);
                }
                catch
                {
                    categoriasDeClientesFornecedores = new List<CategoriaDeClienteFornecedorDTO>();
                }
                finally
                {
                    CursorFacilities.showDefault();
                }

                return categoriasDeClientesFornecedores;
            }
            set { categoriasDeClientesFornecedores = value; }
        }

        private static List<TipoDeManutencaoDTO> tiposDeManutencoes;
        public static List<TipoDeManutencaoDTO> TiposDeManutencoes
        {
            get
            {
                try
                {
                    if (tiposDeManutencoes != null)
                    {
                        return tiposDeManutencoes;
                    }

                    CursorFacilities.showWait();
                    // Maintenance types from the fleet service. A failure caches an empty list.
                    tiposDeManutencoes = Services.Frota.ListaTiposDeManutencoes(Login.SessionId).ToList();
                }
                catch
                {
                    tiposDeManutencoes = new List<TipoDeManutencaoDTO>();
                }
                finally
                {
                    CursorFacilities.showDefault();
                }

                return tiposDeManutencoes;
            }
            set { tiposDeManutencoes = value; }
        }

        private static List<CondutorDTO> condutores;
        public static List<CondutorDTO> Condutores
        {
            get
            {
                try
                {
                    if (condutores != null)
                    {
                        return condutores;
                    }

                    CursorFacilities.showWait();
                    // Drivers from the sales service. These are not the grain-side Motoristas
                    // above; the two slots are loaded separately.
                    condutores = Services.Vendas.ListaCondutores(Login.SessionId).ToList();
                }
                catch
                {
                    condutores = new List<CondutorDTO>();
                }
                finally
                {
                    CursorFacilities.showDefault();
                }

                return condutores;
            }
            set { condutores = value; }
        }

        private static List<VeiculoDTO> veiculos;
        public static List<VeiculoDTO> Veiculos
        {
            get
            {
                try
                {
                    if (veiculos != null)
                    {
                        return veiculos;
                    }

                    CursorFacilities.showWait();
                    // Vehicles from the sales service, loaded once with a wait cursor. On error an
                    // empty list is cached.
                    veiculos = Services.Vendas.ListaVeiculos(Login.SessionId).ToList();
                }
                catch
                {
                    veiculos = new List<VeiculoDTO>();
                }
                finally
                {
                    CursorFacilities.showDefault();
                }

                return veiculos;
            }
            set { veiculos = value; }
        }

        private static List<ProprietarioDeVeiculoDTO> proprietariosDeVeiculos;
        public static List<ProprietarioDeVeiculoDTO> ProprietariosDeVeiculos
        {
            get
            {
                try
                {
                    if (proprietariosDeVeiculos != null)
                    {
                        return proprietariosDeVeiculos;
                    }

                    CursorFacilities.showWait();
                    // Vehicle owners from the sales service. Same try, catch and finally pattern
                    // as vehicles and drivers.
                    proprietariosDeVeiculos = Services.Vendas.ListaProprietariosDeVeiculos(Login.SessionId).ToList();
                }
                catch
                {
                    proprietariosDeVeiculos = new List<ProprietarioDeVeiculoDTO>();
                }
                finally
                {
                    CursorFacilities.showDefault();
                }

                return proprietariosDeVeiculos;
            }

            set { proprietariosDeVeiculos = value; }
        }

        private static List<ElementoDeInterfaceDTO> elementosDeInterface;
        /// <summary>
        /// Has no setter. After a load, or after the empty fallback in the catch, this list stays
        /// fixed for the process.
        /// </summary>
        public static List<ElementoDeInterfaceDTO> ElementosDeInterface
        {
            get
            {
                try
                {
                    if (elementosDeInterface != null)
                    {
                        return elementosDeInterface;
                    }

                    CursorFacilities.showWait();
                    // Interface elements from the administration service, copied with ToList.
                    elementosDeInterface = Services.Administracao.ListaElementosDeInterface(Login.SessionId).ToList();
                }
                catch
                {
                    elementosDeInterface = new List<ElementoDeInterfaceDTO>();
                }
                finally
                {
                    CursorFacilities.showDefault();
                }

                return elementosDeInterface;
            }
        }

        private static PlanoDeContasDaDemonstracaoDeFluxoDeCaixaDTO planoDeContasDaDemonstracaoDeFluxoDeCaixa;
        /// <summary>
        /// Returns one chart-of-accounts object for the cash-flow statement and has no setter, so
        /// only a successful load ever fills the field.
        /// </summary>
        public static PlanoDeContasDaDemonstracaoDeFluxoDeCaixaDTO PlanoDeContasDaDemonstracaoDeFluxoDeCaixa
        {
            get
            {
                try
                {
                    if (planoDeContasDaDemonstracaoDeFluxoDeCaixa != null)
                    {
                        return planoDeContasDaDemonstracaoDeFluxoDeCaixa;
                    }

                    // The load runs without a showWait call, while the finally still calls
                    // showDefault on every read, including cache hits.
                    planoDeContasDaDemonstracaoDeFluxoDeCaixa = Rest.RestClient.Get<PlanoDeContasDaDemonstracaoDeFluxoDeCaixaDTO>("ContabilidadeGerencialAPI/PlanoDeContasDaDemonstracaoDeFluxoDeCaixa");
                    return planoDeContasDaDemonstracaoDeFluxoDeCaixa;
                }
                catch
                {
                    // The fallback is returned but not stored, so each read after a failure calls
                    // the endpoint again. It holds exactly one group containing one account built
                    // with its parameterless constructor, so code that reads the first group or
                    // account finds one.
                    return new PlanoDeContasDaDemonstracaoDeFluxoDeCaixaDTO()
                    {
                        Grupos = new List<PlanoDeContasDaDemonstracaoDeFluxoDeCaixaDTO.Grupo>()
                        {
                            new PlanoDeContasDaDemonstracaoDeFluxoDeCaixaDTO.Grupo()
                            {
                                Contas = new List<PlanoDeContasDaDemonstracaoDeFluxoDeCaixaDTO.Conta>()
                                {
                                    new PlanoDeContasDaDemonstracaoDeFluxoDeCaixaDTO.Conta()
                                }
                            }
                        }
                    };
                }
                finally
                {
                    CursorFacilities.showDefault();
                }
            }
        }

        private static List<CategoriaDeFinanciamentoDTO> categoriasDeFinanciamento;
        public static List<CategoriaDeFinanciamentoDTO> CategoriasDeFinanciamento
        {
            get
            {
                try
                {
                    if (categoriasDeFinanciamento != null)
                    {
                        return categoriasDeFinanciamento;
                    }

                    CursorFacilities.showWait();
                    // Financing categories from the finance REST route. A failure caches an empty
                    // list.
                    categoriasDeFinanciamento = Rest.RestClient.Get<List<CategoriaDeFinanciamentoDTO>>("FinanceiroAPI/CategoriasDeFinanciamento");
                }
                catch
                {
                    categoriasDeFinanciamento = new List<CategoriaDeFinanciamentoDTO>();
                }
                finally
                {
                    CursorFacilities.showDefault();
                }

                return categoriasDeFinanciamento;
            }
            set { categoriasDeFinanciamento = value; }
        }

        private static GranjasDTO granjasAtivasPermitidas;
        /// <summary>
        /// Comes from its own endpoint and is cached independently of Granjas.
        /// GranjasAutorizadasAoUsuario filters on the client instead, so the two views are loaded
        /// and refreshed separately.
        /// </summary>
        public static GranjasDTO GranjasAtivasPermitidas
        {
            get
            {
                try
                {
                    if (granjasAtivasPermitidas != null)
                    {
                        return granjasAtivasPermitidas;
                    }

                    CursorFacilities.showWait();
                    granjasAtivasPermitidas = Rest.RestClient.Get<GranjasDTO>("RacoesAPI/Granjas/GranjasAtivasPermitidas");
                }
                catch
                {
                    // The fallback wrapper carries an empty, non-null Granjas list so callers can
                    // enumerate it. It is cached like the other fallbacks.
                    granjasAtivasPermitidas = new GranjasDTO() { Granjas = new List<GranjasDTO.GranjaDTO>() };
                }
                finally
                {
                    CursorFacilities.showDefault();
                }

                return granjasAtivasPermitidas;
            }
            set { granjasAtivasPermitidas = value; }
        }

        private static List<CategoriaDeRacaoDTO> categoriasDeRacoes;
        public static List<CategoriaDeRacaoDTO> CategoriasDeRacoes
        {
            get
            {
                try
                {
                    if (categoriasDeRacoes != null)
                    {
                        return categoriasDeRacoes;
                    }

                    CursorFacilities.showWait();
                    // Feed categories from the rations REST route, with a cached empty list on
                    // failure.
                    categoriasDeRacoes = Rest.RestClient.Get<List<CategoriaDeRacaoDTO>>("RacoesAPI/CategoriasDeRacoes");
                }
                catch
                {
                    categoriasDeRacoes = new List<CategoriaDeRacaoDTO>();
                }
                finally
                {
                    CursorFacilities.showDefault();
                }

                return categoriasDeRacoes;
            }
            set { categoriasDeRacoes = value; }
        }

        private static List<FaseDeCulturaDTO> fasesDasCulturas;
        public static List<FaseDeCulturaDTO> FasesDasCulturas
        {
            get
            {
                try
                {
                    if (fasesDasCulturas != null)
                    {
                        return fasesDasCulturas;
                    }

                    CursorFacilities.showWait();
                    // Crop phases from the planning REST route. Same cached-empty fallback.
                    fasesDasCulturas = Rest.RestClient.Get<List<FaseDeCulturaDTO>>("PlanejamentoAgricolaAPI/FasesDasCulturas");
                }
                catch
                {
                    fasesDasCulturas = new List<FaseDeCulturaDTO>();
                }
                finally
                {
                    CursorFacilities.showDefault();
                }

                return fasesDasCulturas;
            }
            set { fasesDasCulturas = value; }
        }

        private static OrdensDeComprasDTO ordensDeComprasDeServicosAgricolas;
        /// <summary>
        /// No cursor calls and no catch: any exception from Get or Denormaliza reaches the caller.
        /// A null reply from Get makes the Denormaliza call throw NullReferenceException.
        /// </summary>
        public static OrdensDeComprasDTO OrdensDeComprasDeServicosAgricolas
        {
            get
            {
                if (ordensDeComprasDeServicosAgricolas != null)
                {
                    return ordensDeComprasDeServicosAgricolas;
                }

                // The field is assigned only after Denormaliza runs. If Denormaliza throws, the
                // field stays null and the next read fetches again.
                var ordens = Rest.RestClient.Get<OrdensDeComprasDTO>("ComprasAPI/OrdensDeCompras/OrdensComprasDeServicosAgricolas");
                ordens.Denormaliza();
                ordensDeComprasDeServicosAgricolas = ordens;

                return ordensDeComprasDeServicosAgricolas;
            }
            set { ordensDeComprasDeServicosAgricolas = value; }
        }

        private static List<SituacaoTributariaDTO> situacoesTributarias;
        /// <summary>
        /// Has no setter. A failure caches an empty list that cannot be cleared from outside this
        /// class, so the list stays empty for the process.
        /// </summary>
        public static List<SituacaoTributariaDTO> SituacoesTributarias
        {
            get
            {
                try
                {
                    if (situacoesTributarias != null)
                    {
                        return situacoesTributarias;
                    }

                    CursorFacilities.showWait();
                    // Tax situations from the sales REST route, loaded with a wait cursor.
                    situacoesTributarias = Rest.RestClient.Get<List<SituacaoTributariaDTO>>("VendasAPI/SituacoesTributarias");
                }
                catch
                {
                    situacoesTributarias = new List<SituacaoTributariaDTO>();
                }
                finally
                {
                    CursorFacilities.showDefault();
                }

                return situacoesTributarias;
            }
        }

        private static List<ClasseTributariaDTO> classesTributarias;
        /// <summary>
        /// Has no setter, like SituacoesTributarias. The cached-empty fallback after a failure is
        /// therefore permanent for the process.
        /// </summary>
        public static List<ClasseTributariaDTO> ClassesTributarias
        {
            get
            {
                try
                {
                    if (classesTributarias != null)
                    {
                        return classesTributarias;
                    }

                    CursorFacilities.showWait();
                    classesTributarias = Rest.RestClient.Get<List<ClasseTributariaDTO>>("VendasAPI/ClassesTributarias");
                }
                catch
                {
                    classesTributarias = new List<ClasseTributariaDTO>();
                }
                finally
                {
                    CursorFacilities.showDefault();
                }

                return classesTributarias;
            }
        }
        private static List<ServicoNbsDTO> servicosNbs;
        /// <summary>
        /// Has no setter. Only the services returned by the ServicosAnaliticos route are cached,
        /// and a failure leaves a permanent empty list.
        /// </summary>
        public static List<ServicoNbsDTO> ServicosNbs
        {
            get
            {
                try
                {
                    if (servicosNbs != null)
                    {
                        return servicosNbs;
                    }

                    CursorFacilities.showWait();
                    // Loaded once with a wait cursor. An exception is caught and replaced by a
                    // stored empty list.
                    servicosNbs = Rest.RestClient.Get<List<ServicoNbsDTO>>("ServicosAPI/ServicosNbs/ServicosAnaliticos");
                }
                catch
                {
                    servicosNbs = new List<ServicoNbsDTO>();
                }
                finally
                {
                    CursorFacilities.showDefault();
                }

                return servicosNbs;
            }
        }

        private static List<PackingHouseDTO> packingHouses;
        /// <summary>
        /// Packing houses from the packing REST route. There is no setter, so the first result, or
        /// the empty fallback, is kept.
        /// </summary>
        public static List<PackingHouseDTO> PackingHouses
        {
            get
            {
                try
                {
                    if (packingHouses != null)
                    {
                        return packingHouses;
                    }

                    CursorFacilities.showWait();
                    // The cursor is reset in the finally whether the request succeeds, fails or
                    // the cache already held the list.
                    packingHouses = Rest.RestClient.Get<List<PackingHouseDTO>>("PackingAPI/PackingHouses");
                }
                catch
                {
                    packingHouses = new List<PackingHouseDTO>();
                }
                finally
                {
                    CursorFacilities.showDefault();
                }

                return packingHouses;
            }
        }

        private static List<EtapaDeProducaoDTO> etapasDeProducao;
        /// <summary>
        /// Production stages from the planning REST route. There is no setter, so the first
        /// successful or failed load decides the list for the process.
        /// </summary>
        public static List<EtapaDeProducaoDTO> EtapasDeProducao
        {
            get
            {
                try
                {
                    if (etapasDeProducao != null)
                    {
                        return etapasDeProducao;
                    }

                    CursorFacilities.showWait();
                    // On failure, the catch below stores an empty list, and later reads return it
                    // without contacting the server again.
                    etapasDeProducao = Rest.RestClient.Get<List<EtapaDeProducaoDTO>>("PlanejamentoAgricolaAPI/EtapasDeProducao");
                }
                catch
                {
                    etapasDeProducao = new List<EtapaDeProducaoDTO>();
                }
                finally
                {
                    CursorFacilities.showDefault();
                }

                return etapasDeProducao;
            }
        }
    }
}
