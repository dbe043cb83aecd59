/*
 * Requires an auditable type to expose a read-only string RecordId.
 */
namespace Evsano.API.Interfaces
{
    public interface IAuditable
    {
        string RecordId { get; }
    }
}
