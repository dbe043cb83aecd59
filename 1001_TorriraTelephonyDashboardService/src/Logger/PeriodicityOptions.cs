namespace Torrira.Telephony.Dashboard.Services.Logger
{
    /// <summary>
    /// Level of periodicity for log files.
    /// </summary>
    public enum PeriodicityOptions
    {
        /// <summary>
        /// Daily is 0, the value an unset field holds, so a missing or unrecognised periodicity in
        /// LogConfig ends up as Daily.
        /// </summary>
        Daily = 0,
        Hourly = 1,
        Minutely = 2,
        Monthly = 3,
    }
}
