/*
 * Schedule kinds numbered 0 to 7, with NotScheduled at 0 as the default.
 */
namespace Evsano.API.Enums
{
    public enum ScheduleType
    {
        NotScheduled = 0,
        Scheduled = 1,
        ExecuteNow = 2,
        OneTimeOnly = 3,
        Application = 4,
        Permanent = 5,
        Recurring = 6,
        pased = 7,
    }
}
