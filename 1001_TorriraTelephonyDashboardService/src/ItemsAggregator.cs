/*
 * Turns every cached event into a client item through the injected mapper and drops events the
 * mapper maps to null.
 */
using Torrira.Telephony.Dashboard.Core;
using Torrira.Telephony.Dashboard.Core.Interfaces;
using Torrira.Telephony.Dashboard.Core.Interfaces.Caching;
using Torrira.Telephony.Dashboard.Core.Model.ClientModel;

namespace Torrira.Telephony.Dashboard.Services
{
    public class ItemsAggregator : IItemsAggregator
    {
        private readonly IEventsCache eventsCache;

        private readonly IMapper<EventData, Item> eventDataMapper;

        public ItemsAggregator(
            IEventsCache eventsCache,
            IMapper<EventData, Item> eventDataMapper)
        {
            this.eventsCache = eventsCache;
            this.eventDataMapper = eventDataMapper;
        }

        /// <summary>
        /// The query is deferred, so nothing is read from the cache or mapped until the result is
        /// enumerated. Each enumeration reads the cache and maps again, so two iterations may see
        /// different cache contents.
        /// </summary>
        public IEnumerable<Item> GetAll()
        {
            var items = this.eventsCache.GetAll()
                .Select(e => this.eventDataMapper.Map(e))
                .Where(item => item != null);

            return items;
        }
    }
}
