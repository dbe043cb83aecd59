/*
 * One log entry describing a single web API request, queued through the ILoggerQueueItem contract.
 * Execute writes its fields as one debug line, and JSON serialization includes every public member
 * except user, context, session id, message and exception. Anonymize blanks the client IP before
 * the entry is kept.
 */
using Newtonsoft.Json;
using System;
using Torrira.Common.Logging;

namespace Torrira.Diagnostic
{
    [JsonObject(MemberSerialization.OptOut)]
    public class RequestLoggerQueueItem: ILoggerQueueItem
    {
        [JsonIgnore]
        public int UserId { get; set; }
        [JsonIgnore]
        public string Context { get; set; }
        [JsonIgnore]
        public string SessionId { get; set; }
        public string ClientIP { get; set; }
        public string Browser { get; set; }
        public string Method { get; set; }
        public string Url { get; set; }
        public DateTime StartDate { get; set; }

        private DateTime? endDate;

        public DateTime? EndDate
        {
            get { return endDate; }
            set
            {
                // Only the setter locks on the item; Duration reads the field without the lock.
                lock (this)
                {
                    endDate = value;
                }
                
            }
        }
        /// <summary>
        /// Gives milliseconds from StartDate to EndDate, and 0 while EndDate is unset. For example,
        /// a start of 10:00:00.000 and an end of 10:00:01.250 give 1250.
        /// </summary>
        public double Duration
        {
            get
            {
                if (endDate.HasValue)
                {
                    return endDate.Value.Subtract(StartDate).TotalMilliseconds;
                }
                return 0;
            }
        }

        [JsonIgnore]
        public string Message
        {
            // Always empty and excluded from JSON, because Execute builds its own message.
            get { return string.Empty; }
        }

        [JsonIgnore]
        public Exception Exception
        {
            get { return null; }
        }

        public void Execute()
        {
            // The server name comes from the current machine at the time of logging, not from the
            // request.
            VxLogger.Instance.LogDebug(string.Format("WebApi Request - Server: {0}, Context: {1}, User: {2}, SessionId: {3}, ClientIP: {4}, Browser: {5}, Url: {6} {7}, StartDate: {8}, EndDate: {9}, Duration: {10}",
                            Environment.MachineName, this.Context, this.UserId, this.SessionId, this.ClientIP, this.Browser, this.Method, this.Url, this.StartDate, this.EndDate, this.Duration));
        }

        public void Anonymize()
        {
            // Only the client IP is cleared; the user id, session id and URL stay as they are.
            this.ClientIP = string.Empty;
        }
    }
}
