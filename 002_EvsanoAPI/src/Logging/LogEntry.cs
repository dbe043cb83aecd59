using Evsano.API.Enums;

namespace Evsano.API.Logging
{
    /// <summary>
    /// Simple entity representing a log entry having type and message.
    /// </summary>
    public class LogEntry
    {
        /// <summary>
        /// Type and message are fixed at construction. The private setters keep an entry unchanged
        /// afterwards, and the message is not checked for null.
        /// </summary>
        public LogEntry(LogEntryType _type, string _message)
        {
            Type = _type;
            Message = _message;
        }

        /// <summary>
        /// Log entry type.
        /// </summary>
        public LogEntryType Type { get; private set; }

        /// <summary>
        /// Log entry message.
        /// </summary>
        public string Message { get; private set; }
    }
}
