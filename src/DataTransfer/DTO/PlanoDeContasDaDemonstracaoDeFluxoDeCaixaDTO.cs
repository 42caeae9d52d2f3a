/*
 * Holds groups, each with a list of accounts; the nested Conta class has no members.
 */
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class PlanoDeContasDaDemonstracaoDeFluxoDeCaixaDTO
    {
        public List<Grupo> Grupos { get; set; }

        public class Grupo
        {
            public List<Conta> Contas { get; set; }
        }

        public class Conta
        {
        }
    }
}
