/*
 * Carries one company row; Copia assigns all five properties from origem to destino, and both
 * objects then share the same TimeStamp array.
 */
namespace DataTransfer.DTO
{
    public class EmpresaDTO
    {
        public int Id { get; set; }
        public bool Ativa { get; set; }
        public string RazaoSocial { get; set; }
        public string CnpjCpf { get; set; }
        public byte[] TimeStamp { get; set; }

        public static void Copia(EmpresaDTO origem, EmpresaDTO destino)
        {
            destino.Id = origem.Id;
            destino.Ativa = origem.Ativa;
            destino.RazaoSocial = origem.RazaoSocial;
            destino.CnpjCpf = origem.CnpjCpf;
            destino.TimeStamp = origem.TimeStamp;
        }
    }
}
