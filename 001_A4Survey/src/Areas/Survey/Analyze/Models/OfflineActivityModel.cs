/*
 * Holds the data for an offline activity view of one survey: its id, a nested summary of counts,
 * dates and averages, a FilterDTO, and flags for activation and for whether status may be
 * modified. Summary and Filter are class references and stay null unless assigned.
 */
using Evsano.API.Analyze.DTO;
using System;

namespace A4Survey.Areas.Survey.Analyze.Models
{
    public class OfflineActivityModel
    {
        public int SurveyId { get; set; }
        public OfflineActivitySummaryModel Summary { get; set; }
        public FilterDTO Filter { get; set; }
        public bool SurveyIsActivated { get; set; }
        public bool CanModifyStatus { get; set; }
    }

    public class OfflineActivitySummaryModel
    {
        public int TotalSample { get; set; }
        public int SurveyObjective { get; set; }
        public int RemainingOjective { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public int TotalDays { get; set; }
        public int ReceivedCases { get; set; }
        public int CompletedCases { get; set; }
        /// <summary>
        /// Only CompletionRate is nullable, so it can be left empty, while the int counters default
        /// to zero.
        /// </summary>
        public float? CompletionRate { get; set; }
        public int NumberOfCasesOnDevice { get; set; }
        public int AvgCompletedPerUser { get; set; }
        public int AvgCompletedPerDay { get; set; }
        public int AvgCompletedPerHour { get; set; }
        public int NumberOfCasesOnServer { get; set; }
        /// <summary>
        /// Average completion time is held as a DateTime value.
        /// </summary>
        public DateTime AvgCompletionTime { get; set; }
        public int NumberOfUsers { get; set; }
    }
}
