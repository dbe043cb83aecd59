namespace Torrira.SurveySimulator.Exceptions
{
    /// <summary>
    /// Thrown where a live interview would redirect the respondent away from the survey: the
    /// simulator ends that respondent's run.
    /// </summary>
    public class ServerRedirectOccuredException : SimulationException
    {
    }
}
