/*
 * Declares a memberless class; its instances hold no data of their own.
 */
namespace DataTransfer.DTO
{
    public class CategoriaDeFinanciamentoDTO
    {
    }
}
