namespace Evsano.API.Projects
{
    /// <summary>
    /// Monitoring type
    /// </summary>
    public enum MonitoringType
    {
        /// <summary>
        /// QuestionsThatCount is 0 and MinDuration is 1.
        /// </summary>
        QuestionsThatCount,
        MinDuration
    }
}
