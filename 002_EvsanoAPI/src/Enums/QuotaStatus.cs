/*
 * Quota states in a byte: Open 0, HalfOpen 1 and Closed 2.
 */
namespace Evsano.API.Enums
{
    public enum QuotaStatus : byte
    {
        Open = 0,
        HalfOpen = 1,
        Closed = 2
    }
}
