/*
 * Run state of a project or module; values start at 1, so default 0 names nothing.
 */
namespace Torrira.Telephony.Dashboard.Core.Enums
{
    public enum ProjectState
    {
        Stopped = 0x1,
        Paused = 0x2,
        Active = 0x3
    }
}
