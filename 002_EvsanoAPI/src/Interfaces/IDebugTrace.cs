namespace Evsano.API.Interfaces
{
    /// <summary>
    /// One trace of the survey logic (see GenericTrace): its text for the trace output.
    /// </summary>
    public interface IDebugTrace
    {
        string GetOutput();
    }
}
