/*
 * Models an item held at a Position in a block; BlockId is nullable.
 */
namespace Evsano.API.Entities
{
    public interface IBlockItem : IEntity, ISortableEntity
    {
        int? BlockId { get; set; }
        int Position { get; set; }
        IBlock Block { get; set; }
    }
}
