/*
 * Models skip logic that belongs to a single choice, reached back through Choice.
 */
namespace Evsano.API.Entities
{
    public interface IChoiceSkipLogic : ISkipLogic, IEntity
    {
        IChoice Choice { get; set; }
    }
}
