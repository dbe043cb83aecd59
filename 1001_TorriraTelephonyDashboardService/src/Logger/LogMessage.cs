/*
 * Pairs a log message's text with a timestamp.
 */
using System;

namespace Torrira.Telephony.Dashboard.Services.Logger
{
    public struct LogMessage
    {
        public DateTimeOffset Timestamp { get; set; }
        public string Message { get; set; }
    }
}
