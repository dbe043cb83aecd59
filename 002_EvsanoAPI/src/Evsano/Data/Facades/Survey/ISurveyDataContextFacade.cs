namespace Evsano.Data.Facades.Survey
{
    /// <summary>
    /// Holds the survey that later data calls work against; it must be set first.
    /// </summary>
    public interface ISurveyDataContextFacade
    {
        /// <summary>
        /// Current survey
        /// </summary>
        int SurveyId { get; set; }
    }
}
