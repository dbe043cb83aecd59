/*
 * Holds CATI module settings. It adds a call delay and monitoring goals to the idle timeout and
 * connection limit it inherits from ModuleSettingsDTO.
 */
namespace Evsano.API.Projects.DTO
{
    public class CATISettingsDTO : ModuleSettingsDTO
    {
        public long CallDelay { get; set; }
        public MonitoringGoalsDTO MonitoringGoals { get; set; }
    }

    /// <summary>
    /// Holds the monitoring targets, with the CompletedToDate and CompletedToday counts stored
    /// beside them as plain values.
    /// </summary>
    public class MonitoringGoalsDTO
    {
        public int InterviewsToMonitor { get; set; }
        public MonitoringType MonitoringType { get; set; }
        public int QuestionsToCompleteInterview { get; set; }
        public int MinSessionDuration { get; set; }
        public int MaxInterviewsPerDay { get; set; }
        public string[] QuestionsThatCount { get; set; }
        public int CompletedToDate { get; set; }
        public int CompletedToday { get; set; }
    }
}
