/*
 * Holds an offline survey's summary totals and dates, plus per-user, per-day and per-hour averages
 * that callers set. Only CompletionRate is computed, and it uses Completed and
 * SurveySessionsCount.
 */
using System;

namespace Evsano.Data.Analyze
{
    public class OfflineSummaryInfo
    {
        public int TotalSample { get; set; }
        public int Objective { get; set; }
        public int TotalCompleted { get; set; }
        public int SurveySessionsCount { get; set; }
        public int Completed { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public int ReceivedCases { get; set; }
        public int AvgCompletionTime { get; set; }
        public int NumberOfCasesOnDevice { get; set; }
        public int NumberOfNotDispatchedAppointments { get; set; }
        public int UserCount { get; set; }

        /// <summary>
        /// Completion Rate (%)
        /// </summary>
        public float? CompletionRate
        {
            // ComputePercentage returns null when SurveySessionsCount is 0 or negative. Otherwise
            // 30 completed out of 120 sessions gives 25. TotalCompleted does not take part in this
            // rate.
            get { return DisplayComputationUtilities.ComputePercentage(Completed, SurveySessionsCount); }
        }

        /// <summary>
        /// Average Completed per user
        /// </summary>
        public int AvgCompletedPerUser { get; set; }

        /// <summary>
        /// Average Completed per day
        /// </summary>
        public int AvgCompletedPerDay { get; set; }

        /// <summary>
        /// Average completed per hour
        /// </summary>
        public int AvgCompletedPerHour { get; set; }
    }
}
