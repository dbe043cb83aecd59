/*
 * Declares skip logic belonging to one variable, reachable back through Variable.
 */
namespace Evsano.API.Entities
{
    public interface IVariableSkipLogic : ISkipLogic, IEntity
    {
        IVariable Variable { get; set; }
    }
}
