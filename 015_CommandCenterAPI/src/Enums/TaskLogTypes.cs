/*
 * Task log view: Active entries are zero, History is one.
 */
namespace CommandCenter.API.Enums
{
    public enum TaskLogTypes
    {
        Active = 0,
        History = 1
    }
}
