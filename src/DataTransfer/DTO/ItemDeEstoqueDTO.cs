/*
 * Holds only IdUnidade, an int that is 0 until it is set.
 */
namespace DataTransfer.DTO
{
    public class ItemDeEstoqueDTO
    {
        public int IdUnidade { get; set; }
    }
}
