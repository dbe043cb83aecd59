/*
 * Service states numbered 0 to 4, where Online is 0, the default.
 */
namespace Evsano.API.Enums
{
    public enum ServiceStatus
    {
        Online = 0,
        Offline = 1,
        Manually_Killed = 2,
        OK = 3,
        Running = 4,
    }
}
