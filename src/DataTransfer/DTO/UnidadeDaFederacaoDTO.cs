/*
 * Declares a class with no members, so instances carry no data.
 */
namespace DataTransfer.DTO
{
    public class UnidadeDaFederacaoDTO
    {
    }
}
