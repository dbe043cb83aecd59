/*
 * Byte-backed results: Confirmed is 0 and Failed is 2; no member takes 1.
 */
namespace Evsano.API.Enums
{
    public enum DeviceConfirmationCode : byte
    {
        Confirmed = 0,
        Failed = 2
    }
}
