using System;

namespace Evsano.API.Projects.DTO
{
    /// <summary>
    /// Interviewer DTO
    /// </summary>
    public class StatisticsInterviewerDTO
    {
        /// <summary>
        /// Interviewer identifier.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Interviewer name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Earned talk time.
        /// </summary>
        /// <value>The talk time.</value>
        public int TalkTime { get; set; }

        /// <summary>
        /// Formatted talk time value.
        /// </summary>
        /// <value>The talk time formatted.</value>
        public string TalkTimeFormatted => GetFormattedTime(TalkTime);

        /// <summary>
        /// Earned waiting time.
        /// </summary>
        /// <value>The waiting time.</value>
        public int WaitingTime { get; set; }

        /// <summary>
        /// Formatted waiting time value.
        /// </summary>
        /// <value>The waiting time formatted.</value>
        public string WaitingTimeFormatted => GetFormattedTime(WaitingTime);

        /// <summary>
        /// Earned pause time.
        /// </summary>
        /// <value>The pause time.</value>
        public int PauseTime { get; set; }

        /// <summary>
        /// Formatted pause time value.
        /// </summary>
        /// <value>The pause time formatted.</value>
        public string PauseTimeFormatted => GetFormattedTime(PauseTime);

        /// <summary>
        /// Earned review time.
        /// </summary>
        /// <value>The review time.</value>
        public int ReviewTime { get; set; }

        /// <summary>
        /// Formatted review time value.
        /// </summary>
        /// <value>The review time formatted.</value>
        public string ReviewTimeFormatted => GetFormattedTime(ReviewTime);

        /// <summary>
        /// Earned login/logout time.
        /// </summary>
        /// <value>The logging/logout time.</value>
        public int ConnectionTime { get; set; }

        /// <summary>
        /// Formatted login/logout time value.
        /// </summary>
        /// <value>The login/logout time formatted.</value>
        public string ConnectionTimeFormatted => GetFormattedTime(ConnectionTime);

        /// <summary>
        /// Gets or sets the login date time.
        /// </summary>
        /// <value>The login date time.</value>
        public DateTime LoginDateTime { get; set; }

        /// <summary>
        /// Gets or sets the custom1.
        /// </summary>
        /// <value>The custom1.</value>
        public string Custom1 { get; set; }

        /// <summary>
        /// Gets or sets the custom2.
        /// </summary>
        /// <value>The custom2.</value>
        public string Custom2 { get; set; }

        /// <summary>
        /// Gets or sets the custom3.
        /// </summary>
        /// <value>The custom3.</value>
        public string Custom3 { get; set; }


        /// <summary>
        /// Gets or sets the custom4.
        /// </summary>
        /// <value>The custom4.</value>
        public string Custom4 { get; set; }


        /// <summary>
        /// Gets or sets the custom5.
        /// </summary>
        /// <value>The custom5.</value>
        public string Custom5 { get; set; }

        /// <summary>
        /// Gets or sets the custom6.
        /// </summary>
        /// <value>The custom6.</value>
        public string Custom6 { get; set; }

        /// <summary>
        /// Gets or sets the custom7.
        /// </summary>
        /// <value>The custom7.</value>
        public string Custom7 { get; set; }


        /// <summary>
        /// Gets or sets the custom8.
        /// </summary>
        /// <value>The custom8.</value>
        public string Custom8 { get; set; }


        /// <summary>
        /// Gets or sets the custom9.
        /// </summary>
        /// <value>The custom9.</value>
        public string Custom9 { get; set; }

        /// <summary>
        /// Gets or sets the custom10.
        /// </summary>
        /// <value>The custom10.</value>
        public string Custom10 { get; set; }


        /// <summary>
        /// Turns a count of seconds into "hh:mm:ss" for all the formatted time properties. Example:
        /// 3725 seconds gives "01:02:05".
        /// </summary>
        private string GetFormattedTime(int time)
        {
            // The stored times are whole seconds, so no fractional part can appear.
            var timeSpan = TimeSpan.FromSeconds(time);
            // "hh" shows only the hours within a day, and whole days are dropped: 90000 seconds
            // (25 hours) shows as "01:00:00". This custom format also omits the sign, so -61 shows
            // as "00:01:01".
            return timeSpan.ToString(@"hh\:mm\:ss");
        }
    }
}
