/*
 * Models skip logic used as display logic for a single choice, reached back through Choice.
 */
namespace Evsano.API.Entities
{
    public interface IChoiceDisplayLogic : ISkipLogic, IEntity
    {
        IChoice Choice { get; set; }
    }
}
