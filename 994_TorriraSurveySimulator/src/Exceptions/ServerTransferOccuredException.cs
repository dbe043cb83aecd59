namespace Torrira.SurveySimulator.Exceptions
{
    /// <summary>
    /// Thrown where a live interview would transfer the request or exit the survey: the simulator
    /// ends that respondent's run.
    /// </summary>
    public class ServerTransferOccuredException : SimulationException
    {
    }
}
