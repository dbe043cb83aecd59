/*
 * Models a named category tied to a context through ContextId.
 */
namespace Evsano.API.Entities
{
    public interface ICategory : IEntity
    {
        string Name { get; set; }
        int ContextId { get; set; }
    }
}
