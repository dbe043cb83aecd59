/*
 * Models a question kept in a library and scoped by ContextId.
 */
namespace Evsano.API.Entities
{
    public interface ILibraryQuestion : IQuestion
    {
        int ContextId { get; set; }
    }
}
