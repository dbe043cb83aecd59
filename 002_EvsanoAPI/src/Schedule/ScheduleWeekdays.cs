namespace Evsano.API.Schedule
{
    /// <summary>
    /// The days of ScheduleDefinition.Weekdays, a bit mask with Sunday as bit 0 (2 to the power of DayOfWeek), as
    /// ScheduleDefinition and the portal's schedule editor read it (written from the portal's schedule summary, which
    /// builds the mask from them).
    /// </summary>
    [System.Flags]
    public enum ScheduleWeekdays
    {
        Sunday = 1,
        Monday = 2,
        Tuesday = 4,
        Wednesday = 8,
        Thursday = 16,
        Friday = 32,
        Saturday = 64,
    }
}
