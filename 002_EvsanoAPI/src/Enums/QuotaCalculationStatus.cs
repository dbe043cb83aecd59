/*
 * Quota calculation outcomes, where Success is 0, so an unset value reads as Success.
 */
namespace Evsano.API.Enums
{
    public enum QuotaCalculationStatus
    {
        // Special
        Success = 0,
        Error = 1,
        Running = 2,

        NoStatus = 3
    }
}
