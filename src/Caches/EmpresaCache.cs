using DataTransfer.DTO;
using GRDataLink;
using Infra.TypeExtension;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Facilities.Caches
{
    /// <summary>
    /// Classe para armazenar na memória a lista de empresas
    /// </summary>
    public class EmpresaCache : CacheBase
    {
        /// <summary>
        /// Lista de empresas
        /// </summary>
        List<EmpresaDTO> empresas;

        /// <summary>
        /// Dicionário de empresas pelo ID
        /// </summary>
        Dictionary<int, EmpresaDTO> empresasDic;

        /// <summary>
        /// Propriedade de empresas (lista de empresas)
        /// </summary>
        public List<EmpresaDTO> Empresas
        {
            get
            {
                // Se a lista de empresas não está nula e não está carregando, retorna a lista de empresas
                if (empresas != null && !carregando)
                {
                    return empresas;
                }

                // Caso contrário, usa o cursor de espera e se não está carregando, carrega a lista de empresas
                Application.UseWaitCursor = true;

                if (!carregando)
                {
                    // Loads on the calling thread; the wait loop below only runs if another thread
                    // set carregando, because Carrega clears the flag before returning.
                    Carrega();
                }

                // Enquanto estiver carregando, espera 100ms
                while (carregando)
                {
                    // Sleeping here blocks the calling thread, so on the UI thread the window
                    // stops repainting until the other load finishes.
                    System.Threading.Thread.Sleep(100);
                }

                // Desativa o cursor de espera e retorna a lista de empresas
                Application.UseWaitCursor = false;

                // Returns the same list instance that later loads clear and refill in place, so a
                // caller holding it sees its contents change on the next load.
                return empresas;
            }
        }

        /// <summary>
        /// Propriedade de empresas ativas
        /// </summary>
        public List<EmpresaDTO> EmpresasAtivas
        {
            get
            {
                // Builds a new list on every access, and goes through Empresas, so it can trigger
                // a full load.
                return Empresas.Where(e => e.Ativa).ToList();
            }
        }

        /// <summary>
        /// Calcula a versão do cache
        /// </summary>
        public override void CalculaVersao()
        {
            // Se a lista de empresas está nula ou não tem itens, retorna 0
            if (empresas == null || !empresas.Any())
            {
                // An empty or unloaded cache reports version 0, so any loaded record with a
                // nonzero timestamp yields a higher version.
                versao = 0;
                return;
            }

            // Caso contrário, calcula a versão do cache
            versao = empresas.OrderByDescending(e => e.TimeStamp.ConvertToInt()).Select(e => e.TimeStamp.ConvertToInt()).First();
        }

        /// <summary>
        /// Carrega a lista de empresas
        /// </summary>
        public override void Carrega()
        {
            // Se está carregando, retorna
            if (carregando)
            {
                // A second load while one is running returns at once without data; callers rely on
                // the wait loops to see the finished lists.
                return;
            }

            // Indica que está carregando
            carregando = true;

            try
            {
                // Pega a lista de empresas direto do banco de dados
                List<EmpresaDTO> empresasAux = DataLinkProxy.DataLink.ListaEmpresas();

                // Cria o dicionário de empresas existente na memória de acordo com a lista de empresas existente na memória
                empresasDic = empresas == null ?
                    new Dictionary<int, EmpresaDTO>() :
                    empresas.ToDictionary(e => e.Id);

                // Se a nova lista de empresas ainda está nula, cria a lista de empresas
                empresas = empresas ?? new List<EmpresaDTO>();

                // Limpa a lista de empresas para ser populada com os registros atualmente disponíveis
                empresas.Clear();

                // Percorre a nova lista de empresas
                foreach (EmpresaDTO novaEmpresa in empresasAux)
                {
                    // Se a empresa dessa posição não está no dicionário de empresas na memória
                    if (!empresasDic.ContainsKey(novaEmpresa.Id))
                    {
                        // Adiciona a empresa no dicionário de empresas na memória
                        empresasDic.Add(novaEmpresa.Id, novaEmpresa);

                        // Adiciona a empresa na lista de empresas atual
                        empresas.Add(novaEmpresa);
                    }
                    // Se a empresa já está no dicionário de empresas na memória
                    else
                    {
                        // Pega a empresa dessa posição do dicionário de empresas na memória
                        EmpresaDTO empresaExistente = empresasDic[novaEmpresa.Id];

                        // Adiciona a empresa que está no dicionário de empresas na memória na lista de empresas atual
                        empresas.Add(empresaExistente);

                        // Se o timestamp da empresa atual é diferente do timestamp da empresa na memória, copia os dados da empresa atual para a empresa na memória
                        if (!empresaExistente.TimeStamp.SequenceEqual(novaEmpresa.TimeStamp))
                        {
                            // Copies into the existing instance instead of replacing it, so references
                            // already handed out to callers pick up the new data.
                            EmpresaDTO.Copia(novaEmpresa, empresaExistente);
                        }
                    }
                }

                // Recria o dicionário a partir da lista, sem as empresas que saíram do banco de dados
                empresasDic = empresas.ToDictionary(e => e.Id);

                // Calcula a versão do cache
                CalculaVersao();
            }
            finally
            {
                // Indica que não está carregando mais, mesmo quando a carga falha
                carregando = false;
            }
        }

        /// <summary>
        /// Ordena a lista de empresas
        /// </summary>
        public void Ordena()
        {
            // Ordena a lista de empresas de acordo com a razão social
            List<EmpresaDTO> empresasAuxiliar = empresas.OrderBy(e => e.RazaoSocial).ToList();

            // Limpa a lista de empresas
            empresas.Clear();

            // Adiciona as empresas ordenadas
            empresas.AddRange(empresasAuxiliar);
        }

        /// <summary>
        /// Consulta a empresa pelo ID
        /// </summary>
        /// <param name="id">ID da empresa</param>
        /// <returns>Consulta a empresa pelo ID</returns>
        public EmpresaDTO Consulta(int id)
        {
            // Se o dicionário de empresas não está nulo e não está carregando, retorna a empresa pelo ID do dicionário de empresas
            if (empresasDic != null && !carregando)
            {
                // Se não achou a empresa na memória, retorna nulo
                if (!empresasDic.ContainsKey(id))
                {
                    // A missing id returns null without reloading, so companies created after the
                    // last load stay invisible until Carrega runs again.
                    return null;
                }

                // Caso contrário, retorna a empresa encontrada
                return empresasDic[id];
            }

            // Caso contrário, usa o cursor de espera e se não está carregando, carrega a lista de empresas
            Application.UseWaitCursor = true;

            if (!carregando)
            {
                // Same load-then-wait sequence as the Empresas getter, keyed on the dictionary
                // instead of the list.
                Carrega();
            }

            // Enquanto estiver carregando, espera 100ms
            while (carregando)
            {
                System.Threading.Thread.Sleep(100);
            }

            // Desativa o cursor de espera e retorna a empresa pelo ID do dicionário de empresas
            Application.UseWaitCursor = false;

            // Se não achou a empresa na memória, retorna nulo
            if (!empresasDic.ContainsKey(id))
            {
                // After a load the dictionary holds exactly the ids from the database.
                return null;
            }

            // Caso contrário, retorna a empresa encontrada
            return empresasDic[id];
        }

        /// <summary>
        /// Consulta a empresa pelo ID
        /// </summary>
        /// <param name="id">ID da empresa</param>
        /// <returns>Consulta a empresa pelo ID</returns>
        public EmpresaDTO Consulta(int? id)
        {
            // Se não foi passado ID, retorna nulo
            if (id == null)
            {
                return null;
            }

            // Caso contrário, retorna a empresa pelo ID
            return Consulta(id.Value);
        }

        /// <summary>
        /// Consulta empresa pelo CNPJ/CPF
        /// </summary>
        public EmpresaDTO ConsultaEmpresaPeloCnpjCpf(string cnpjCpf)
        {
            // Se não foi passado CNPJ/CPF, retorna nulo
            if (cnpjCpf == null)
            {
                return null;
            }

            // Desformata o CNPJ/CPF
            cnpjCpf = cnpjCpf.DesformataCnpjCpf();

            // Se o CNPJ/CPF desformatado for zerado, retorna nulo
            if (cnpjCpf == "00000000000000" || cnpjCpf == "00000000000")
            {
                // All-zero numbers count as not informed, so records without a CNPJ/CPF never
                // match each other.
                return null;
            }

            // Caso contrário, verifica se achou alguma empresa com esse CNPJ/CPF na lista atual de empresas
            return Empresas
                .Where(empresa => empresa.CnpjCpf.DesformataCnpjCpf() == cnpjCpf).FirstOrDefault();
        }

        /// <summary>
        /// Lista todas as empresas ativas atualmente com esse CNPJ/CPF
        /// </summary>
        public List<EmpresaDTO> ListaEmpresasAtivasPeloCnpjCpf(string cnpjCpf)
        {
            if (cnpjCpf == null)
            {
                return null;
            }

            // Strips only dots, dashes, slashes and spaces, while the stored values go through
            // DesformataCnpjCpf, so both sides must end in the same digits form to match.
            cnpjCpf = cnpjCpf.Replace(".", "").Replace("-", "").Replace("/", "").Replace(" ", "");

            if (cnpjCpf == "00000000000000" || cnpjCpf == "00000000000")
            {
                // Unlike ConsultaEmpresaPeloCnpjCpf, the lookup scans only active companies and
                // returns every match, not just the first.
                return null;
            }

            return EmpresasAtivas
                .Where(e => e.CnpjCpf.DesformataCnpjCpf() == cnpjCpf).ToList();
        }

        /// <summary>
        /// Lista todas as empresas distintas
        /// </summary>
        /// <param name="idsEmpresas">IDs das empresas</param>
        public List<EmpresaDTO> ListaEmpresasDistintas(IEnumerable<int> idsEmpresas)
        {
            Dictionary<string, EmpresaDTO> empresasDistintas = new Dictionary<string, EmpresaDTO>();

            // Contains runs for each company, so with a lazy sequence idsEmpresas is enumerated
            // once per company.
            var empresasEncontradas = Empresas.Where(e => idsEmpresas.Contains(e.Id));

            foreach (EmpresaDTO empresa in empresasEncontradas)
            {
                // Keyed on the raw CnpjCpf, so the same number typed with and without punctuation
                // counts as two companies; the first one in list order wins.
                if (!empresasDistintas.ContainsKey(empresa.CnpjCpf))
                {
                    empresasDistintas.Add(empresa.CnpjCpf, empresa);
                }
            }

            // Dictionary value order is not guaranteed, so callers should not rely on the result
            // following the list order.
            return empresasDistintas.Values.ToList();
        }

        /// <summary>
        /// Lista todas as empresas distintas e ativas
        /// </summary>
        public List<EmpresaDTO> ListaEmpresasDistintasAtivas()
        {
            var ids = EmpresasAtivas.Select(e => e.Id);

            var ret = ListaEmpresasDistintas(ids);

            return ret;
        }

        /// <summary>
        /// Reinicia a memória
        /// </summary>
        public override void Reinicia()
        {
            // Clearing both fields makes the next Empresas or Consulta call reload from the
            // database, with every record treated as new.
            empresas = null;
            empresasDic = null;
        }
    }
}
