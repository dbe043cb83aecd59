/*
 * Open is one and Close two; zero names no action.
 */
namespace CommandCenter.API.Enums
{
    public enum ScheduleAction
    {
        Open = 1,
        Close = 2
    }
}
