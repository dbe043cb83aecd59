using System;
using System.Collections.Generic;

namespace Torrira.Telephony.Dashboard.Core.Interfaces.Caching
{
    /// <summary>
    /// Caches events according to their origin, type and command id
    /// </summary>
    public interface IEventsCache : ICache<EventData>
    {
        /// <summary>
        /// Return events that have arrived since the specified dateTime
        /// </summary>
        /// <param name="lastUpdate"></param>
        /// <returns></returns>
        IEnumerable<EventData> GetUpdated(DateTime lastUpdate);
    }
}
