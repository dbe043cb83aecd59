/*
 * Task states in a byte, numbered 0 to 18 without gaps. NotScheduled at 0 is what a task holds
 * when no status has been assigned.
 */
namespace Evsano.API.Enums
{
    public enum TaskStatus : byte
    {
        NotScheduled = 0,
        Pending = 1,
        Running = 2,
        Stopped = 3,
        Completed = 4,
        Failed = 5,
        PendingTest = 6,
        Created = 7,
        Draft = 8,
        InProgress = 9,
        Init = 10,
        New = 11,
        Queued = 12,
        Scheduled = 13,
        Sending = 14,
        StandBy = 15,
        Suspended = 16,
        Unknown = 17,
        Deleted = 18,
    }
}
