/*
 * Carries one agricultural-year row; Copia overwrites all six properties of destino with those of
 * origem, sharing the TimeStamp array instead of cloning it. A null argument throws on the first
 * assignment.
 */
using System;

namespace DataTransfer.DTO
{
    public class AnoAgricolaDTO
    {
        public int Id { get; set; }
        public bool Ativo { get; set; }
        public string AnoFormatado { get; set; }
        public DateTime DataInicial { get; set; }
        public DateTime DataFinal { get; set; }
        public byte[] TimeStamp { get; set; }

        public static void Copia(AnoAgricolaDTO origem, AnoAgricolaDTO destino)
        {
            destino.Id = origem.Id;
            destino.Ativo = origem.Ativo;
            destino.AnoFormatado = origem.AnoFormatado;
            destino.DataInicial = origem.DataInicial;
            destino.DataFinal = origem.DataFinal;
            destino.TimeStamp = origem.TimeStamp;
        }
    }
}
