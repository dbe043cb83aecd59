/*
 * Byte-backed interview outcomes from 0 to 10; Empty is zero, so a default value reads as Empty.
 */
namespace Evsano.API.Enums
{
    public enum DispositionCode : byte
    {
        Empty        = 0,
        Completed    = 1,
        Dropped      = 2,
        ScreenedOut  = 3,
        Interrupted  = 4,
        OutOfQuota   = 5,
        Reset        = 6,
        New = 7,
        NoResult = 8,
        DeviceNotSupported = 9,
        Partial = 10
    }
}
