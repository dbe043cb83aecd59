/*
 * Drives EventBrokerService with in-memory repositories to check three cases: a known event type
 * is stored and its subscribers are alerted, an unknown type is refused, and a throttled event
 * goes nowhere. EventStore records created events and answers the type-existence and throttle
 * questions. AlertStore returns two fixed subscribers and records each distribution by event id.
 */
using System.Collections.Generic;
using System.Linq;
using Evsano.API.Exceptions;
using Torrira.Notifications.Core.DTO;
using Torrira.Notifications.Core.Interfaces;
using Torrira.Notifications.Core.Interfaces.Repositories;
using Torrira.Notifications.Services;
using Xunit;

namespace Evsano.Tests
{
    public class NotificationsTests
    {
        private class EventStore : IEventBrokerRepository
        {
            public readonly List<EventDTO> Events = new List<EventDTO>();
            public bool Throttle;

            /// <summary>
            /// Only the type name SurveyCompleted exists and the group is ignored, so any other
            /// name serves as the unknown type.
            /// </summary>
            public bool DoesEventTypeExist(string typeName, string groupName) => typeName == "SurveyCompleted";
            public int GetEventTypeId(string typeName, string groupName) => 5;
            /// <summary>
            /// Returns the new count as the event id, so the first stored event gets id 1, the key
            /// the alert assertion reads.
            /// </summary>
            public int CreateEvent(EventDTO dto, int typeId) { Events.Add(dto); return Events.Count; }
            public IEnumerable<AlertDTO> GetEventTypes() => new AlertDTO[0];
            public bool MustThrottleNewEvent(int typeId, string key) => Throttle;
        }

        private class AlertStore : IAlertRepository
        {
            public readonly Dictionary<int, int[]> Distributed = new Dictionary<int, int[]>();

            public IEnumerable<SubscriberDTO> GetSubscribers(int eventId) =>
                new[] { new SubscriberDTO { Id = 3 }, new SubscriberDTO { Id = 8 } };

            public void Distribute(IEnumerable<int> subscriberIds, int eventId) => Distributed[eventId] = subscriberIds.ToArray();
        }

        [Fact]
        public void EventIsStoredAndAlertedToItsSubscribers()
        {
            var events = new EventStore();
            var alerts = new AlertStore();
            var broker = new EventBrokerService(events, new AlertService(alerts));

            broker.CreateNotification(new EventDTO("Acme", "Survey 12", "Survey", "SurveyCompleted", "12"));

            Assert.Single(events.Events);
            // Subscribers 3 and 8 from AlertStore were distributed under event id 1, the id
            // CreateEvent returned for the first event.
            Assert.Equal(new[] { 3, 8 }, alerts.Distributed[1]);
        }

        [Fact]
        public void UnknownEventTypeIsRefused()
        {
            var events = new EventStore();
            var broker = new EventBrokerService(events, new AlertService(new AlertStore()));

            Assert.Throws<ItemNotFoundException>(() => broker.CreateNotification(new EventDTO("Acme", "", "Survey", "NoSuchType", "1")));
            // The refusal comes before any event is created.
            Assert.Empty(events.Events);
        }

        [Fact]
        public void ThrottledEventIsNeitherStoredNorPublished()
        {
            var events = new EventStore { Throttle = true };
            var alerts = new AlertStore();
            new EventBrokerService(events, new AlertService(alerts)).CreateNotification(new EventDTO("Acme", "", "Survey", "SurveyCompleted", "1"));

            // With throttling on, neither the event store nor the alert store is touched.
            Assert.Empty(events.Events);
            Assert.Empty(alerts.Distributed);
        }
    }
}
