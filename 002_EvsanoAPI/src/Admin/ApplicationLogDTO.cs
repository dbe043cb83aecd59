/*
 * Holds one application log row as plain properties for listing and filtering; the level is stored
 * as text in LogLevelValue, and only the LogLevel getter turns it into a LogLevelType, doing so on
 * every read.
 */
using Evsano.API.DTO;
using System;

namespace Evsano.API.Admin
{
    public class ApplicationLogDTO
    {
        public int Id { get; set; }

        [DataTableSearchable]
        public string Application { get; set; }

        [DataTableSearchable]
        public string Server { get; set; }
        public DateTime Date { get; set; }

        [DataTableSearchable]
        public string LogLevelValue { get; set; }

        /// <summary>
        /// Parsed on each read with case-sensitive Enum.TryParse: "Warn" gives Warn, but "warn",
        /// null or empty text fall back to All, and a digit string such as "4" parses by number to
        /// Error.
        /// </summary>
        public LogLevelType LogLevel
        {
            get
            {
                LogLevelType logLevel = LogLevelType.All;
                if (!Enum.TryParse(LogLevelValue, out logLevel))
                {
                    logLevel = LogLevelType.All;
                }
                return logLevel;
            }
        }

        public int UserId { get; set; }

        public int ClientId { get; set; }

        public int SurveyId { get; set; }

        public int PanelId { get; set; }

        public int ItemId { get; set; }

        public string Message { get; set; }

        public string StackTrace { get; set; }

        public string Action { get; set; }
    }

    public enum LogLevelType : byte
    {
        All,
        Info,
        Trace,
        Warn,
        Error,
        Debug
    }
}
