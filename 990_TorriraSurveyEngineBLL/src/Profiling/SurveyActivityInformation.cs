using System;


namespace Torrira.SurveyEngine.BLL.Profiling
{
    /// <summary>
    /// Provide general activity information about a survey.
    /// </summary>
    public class SurveyActivityInformation
    {
        /// <summary>
        /// Gets the last time an active engine made a connection to the router server.
        /// </summary>
        public DateTime LastRespondentConnection { get; internal set; }
        /// <summary>
        /// Gets the number of active engine connected to the project the last time it connected.
        /// </summary>
        public int LastActiveConnectionCount { get; internal set; }
    }
}
