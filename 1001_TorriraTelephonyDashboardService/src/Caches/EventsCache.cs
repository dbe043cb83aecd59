/*
 * Merges incoming Pronto events into one shared concurrent bag and keeps related events in step.
 * Add finds the cached event with the same server, type and id, or stores the incoming one if
 * there is none. It then combines that event through the aggregator with the events it depends on,
 * found from element values: a Module points to a Number-source event, a Line to a Module and an
 * Agent, and an Agent to a Module. Events that depend on the changed one are then restamped and
 * combined with it, so GetUpdated pollers pick them up.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Torrira.Telephony.Dashboard.Core;
using Torrira.Telephony.Dashboard.Core.Enums;
using Torrira.Telephony.Dashboard.Core.Interfaces;
using Torrira.Telephony.Dashboard.Core.Interfaces.Caching;

namespace Torrira.Telephony.Dashboard.Services.Caches
{
    /// <summary>
    /// The events cache
    /// </summary>
    public class EventsCache : IEventsCache
    {
        private readonly IElementsAggregator aggregator;
        private readonly IEventDataHelper helper;
        /// <summary>
        /// Events are only ever added, never removed, and every lookup below is a linear scan of
        /// the bag.
        /// </summary>
        private ConcurrentBag<EventData> prontoEvents;

        /// <inheritdoc/>
        public EventsCache(IElementsAggregator aggregator, IEventDataHelper helper)
        {
            this.aggregator = aggregator;
            this.helper = helper;
            prontoEvents = new ConcurrentBag<EventData>();
        }

        /// <inheritdoc/>
        public IEnumerable<EventData> GetAll()
        {
            // Returns the bag itself rather than a copy; enumerating a ConcurrentBag walks a
            // snapshot taken when enumeration starts.
            return prontoEvents;
        }

        /// <inheritdoc/>
        public IEnumerable<EventData> GetUpdated(DateTime lastUpdate)
        {
            // The comparison is >=, so events stamped exactly at lastUpdate are returned again on
            // the next poll. Events of type Unknown are never returned.
            return prontoEvents.Where(e => e.Type != EventType.Unknown && e.Updated >= lastUpdate);
        }

        /// <inheritdoc/>
        public void Add(EventData eventData)
        {

            // Dependencies are resolved from the incoming event's elements before that event is
            // stored.
            var dependencies = GetDependencies(eventData);
            var cachedEvent = GetEventData(eventData.ProntoServerId, eventData.Type, eventData.Id);
            if (cachedEvent == null)
            {
                // A first-seen event is stored as received, so the cached and incoming objects are
                // the same instance.
                prontoEvents.Add(eventData);
                cachedEvent = eventData;
            }
            cachedEvent = aggregator.Combine(cachedEvent, dependencies.Append(eventData));

            // Do not update again on this method,
            // Updating here will cause issue to dependent objects
            // due to changed event time.
            cachedEvent.Updated = eventData.Updated;

            // Runs after the timestamp is set, so dependents are combined with the fully merged
            // event.
            UpdateDependentEvents(cachedEvent);
        }

        private EventData GetEventData(int serverNumber, EventType eventType, int eventId)
        {
            // Returns null when nothing matches; the null filtering in GetDependencies and
            // GetDependents relies on this.
            return prontoEvents.FirstOrDefault(e => e.ProntoServerId == serverNumber && e.Type == eventType && e.Id == eventId);
        }

        private void UpdateDependentEvents(EventData eventData)
        {
            var dependents = GetDependents(eventData);
            foreach (var dependent in dependents)
            {
                // Restamping with the current UTC time makes the dependent qualify for the next
                // GetUpdated poll even though it received no data of its own; the Combine return
                // value is not used.
                dependent.Updated = DateTime.UtcNow;
                aggregator.Combine(dependent, eventData);
            }
        }

        private IEnumerable<EventData> GetDependencies(EventData eventData)
        {
            // Number events and all other types have no dependencies.
            var dependencies = eventData.Type switch
            {
                EventType.Module => GetProjectDependencies(eventData),
                EventType.Line => GetLineDependencies(eventData),
                EventType.Agent => GetAgentDependencies(eventData),
                _ => Enumerable.Empty<EventData>()
            };
            // Drops lookups that found nothing. ToArray runs the lazy iterators now, before Add
            // inserts the new event into the bag.
            return dependencies.Where(e => e != null).ToArray();
        }

        private IEnumerable<EventData> GetProjectDependencies(EventData cachedEvent)
        {
            // This matches any number-server event with this id, regardless of server or
            // type.
            int numberServerId = helper.GetElementValue<int>(cachedEvent, "MODULE.CASEPROVIDERID");
            // Only a positive id triggers a lookup; zero or negative values add no dependency.
            if (numberServerId > 0)
            {
                yield return prontoEvents
                    .FirstOrDefault(x => x.Source == EventSource.Number && x.Id == numberServerId);
            }
        }

        private IEnumerable<EventData> GetLineDependencies(EventData cachedEvent)
        {
            int projectID = helper.GetElementValue<int>(cachedEvent, "LINE.PROJECTID");
            if (projectID > 0)
            {
                // A Line's dependencies are searched only on the Line's own server, unlike the
                // Module lookup above.
                yield return GetEventData(cachedEvent.ProntoServerId, EventType.Module, projectID);
            }
            int agentID = helper.GetElementValue<int>(cachedEvent, "LINE.AGENTNO");
            if (agentID > 0)
            {
                yield return GetEventData(cachedEvent.ProntoServerId, EventType.Agent, agentID);
            }
        }

        private IEnumerable<EventData> GetAgentDependencies(EventData cachedEvent)
        {
            int projectID = helper.GetElementValue<int>(cachedEvent, "AGENT.PROJECTID");
            if (projectID > 0)
            {
                yield return GetEventData(cachedEvent.ProntoServerId, EventType.Module, projectID);
            }
        }

        private IEnumerable<EventData> GetDependents(EventData eventData)
        {
            var dependents = Enumerable.Empty<EventData>();
            // Only Module and Number changes propagate. An Agent change does not restamp Lines
            // that name it in LINE.AGENTNO, even though Lines depend on Agents.
            switch (eventData.Type)
            {
                case EventType.Module:
                    dependents = GetProjectDependents(eventData);
                    break;
                case EventType.Number:
                    dependents = GetNumberDependents(eventData);
                    break;
                default:
                    break;
            }
            return dependents.Where(e => e != null).ToArray();
        }

        private IEnumerable<EventData> GetEventsDataByElement(string key, object value)
        {
            // Matches by element value across every event in the bag, with no server or type
            // filter. It compares the stored string to the id's string form, ignoring case.
            // Example: a Module with Id 42 matches any event whose LINE.PROJECTID element is "42".
            return prontoEvents
                .Where(x => x.Elements.ContainsKey(key) && x.Elements[key].Equals(Convert.ToString(value), StringComparison.CurrentCultureIgnoreCase));
        }

        private IEnumerable<EventData> GetProjectDependents(EventData eventData)
        {
            // Concatenates the Lines and Agents that reference this Module id. An event holding
            // both keys with this value is returned twice.
            return
                    new[] {
                        GetEventsDataByElement("LINE.PROJECTID", eventData.Id),
                        GetEventsDataByElement("AGENT.PROJECTID", eventData.Id)
                    }
                    .SelectMany(x => x);
        }

        private IEnumerable<EventData> GetNumberDependents(EventData eventData)
        {
            return GetEventsDataByElement("MODULE.CASEPROVIDERID", eventData.Id);
        }
    }
}
