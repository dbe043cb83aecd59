/*
 * Default quota states in a byte, with Open 0 and HalfOpen 1 as in QuotaStatus.
 */
namespace Evsano.API.Enums
{
    public enum QuotaDefaultStatus : byte
    {
        Open = 0,
        HalfOpen = 1
    }
}
