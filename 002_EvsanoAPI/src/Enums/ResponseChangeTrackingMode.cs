/*
 * Tracking levels in a byte; NoTracking at 0 is the value of an unset field.
 */
namespace Evsano.API.Enums
{
    public enum ResponseChangeTrackingMode : byte
    {
        NoTracking = 0,
        TrackAll = 1,
        TrackVariables = 2
    }
}
