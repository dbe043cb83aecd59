/*
 * Models a library theme scoped by ContextId, with a UseS2 flag.
 */
namespace Evsano.API.Entities
{
    public interface ILibraryTheme : ITheme
    {
        int ContextId { get; set; }
        bool UseS2 { get; set; }
    }
}
