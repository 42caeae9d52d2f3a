/*
 * Checks the system-parameter cache: lookup by name, typed reads with defaults for missing or
 * unreadable values, the rule codes behind the due-date and entry-date flags, and the
 * tax-withholding parameters. Those withholding parameters resolve accounts and suppliers through
 * other caches. Parameters are written as alternating name and value arguments.
 */
using Facilities.Caches;
using System;
using Xunit;

namespace Facilities.Tests
{
    [Collection("Servidor")]
    public class ParametroDeSistemaCacheTestes
    {
        [Fact]
        public void Consulta_e_leitura_tipada_dos_valores()
        {
            Ambiente.GravaParametros("VERTICAL", "Agrícola", "INTEIRO", "42", "LISTA", "3, 5,x,8", "DECIMAL", "1234.56", "DATA", "2026-12-13", "LOGICO", "true", "TEXTO", "abc");
            ParametroDeSistemaCache cache = Cache.ParametroDeSistemaCache;

            Assert.Equal("42", cache.Consulta("INTEIRO").Valor);
            Assert.Null(cache.Consulta("NAO_EXISTE"));
            // The "Agrícola" vertical makes the agricultural flag true and the services flag
            // false.
            Assert.True(cache.IsVerticalAgricola);
            Assert.False(cache.IsVerticalServicos);
            Assert.Equal(42, cache.ValorDeParametroAsInt("INTEIRO"));
            // Spaces around items are tolerated, and the non-numeric "x" is skipped rather than
            // failing the whole list.
            Assert.Equal(new[] { 3, 5, 8 }, cache.ValorDeParametroAsIntList("LISTA"));
            Assert.Equal(1234.56m, cache.ValorDeParametroAsDecimal("DECIMAL"));
            Assert.Equal(new DateTime(2026, 12, 13), cache.ValorDeParametroAsDateTime("DATA"));
            Assert.True(cache.ValorDeParametroAsBool("LOGICO"));

            // TimeStamp 1,0,0 read big-endian is 1 × 65536 = 65536, so arrays shorter than four
            // bytes are accepted.
            Assert.Equal(65536, Ambiente.VersaoAposUmaCargaQueFalhou(cache, "Administracao/ListaParametrosDeSistema", "[{'Nome':'INTEIRO','Valor':'43','TimeStamp':[1,0,0]}]"));
            Assert.Equal(43, cache.ValorDeParametroAsInt("INTEIRO"));
        }

        [Fact]
        public void Valor_ausente_ou_ilegivel_da_o_padrao_do_tipo()
        {
            Ambiente.GravaParametros("TEXTO", "abc");
            ParametroDeSistemaCache cache = Cache.ParametroDeSistemaCache;

            Assert.Null(cache.ValorDeParametro("NAO_EXISTE"));
            // "abc" is not a number, so the integer read gives 0. The decimal and date reads below
            // likewise fall back to their defaults.
            Assert.Equal(0, cache.ValorDeParametroAsInt("TEXTO"));
            // A missing parameter gives an empty list, not null.
            Assert.Empty(cache.ValorDeParametroAsIntList("NAO_EXISTE"));
            Assert.Equal(0m, cache.ValorDeParametroAsDecimal("TEXTO"));
            Assert.Equal(default(DateTime), cache.ValorDeParametroAsDateTime("TEXTO"));
            Assert.False(cache.ValorDeParametroAsBool("NAO_EXISTE"));
        }

        /// <summary>
        /// Each rule code drives the warn and accept flags for both payables and receivables, as
        /// well as the default entry date. Code 0 warns and accepts; code 1 accepts silently; code
        /// 2 warns and rejects. The entry-date defaults are blank, issue date and current date.
        /// </summary>
        [Theory]
        [InlineData("0", true, true, "Em branco")]
        [InlineData("1", false, true, "Data de emissão")]
        [InlineData("2", true, false, "Data corrente")]
        public void Regras_de_vencimento_em_fim_de_semana_e_data_de_entrada(string regra, bool avisar, bool aceitar, string dataDeEntrada)
        {
            Ambiente.GravaParametros("REGRA_VENCIMENTO_CONTAS_PAGAR_FINAL_DE_SEMANA", regra, "REGRA_VENCIMENTO_CONTAS_RECEBER_FINAL_DE_SEMANA", regra, "PADRAO_DATA_ENTRADA_NF", regra);
            ParametroDeSistemaCache cache = Cache.ParametroDeSistemaCache;

            Assert.Equal(avisar, cache.IsAvisarSobreVencimentoDeContasAPagarEmFinalDeSemana);
            Assert.Equal(aceitar, cache.IsAceitarVencimentosDeContasAPagarEmFinalDeSemana);
            Assert.Equal(avisar, cache.IsAvisarSobreVencimentoDeContasAReceberEmFinalDeSemana);
            Assert.Equal(aceitar, cache.IsAceitarVencimentosDeContasAReceberEmFinalDeSemana);
            Assert.Equal(dataDeEntrada, cache.PadraoParaDataDeEntrada);
        }

        [Fact]
        public void Retencoes_de_impostos_com_contas_vencimentos_e_fornecedores()
        {
            Ambiente.Grava("ContabilidadeGerencialAPI/ContasContabeis", "[{'Id':501,'TimeStamp':[1]},{'Id':502,'TimeStamp':[1]}]");
            Ambiente.Grava("FinanceiroAPI/ClientesFornecedores", "[{'Id':20,'Nome':'Cooperativa','IsFornecedor':false,'TimeStamp':[1]},{'Id':21,'Nome':'Transportes Pereira','IsFornecedor':true,'TimeStamp':[1]}]");
            Cache.ContaContabilCache.Carrega();
            Cache.ClienteFornecedorCache.Carrega();
            // Empty strings are used for the COFINS account and due day, which the assertions
            // expect to come back as null and 0.
            Ambiente.GravaParametros("CONTA_CONTABIL_RETENCOES_IR", "501", "CONTA_CONTABIL_RETENCOES_PIS", "502", "CONTA_CONTABIL_RETENCOES_COFINS", "",
                "DIA_VENCIMENTO_IR_RETIDO", "20", "DIA_VENCIMENTO_COFINS_RETIDA", "", "ID_FORNECEDOR_PROVISAO_IR_RETIDO", "21", "ID_FORNECEDOR_PROVISAO_PIS_RETIDO", "20");
            // The withholding parameters are rebuilt explicitly after the accounts, suppliers and
            // parameters are in place.
            Cache.ParametroDeSistemaCache.ReiniciaParametrosDasRetencoesDeImpostos();

            var retencoes = Cache.ParametroDeSistemaCache.ParametrosDasRetencoesDeImpostos;
            Assert.Equal("IR", retencoes.ParametroIR.Imposto);
            Assert.Equal(501, retencoes.ParametroIR.ContaContabil.Id);
            Assert.Equal(502, retencoes.ParametroPIS.ContaContabil.Id);
            Assert.Null(retencoes.ParametroCOFINS.ContaContabil);
            // INSS has no parameters recorded here, yet its entry exists and names its tax.
            Assert.Equal("INSS", retencoes.ParametroINSS.Imposto);
            Assert.Equal(20, retencoes.ParametroIR.DiaDeVencimento);
            Assert.Equal(0, retencoes.ParametroCOFINS.DiaDeVencimento);
            // Six ids come back, IR first and PIS second, with unset suppliers as 0.
            Assert.Equal(new[] { 21, 20, 0, 0, 0, 0 }, retencoes.IdsFornecedores());
            Assert.Equal("Transportes Pereira", retencoes.ParametroIR.NomeDoFornecedor);
            // Id 20 is recorded with IsFornecedor false and yields an empty name, not null. Id 21,
            // a supplier, yields its Nome.
            Assert.Equal("", retencoes.ParametroPIS.NomeDoFornecedor);
        }
    }
}
