/*
 * One event record with its server numbers, source, type, id, update time and named string values
 * kept in a thread-safe dictionary.
 */
using System;
using System.Collections.Concurrent;
using Torrira.Telephony.Dashboard.Core.Enums;

namespace Torrira.Telephony.Dashboard.Core
{
    public class EventData
    {
        public EventData()
        {
            // A new instance starts with an empty dictionary, so elements can be added at once.
            Elements = new ConcurrentDictionary<string, string>();
        }
        public int ProntoServerId { get; set; }
        public int NumberServerId { get; set; }
        public EventSource Source { get; set; }
        public EventType Type { get; set; }
        public int Id { get; set; }
        public ConcurrentDictionary<string, string> Elements { get; set; }
        public DateTime Updated { get; set; }
    }
}
