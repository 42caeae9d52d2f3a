/*
 * Caches the system parameters returned by Services.Administracao, indexed by Nome, and exposes
 * typed readers and derived flags built on them. Every lookup goes through Consulta, which loads
 * on first use and waits while carregando is set, so any typed reader or flag can trigger the
 * first load. ParametrosDasRetencoesDeImpostos is assembled lazily from six accounts looked up in
 * Cache.ContaContabilCache, twelve parameters of this cache and supplier names from
 * Cache.ClienteFornecedorCache. It stays in place until ReiniciaParametrosDasRetencoesDeImpostos
 * clears it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Services = WebserviceClients.Services;
using DataTransfer.DTO;
using Domain.ContabilidadeGerencial;
using Facilities.classes;
using Infra.TypeExtension;

namespace Facilities.Caches
{
    public class ParametroDeSistemaCache : CacheBase
    {
        private List<ParametroDeSistemaDTO> parametros;
        /// <summary>
        /// Keyed by Nome with the default string comparer, so lookups are exact and case-sensitive.
        /// </summary>
        private Dictionary<string, ParametroDeSistemaDTO> parametrosDic;
        /// <summary>
        /// Built lazily by montaParametrosDasRetencoesDeImpostos; null means it has not been built
        /// yet.
        /// </summary>
        private ParametrosDasRetencoesDeImpostosDTO parametrosDasRetencoesDeImpostos;
        /// <summary>
        /// Returns the same list instance that later loads clear and refill in place.
        /// </summary>
        public List<ParametroDeSistemaDTO> Parametros
        {
            get
            {
                // garante que os parametros são carregados
                if (parametros == null || carregando)
                {
                    System.Windows.Forms.Application.UseWaitCursor = true;

                    // A caller that arrives during another thread's load skips Carrega and only
                    // sleeps until carregando clears.
                    if (!carregando)
                        Carrega();

                    // espera ela acabar o carregamento
                    while (carregando)
                        System.Threading.Thread.Sleep(100);

                    System.Windows.Forms.Application.UseWaitCursor = false;
                }

                return parametros;
            }
        }
        public ParametrosDasRetencoesDeImpostosDTO ParametrosDasRetencoesDeImpostos
        {
            get
            {
                // Built once on first read; later Carrega calls do not rebuild it unless
                // ReiniciaParametrosDasRetencoesDeImpostos has set it back to null.
                if (parametrosDasRetencoesDeImpostos == null)
                    montaParametrosDasRetencoesDeImpostos();

                return parametrosDasRetencoesDeImpostos;
            }
        }
        /// <summary>
        /// Exact string comparisons against VERTICAL; any other value, including one that differs
        /// only in accent or case, makes both vertical flags false.
        /// </summary>
        public bool IsVerticalAgricola
        { get { return ValorDeParametro("VERTICAL") == "Agrícola"; } }
        public bool IsVerticalServicos
        { get { return ValorDeParametro("VERTICAL") == "Serviços"; } }
        /// <summary>
        /// MODELO_SAFRAS is compared as text, so only 1 or 2 select a model and any other value
        /// leaves both flags false.
        /// </summary>
        public bool IsSafrasModelo1
        { get { return ValorDeParametro("MODELO_SAFRAS") == "1"; } }
        public bool IsSafrasModelo2
        { get { return ValorDeParametro("MODELO_SAFRAS") == "2"; } }
        /// <summary>
        /// The rule value works this way: 0 makes both the Avisar and Aceitar flags true, 1 only
        /// Aceitar, 2 only Avisar, and any other value neither; the receivable pair below reads its
        /// own parameter the same way.
        /// </summary>
        public bool IsAvisarSobreVencimentoDeContasAPagarEmFinalDeSemana // false quer dizer que um vencimento pode cair em fim de semana
        { get { int regra = this.ValorDeParametroAsInt("REGRA_VENCIMENTO_CONTAS_PAGAR_FINAL_DE_SEMANA"); return regra == 0 || regra == 2; } }
        public bool IsAceitarVencimentosDeContasAPagarEmFinalDeSemana
        { get { int regra = this.ValorDeParametroAsInt("REGRA_VENCIMENTO_CONTAS_PAGAR_FINAL_DE_SEMANA"); return regra == 0 || regra == 1; } }
        public bool IsAvisarSobreVencimentoDeContasAReceberEmFinalDeSemana // false quer dizer que um vencimento pode cair em fim de semana
        { get { int regra = this.ValorDeParametroAsInt("REGRA_VENCIMENTO_CONTAS_RECEBER_FINAL_DE_SEMANA"); return regra == 0 || regra == 2; } }
        public bool IsAceitarVencimentosDeContasAReceberEmFinalDeSemana
        { get { int regra = this.ValorDeParametroAsInt("REGRA_VENCIMENTO_CONTAS_RECEBER_FINAL_DE_SEMANA"); return regra == 0 || regra == 1; } }
        public string PadraoParaDataDeEntrada
        {
            get
            {
                // Reads through Cache.ParametroDeSistemaCache and not through this instance; 1
                // gives the emission-date option, 2 the current date, and any other ValorAsInt
                // result falls to Em branco.
                switch (Cache.ParametroDeSistemaCache.ValorDeParametroAsInt("PADRAO_DATA_ENTRADA_NF"))
                {
                    case 1:
                        return "Data de emissão";

                    case 2:
                        return "Data corrente";

                    default:
                        return "Em branco";
                }
            }
        }

        /// <summary>
        /// Tests parametrosDic and not the list, because the lookup needs the index; a name that is
        /// not present returns null, which the ValorDeParametro readers replace with a new
        /// ParametroDeSistemaDTO.
        /// </summary>
        public ParametroDeSistemaDTO Consulta(string nome)
        {
            // garante que os parametros são carregados
            if (parametrosDic == null || carregando)
            {
                System.Windows.Forms.Application.UseWaitCursor = true;

                if (!carregando)
                    Carrega();

                // espera ela acabar o carregamento
                while (carregando)
                    System.Threading.Thread.Sleep(100);

                System.Windows.Forms.Application.UseWaitCursor = false;
            }

            return parametrosDic.ContainsKey(nome) ? parametrosDic[nome] : null;
        }

        public override void Carrega()
        {
            // Returns at once while a load is running, so a second caller gets no fresh data and
            // relies on the waiting loop in Consulta or Parametros.
            if (carregando)
                return;

            carregando = true;

            try
            {
                // ToList reads the whole service result before the cached collections are touched.
                List<ParametroDeSistemaDTO> resp = Services.Administracao.ListaParametrosDeSistema(Login.SessionId).ToList();

                // Index of the previous load's instances, keyed by Nome, so parameters still
                // returned keep their object identity.
                parametrosDic = parametros == null ? new Dictionary<string, ParametroDeSistemaDTO>() : parametros.ToDictionary(e => e.Nome);

                parametros = parametros ?? new List<ParametroDeSistemaDTO>();
                // Refilled in server order below; names no longer returned leave the list and,
                // after the rebuild, the index.
                parametros.Clear();
            
                foreach (ParametroDeSistemaDTO item in resp)
                {
                    if (!parametrosDic.ContainsKey(item.Nome))
                    {
                        parametrosDic.Add(item.Nome, item);
                        parametros.Add(item);
                    }
                    else
                    {
                        // This local has the same name as the field, which is why the list is
                        // reached through this.parametros on the next line.
                        ParametroDeSistemaDTO parametros = parametrosDic[item.Nome];
                        this.parametros.Add(parametros);
                        // Only a changed TimeStamp makes Copia run on the cached instance.
                        if (!parametros.TimeStamp.SequenceEqual(item.TimeStamp))
                            ParametroDeSistemaDTO.Copia(item, parametros);
                    }
                }

                // Outside the loop the name refers to the field again; the rebuild throws
                // ArgumentException if the response repeats a Nome, and finally still clears
                // carregando.
                parametrosDic = parametros.ToDictionary(e => e.Nome);
                CalculaVersao();
            }
            finally
            {
                carregando = false;
            }
        }
        
        public override void CalculaVersao()
        {
            // Highest ConvertToInt over the parameter TimeStamps, or 0 when there are none;
            // converted values 4, 11 and 8 give 11.
            versao = parametros == null || !parametros.Any() ? 0 : parametros.OrderByDescending(e => e.TimeStamp.ConvertToInt()).Select(e => e.TimeStamp.ConvertToInt()).First();
        }

        /// <summary>
        /// Each ValorDeParametro reader falls back to a freshly built ParametroDeSistemaDTO when
        /// the name is missing, so an absent parameter yields the same value as a default DTO.
        /// </summary>
        public string ValorDeParametro(string nome)
        {
            return (Consulta(nome) ?? new ParametroDeSistemaDTO()).Valor;
        }

        public int ValorDeParametroAsInt(string nome)
        {
            return (Consulta(nome) ?? new ParametroDeSistemaDTO()).ValorAsInt;
        }

        public List<int> ValorDeParametroAsIntList(string nome)
        {
            return (Consulta(nome) ?? new ParametroDeSistemaDTO()).ValorAsIntList;
        }

        public decimal ValorDeParametroAsDecimal(string nome)
        {
            return (Consulta(nome) ?? new ParametroDeSistemaDTO()).ValorAsDecimal;
        }

        public DateTime ValorDeParametroAsDateTime(string nome)
        {
            return (Consulta(nome) ?? new ParametroDeSistemaDTO()).ValorAsDateTime;
        }

        public bool ValorDeParametroAsBool(string nome)
        {
            return (Consulta(nome) ?? new ParametroDeSistemaDTO()).ValorAsBool;
        }

        /// <summary>
        /// Clears the cached retention settings and reloads the parameter list. Carrega returns at
        /// once if another load is running, but the settings are cleared either way, and the next
        /// read of ParametrosDasRetencoesDeImpostos rebuilds them.
        /// </summary>
        public void ReiniciaParametrosDasRetencoesDeImpostos()
        {
            this.parametrosDasRetencoesDeImpostos = null;
            this.Carrega();
        }

        /// <summary>
        /// Fills the retention settings in a fixed order. The six tax entries are created first
        /// because the later steps write into them. The due days and supplier Ids come next, and
        /// supplier names come last because their lookup filters on the Ids just set.
        /// </summary>
        private void montaParametrosDasRetencoesDeImpostos()
        {
            // A new factory is created for each of the six taxes; each entry gets a fixed tag and
            // the account that Cache.ContaContabilCache.ConsultaContaParametrizada returns for the
            // matching CONTA_CONTABIL_RETENCOES name.
            this.parametrosDasRetencoesDeImpostos = new ParametrosDasRetencoesDeImpostosDTO();
            
            // Atribui contas contábeis aos parâmetros
            this.parametrosDasRetencoesDeImpostos.ParametroIR = 
                new ParametrosDasRetencoesDeImpostosFactory().CriaParametro("IR", 
                                                                             Cache.ContaContabilCache.ConsultaContaParametrizada("CONTA_CONTABIL_RETENCOES_IR"));
            this.parametrosDasRetencoesDeImpostos.ParametroPIS =
                new ParametrosDasRetencoesDeImpostosFactory().CriaParametro("PIS", 
                                                                             Cache.ContaContabilCache.ConsultaContaParametrizada("CONTA_CONTABIL_RETENCOES_PIS"));
            this.parametrosDasRetencoesDeImpostos.ParametroCOFINS =
                new ParametrosDasRetencoesDeImpostosFactory().CriaParametro("COFINS", 
                                                                             Cache.ContaContabilCache.ConsultaContaParametrizada("CONTA_CONTABIL_RETENCOES_COFINS"));
            this.parametrosDasRetencoesDeImpostos.ParametroCSLL =
                new ParametrosDasRetencoesDeImpostosFactory().CriaParametro("CSLL", 
                                                                             Cache.ContaContabilCache.ConsultaContaParametrizada("CONTA_CONTABIL_RETENCOES_CSLL"));
            this.parametrosDasRetencoesDeImpostos.ParametroISS =
                new ParametrosDasRetencoesDeImpostosFactory().CriaParametro("ISS", 
                                                                             Cache.ContaContabilCache.ConsultaContaParametrizada("CONTA_CONTABIL_RETENCOES_ISS"));
            this.parametrosDasRetencoesDeImpostos.ParametroINSS =
                new ParametrosDasRetencoesDeImpostosFactory().CriaParametro("INSS", 
                                                                             Cache.ContaContabilCache.ConsultaContaParametrizada("CONTA_CONTABIL_RETENCOES_INSS"));

            // Configura dias de vencimento para a provisão/contas a pagar das retenções de impostos
            var parametrosDasRetencoesDeImpostosDic = Parametros.Where(p => p.Nome == "DIA_VENCIMENTO_IR_RETIDO" ||
                                                                        p.Nome == "DIA_VENCIMENTO_PIS_RETIDO" ||
                                                                        p.Nome == "DIA_VENCIMENTO_COFINS_RETIDA" ||
                                                                        p.Nome == "DIA_VENCIMENTO_CSLL_RETIDA" ||
                                                                        p.Nome == "DIA_VENCIMENTO_ISS_RETIDO" ||
                                                                        p.Nome == "DIA_VENCIMENTO_INSS_RETIDO" ||

                                                                        p.Nome == "ID_FORNECEDOR_PROVISAO_IR_RETIDO" ||
                                                                        p.Nome == "ID_FORNECEDOR_PROVISAO_PIS_RETIDO" ||
                                                                        p.Nome == "ID_FORNECEDOR_PROVISAO_COFINS_RETIDA" ||
                                                                        p.Nome == "ID_FORNECEDOR_PROVISAO_CSLL_RETIDA" ||
                                                                        p.Nome == "ID_FORNECEDOR_PROVISAO_ISS_RETIDO" ||
                                                                        p.Nome == "ID_FORNECEDOR_PROVISAO_INSS_RETIDO").ToDictionary(p => p.Nome);
            
            // The dictionary above holds whichever of the twelve due-day and supplier parameters
            // exist, keyed by Nome, and reading Parametros there can trigger a load. Each due day
            // is the ValorAsInt of its parameter, or 0 when it is absent; for example, a missing
            // DIA_VENCIMENTO_PIS_RETIDO leaves the PIS day at 0. The keys mix RETIDO and RETIDA
            // spellings and must match exactly.
            this.parametrosDasRetencoesDeImpostos.ParametroIR.DiaDeVencimento = parametrosDasRetencoesDeImpostosDic.ContainsKey("DIA_VENCIMENTO_IR_RETIDO") ? 
                parametrosDasRetencoesDeImpostosDic["DIA_VENCIMENTO_IR_RETIDO"].ValorAsInt : 0;
            this.parametrosDasRetencoesDeImpostos.ParametroPIS.DiaDeVencimento = parametrosDasRetencoesDeImpostosDic.ContainsKey("DIA_VENCIMENTO_PIS_RETIDO") ?
                parametrosDasRetencoesDeImpostosDic["DIA_VENCIMENTO_PIS_RETIDO"].ValorAsInt : 0;
            this.parametrosDasRetencoesDeImpostos.ParametroCOFINS.DiaDeVencimento = parametrosDasRetencoesDeImpostosDic.ContainsKey("DIA_VENCIMENTO_COFINS_RETIDA") ?
                parametrosDasRetencoesDeImpostosDic["DIA_VENCIMENTO_COFINS_RETIDA"].ValorAsInt : 0;
            this.parametrosDasRetencoesDeImpostos.ParametroCSLL.DiaDeVencimento = parametrosDasRetencoesDeImpostosDic.ContainsKey("DIA_VENCIMENTO_CSLL_RETIDA") ?
                parametrosDasRetencoesDeImpostosDic["DIA_VENCIMENTO_CSLL_RETIDA"].ValorAsInt : 0;
            this.parametrosDasRetencoesDeImpostos.ParametroISS.DiaDeVencimento = parametrosDasRetencoesDeImpostosDic.ContainsKey("DIA_VENCIMENTO_ISS_RETIDO") ?
                parametrosDasRetencoesDeImpostosDic["DIA_VENCIMENTO_ISS_RETIDO"].ValorAsInt : 0;
            this.parametrosDasRetencoesDeImpostos.ParametroINSS.DiaDeVencimento = parametrosDasRetencoesDeImpostosDic.ContainsKey("DIA_VENCIMENTO_INSS_RETIDO") ?
                parametrosDasRetencoesDeImpostosDic["DIA_VENCIMENTO_INSS_RETIDO"].ValorAsInt : 0;

            // Configura fornecedor para a provisão/contas a pagar das retenções de impostos
            this.parametrosDasRetencoesDeImpostos.ParametroIR.IdFornecedor = parametrosDasRetencoesDeImpostosDic.ContainsKey("ID_FORNECEDOR_PROVISAO_IR_RETIDO") ?
                parametrosDasRetencoesDeImpostosDic["ID_FORNECEDOR_PROVISAO_IR_RETIDO"].ValorAsInt : 0;
            // Supplier Ids follow the same rule and are 0 when the ID_FORNECEDOR_PROVISAO
            // parameter is absent; the PIS to INSS entries mirror the IR one above.
            this.parametrosDasRetencoesDeImpostos.ParametroPIS.IdFornecedor = parametrosDasRetencoesDeImpostosDic.ContainsKey("ID_FORNECEDOR_PROVISAO_PIS_RETIDO") ?
                parametrosDasRetencoesDeImpostosDic["ID_FORNECEDOR_PROVISAO_PIS_RETIDO"].ValorAsInt : 0;
            this.parametrosDasRetencoesDeImpostos.ParametroCOFINS.IdFornecedor = parametrosDasRetencoesDeImpostosDic.ContainsKey("ID_FORNECEDOR_PROVISAO_COFINS_RETIDA") ?
                parametrosDasRetencoesDeImpostosDic["ID_FORNECEDOR_PROVISAO_COFINS_RETIDA"].ValorAsInt : 0;
            this.parametrosDasRetencoesDeImpostos.ParametroCSLL.IdFornecedor = parametrosDasRetencoesDeImpostosDic.ContainsKey("ID_FORNECEDOR_PROVISAO_CSLL_RETIDA") ?
                parametrosDasRetencoesDeImpostosDic["ID_FORNECEDOR_PROVISAO_CSLL_RETIDA"].ValorAsInt : 0;
            this.parametrosDasRetencoesDeImpostos.ParametroISS.IdFornecedor = parametrosDasRetencoesDeImpostosDic.ContainsKey("ID_FORNECEDOR_PROVISAO_ISS_RETIDO") ?
                parametrosDasRetencoesDeImpostosDic["ID_FORNECEDOR_PROVISAO_ISS_RETIDO"].ValorAsInt : 0;
            this.parametrosDasRetencoesDeImpostos.ParametroINSS.IdFornecedor = parametrosDasRetencoesDeImpostosDic.ContainsKey("ID_FORNECEDOR_PROVISAO_INSS_RETIDO") ?
                parametrosDasRetencoesDeImpostosDic["ID_FORNECEDOR_PROVISAO_INSS_RETIDO"].ValorAsInt : 0;

            // Recupera nomes dos fornecedores já atribuídos
            var fornecedoresDasRetencoesDeImpostosDic = Cache.ClienteFornecedorCache.Fornecedores.Where(f => this.parametrosDasRetencoesDeImpostos.IdsFornecedores().Contains(f.Id)).Select(f => new {
                Id = f.Id,
                Nome = f.Nome
            }).ToDictionary(f => f.Id);

            // The supplier dictionary above keeps only suppliers whose Id appears in
            // IdsFornecedores(), which the Where lambda calls once per supplier. A tax whose
            // IdFornecedor has no match, such as 0 with no supplier of Id 0, gets String.Empty as
            // its name.
            this.parametrosDasRetencoesDeImpostos.ParametroIR.NomeDoFornecedor = fornecedoresDasRetencoesDeImpostosDic.ContainsKey(this.parametrosDasRetencoesDeImpostos.ParametroIR.IdFornecedor) ?
                fornecedoresDasRetencoesDeImpostosDic[this.parametrosDasRetencoesDeImpostos.ParametroIR.IdFornecedor].Nome : String.Empty;
            this.parametrosDasRetencoesDeImpostos.ParametroPIS.NomeDoFornecedor = fornecedoresDasRetencoesDeImpostosDic.ContainsKey(this.parametrosDasRetencoesDeImpostos.ParametroPIS.IdFornecedor) ?
                fornecedoresDasRetencoesDeImpostosDic[this.parametrosDasRetencoesDeImpostos.ParametroPIS.IdFornecedor].Nome : String.Empty;
            this.parametrosDasRetencoesDeImpostos.ParametroCOFINS.NomeDoFornecedor = fornecedoresDasRetencoesDeImpostosDic.ContainsKey(this.parametrosDasRetencoesDeImpostos.ParametroCOFINS.IdFornecedor) ?
                fornecedoresDasRetencoesDeImpostosDic[this.parametrosDasRetencoesDeImpostos.ParametroCOFINS.IdFornecedor].Nome : String.Empty;
            this.parametrosDasRetencoesDeImpostos.ParametroCSLL.NomeDoFornecedor = fornecedoresDasRetencoesDeImpostosDic.ContainsKey(this.parametrosDasRetencoesDeImpostos.ParametroCSLL.IdFornecedor) ?
                fornecedoresDasRetencoesDeImpostosDic[this.parametrosDasRetencoesDeImpostos.ParametroCSLL.IdFornecedor].Nome : String.Empty;
            this.parametrosDasRetencoesDeImpostos.ParametroISS.NomeDoFornecedor = fornecedoresDasRetencoesDeImpostosDic.ContainsKey(this.parametrosDasRetencoesDeImpostos.ParametroISS.IdFornecedor) ?
                fornecedoresDasRetencoesDeImpostosDic[this.parametrosDasRetencoesDeImpostos.ParametroISS.IdFornecedor].Nome : String.Empty;
            this.parametrosDasRetencoesDeImpostos.ParametroINSS.NomeDoFornecedor = fornecedoresDasRetencoesDeImpostosDic.ContainsKey(this.parametrosDasRetencoesDeImpostos.ParametroINSS.IdFornecedor) ?
                fornecedoresDasRetencoesDeImpostosDic[this.parametrosDasRetencoesDeImpostos.ParametroINSS.IdFornecedor].Nome : String.Empty;
        }
    }
}
