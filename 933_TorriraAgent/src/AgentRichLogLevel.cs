namespace Torrira.Agent
{
    /// <summary>
    /// Level of a message the console's client script sends to the server log (CloseSentinel).
    /// </summary>
    public enum AgentRichLogLevel
    {
        Error = 1,
        Warning = 2,
        Information = 3,
        Debug = 4,
        Trace = 5
    }
}
