/*
 * Byte-backed: NotActivated is zero and Activated is one.
 */
namespace Evsano.API.Enums
{
    public enum DeviceUserStatus : byte
    {
        NotActivated = 0,
        Activated = 1,
    }
}
