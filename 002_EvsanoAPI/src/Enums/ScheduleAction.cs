/*
 * Scheduled actions are Open (1) and Close (2), and 0 names none.
 */
namespace Evsano.API.Enums
{
    public enum ScheduleAction
    {
        Open = 1,
        Close = 2
    }
}
