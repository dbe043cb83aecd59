/*
 * Merges elements from one or several source events into a destination event and returns it.
 */
using System.Collections.Generic;

namespace Torrira.Telephony.Dashboard.Core.Interfaces
{
    public interface IElementsAggregator
    {
        EventData Combine(EventData destination, EventData source);

        EventData Combine(EventData destination, IEnumerable<EventData> sources);
    }
}
