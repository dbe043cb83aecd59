/*
 * Holds one user's offline case counts and optional averages, and formats the average completion
 * time in seconds as a clock string.
 */
using System;

namespace Evsano.Data.Analyze
{
    public class OfflineUserTrackingDetail
    {
        public int UserId { get; set; }
        public string UserName { get; set; }
        public int ReceivedCases { get; set; }
        public int Appointments { get; set; }
        public int Completed { get; set; }
        public int ToDo { get; set; }
        public int? AvgCompletionTime { get; set; }
        public int? AvgCompletedPerDay { get; set; }
        public int? AvgCompletedPerHour { get; set; }
        public string AvgCompletionTimeFormatted
        {
            get
            {
                if (AvgCompletionTime.HasValue)
                {
                    DateTime time;
                    // new DateTime() is midnight of 1 January year 1, so adding 3725 seconds
                    // formats as "01:02:05". Whole days are not shown, and a negative value makes
                    // AddSeconds throw.
                    time = new DateTime();
                    time = time.AddSeconds(AvgCompletionTime.Value);
                    return time.ToString("HH:mm:ss");
                }
                return string.Empty;
            }
        }
    }
}
