/*
 * Carries a currency's id, its first and last quote dates, the last sale quote and row version;
 * Copy moves all five values, nulls included.
 */
using System;

namespace DataTransfer.DTO
{
    public class MoedaDTO
    {
        public int Id { get; set; }
        public DateTime? DataDaPrimeiraCotacao { get; set; }
        public DateTime? DataDaUltimaCotacao { get; set; }
        public decimal? ValorDaUltimaCotacaoVenda { get; set; }
        public byte[] TimeStamp { get; set; }

        public static void Copy(MoedaDTO origem, MoedaDTO destino)
        {
            destino.Id = origem.Id;
            destino.DataDaPrimeiraCotacao = origem.DataDaPrimeiraCotacao;
            destino.DataDaUltimaCotacao = origem.DataDaUltimaCotacao;
            destino.ValorDaUltimaCotacaoVenda = origem.ValorDaUltimaCotacaoVenda;
            // The TimeStamp array is shared between both objects, not cloned.
            destino.TimeStamp = origem.TimeStamp;
        }
    }
}
