/*
 * Recurrence kinds start at one; zero names no recurrence.
 */
namespace CommandCenter.API.Enums
{
    public enum RecurrenceType
    {
        OneTime = 1,
        RecurByDay = 2,
        RecurByWeek = 3,
        RecurByMonth = 4
    }
}
