/*
 * Carries a unit of measure whose optional base unit is given both as an id and as an object;
 * Copia copies each of the two separately.
 */
namespace DataTransfer.DTO
{
    public class UnidadeDeMedidaDTO
    {
        public int Id { get; set; }
        public string Abreviatura { get; set; }
        public bool IsAtiva { get; set; }
        public int? IdUnidadeBasica { get; set; }
        public UnidadeDeMedidaDTO UnidadeBasica { get; set; }
        public byte[] TimeStamp { get; set; }

        public static void Copia(UnidadeDeMedidaDTO origem, UnidadeDeMedidaDTO destino)
        {
            destino.Id = origem.Id;
            destino.Abreviatura = origem.Abreviatura;
            destino.IsAtiva = origem.IsAtiva;
            destino.IdUnidadeBasica = origem.IdUnidadeBasica;
            // A reference copy: destino shares the base-unit object, and nothing checks that it
            // matches IdUnidadeBasica.
            destino.UnidadeBasica = origem.UnidadeBasica;
            destino.TimeStamp = origem.TimeStamp;
        }
    }
}
