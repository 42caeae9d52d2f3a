using Facilities.Caches;
using Facilities.classes;
using Stubs;
using System;
using System.Configuration;
using System.IO;
using System.Net;
using Xunit;

namespace Facilities.Tests
{
    /// <summary>
    /// Starts the stand-in server on the port of EnderecoDoServidor, serving a temporary folder,
    /// and signs in as the host program would. Every cache's source starts as an empty list, so no
    /// first load fails.
    /// </summary>
    public class Ambiente : IDisposable
    {
        public const string Sessao = "sessao-de-teste";
        public const int IdUsuario = 7;

        private static readonly string pasta = Path.Combine(Path.GetTempPath(), "facilities-testes-" + Guid.NewGuid());
        private static int versao;
        private readonly ServidorSubstituto servidor;

        public Ambiente()
        {
            servidor = new ServidorSubstituto(pasta, new Uri(ConfigurationManager.AppSettings["EnderecoDoServidor"]).Port, Sessao);
            servidor.Inicia();
            Entra();

            foreach (string caminho in new[] { "PlanejamentoAgricolaAPI/AnosAgricolas", "AdministracaoAPI/Empresas", "EstoquesAPI/GruposDeEstoque",
                "Estoques/ListaLocaisDeArmazenagem", "Financeiro3/ListaMoedas", "Administracao/ListaParametrosDeSistema", "EstoquesAPI/UnidadesDeMedida",
                "FinanceiroAPI/ClientesFornecedores", "AdministracaoAPI/UnidadesDeNegocio", "ContabilidadeGerencialAPI/ContasContabeis" })
                Grava(caminho, "[]");
        }

        public static void Entra()
        {
            Login.SessionId = Sessao;
            Login.IdUsuario = IdUsuario;
        }

        /// <summary>
        /// What the server answers at that path; single quotes are read as JSON by the client.
        /// </summary>
        public static void Grava(string caminho, string json)
        {
            string arquivo = Path.Combine(pasta, caminho + ".json");
            Directory.CreateDirectory(Path.GetDirectoryName(arquivo));
            File.WriteAllText(arquivo, json);
        }

        /// <summary>
        /// Serves the system parameters given as name, value pairs, each with a new TimeStamp so a
        /// reload takes the new values.
        /// </summary>
        public static void GravaParametros(params string[] nomesEValores)
        {
            string json = "";
            for (int i = 0; i < nomesEValores.Length; i += 2)
                json += ",{'Nome':'" + nomesEValores[i] + "','Valor':'" + nomesEValores[i + 1] + "','TimeStamp':[" + ++versao + "]}";
            Grava("Administracao/ListaParametrosDeSistema", "[" + json.TrimStart(',') + "]");
            Cache.ParametroDeSistemaCache.Carrega();
        }

        public static void Remove(string caminho)
        {
            File.Delete(Path.Combine(pasta, caminho + ".json"));
        }

        /// <summary>
        /// Loads the cache with nothing served at that path, which throws, then serves the json and
        /// loads again; the version then tells whether that second load ran.
        /// </summary>
        public static int VersaoAposUmaCargaQueFalhou(CacheBase cache, string caminho, string json)
        {
            Remove(caminho);
            Assert.Throws<WebException>(() => cache.Carrega());
            Grava(caminho, json);
            cache.Carrega();
            return cache.Versao;
        }

        public void Dispose()
        {
            servidor.Para();
            Directory.Delete(pasta, true);
        }
    }
}
