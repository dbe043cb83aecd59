namespace ASP
{
    /// <summary>
    /// The application class the compiled pages name (their ApplicationInstance); Global.asax in the
    /// web root inherits the same Torrira.Agent.Global.
    /// </summary>
    public class global_asax : Torrira.Agent.Global
    {
    }
}
