/*
 * Copies the session id and user id from the app settings into Login, then prints values read
 * through Cache and CacheLocal. RestClient reads Login.SessionId on every request, so these two
 * assignments have to run before the first cache read.
 */
using Facilities.Caches;
using Facilities.classes;
using System;
using System.Configuration;
using System.Linq;

namespace Exemplo
{
    /// <summary>
    /// Starts as the host program does after sign-in, then prints what a few caches read from the
    /// server.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            Login.SessionId = ConfigurationManager.AppSettings["SessionId"];
            // int.Parse throws when IdUsuario is missing or not an integer, so the program ends
            // before any cache is read.
            Login.IdUsuario = int.Parse(ConfigurationManager.AppSettings["IdUsuario"]);

            // Nothing in Main catches exceptions, so a failed request made by any cache ends the
            // program with that exception.
            Console.WriteLine("Empresas ativas: " + string.Join(", ", Cache.EmpresaCache.EmpresasAtivas.Select(e => e.RazaoSocial)));
            Console.WriteLine("Ano agrícola atual: " + Cache.AnoAgricolaCache.AnoAgricolaAtual.AnoFormatado);
            Console.WriteLine("Unidades ativas: " + string.Join(", ", Cache.UnidadeDeMedidaCache.UnidadesAtivas.Select(u => u.Abreviatura)));
            Console.WriteLine("Moedas ativas: " + string.Join(", ", Cache.MoedaCache.MoedasAtivas.Select(m => m.Id)));
            Console.WriteLine("Vertical agrícola: " + Cache.ParametroDeSistemaCache.IsVerticalAgricola);
            Console.WriteLine("Contas correntes permitidas: " + CacheLocal.ContasCorrentesPermitidas.Count);
            foreach (var contrato in CacheLocal.ContratosDeServicosAtivos)
                Console.WriteLine("Contrato " + contrato.CodigoOuNumeroDoContrato + ": " + contrato.NomeDoCliente + " / " + contrato.NomeDaUnidadeDeNegocio);
        }
    }
}
