/*
 * Declares an empty class with no properties or methods to use.
 */
namespace DataTransfer.DTO
{
    public class OperacaoAgricolaDTO
    {
    }
}
