/*
 * Formats the time between two optional timestamps as hours:minutes:seconds without wrapping hours
 * at 24, for example 26h 5m 3s becomes "26:05:03", and gives "00:00:00" when either value is
 * missing.
 */
using CommandCenter.API;
using System;

namespace CommandCenter.WebAPI
{
    public static class DiagnosticsHelper
    {
        public static string GetDurations(DateTime? start, DateTime? end)
        {
            var duration = "00:00:00";
            if (start.HasValue && end.HasValue)
            {
                var diff = end.Value - start.Value;
                duration = string.Format("{0:D2}:{1:D2}:{2:D2}",
                    (int)Math.Floor(diff.TotalHours), diff.Minutes, diff.Seconds);
            }
            return duration;
        }
    }
}
