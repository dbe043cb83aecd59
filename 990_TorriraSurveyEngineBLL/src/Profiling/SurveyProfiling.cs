using System;

namespace Torrira.SurveyEngine.BLL.Profiling
{
    /// <summary>
    /// Represent a profiling tool for the current project.
    /// </summary>
    public class SurveyProfiling
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SurveyProfiling"/> class.
        /// </summary>
        public SurveyProfiling()
        {
            this.ActivityInformation = new SurveyActivityInformation();
        }

        /// <summary>
        /// Gets information about the survey activity.
        /// </summary>
        public SurveyActivityInformation ActivityInformation { get; private set; }


        /// <summary>
        /// Updates the <see cref="SurveyActivityInformation"/> object with new information
        /// </summary>
        /// <param name="activeSessionCount">The count returned by Router.Server</param>
        public void UpdateActivityInformation(int activeSessionCount)
        {
            this.ActivityInformation.LastActiveConnectionCount = activeSessionCount;
            // DateTime.Now records server local time, not UTC.
            this.ActivityInformation.LastRespondentConnection = DateTime.Now;
        }
    }
}
