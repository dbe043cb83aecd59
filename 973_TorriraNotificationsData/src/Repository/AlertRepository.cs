/*
 * Reads event recipients and records subscriber alerts through Entity Framework, opening a new
 * context from the stored connection string on each call. GetSubscribers resolves an event to its
 * client and event type, then selects that client's active subscribers whose event-type setting
 * has ReceiveAlert set. Distribute adds one alert row per given subscriber id for an event and
 * writes them all in a single SaveChanges call.
 */
namespace Torrira.Notifications.Data.Repository
{
    using System.Collections.Generic;
    using System;
    using Torrira.Notifications.Core.Interfaces.Repositories;
    using System.Linq;
    using Entities;
    using Core.DTO;
    using Core.Enum;
    public class AlertRepository : IAlertRepository
    {
        private string connectionString;

        private NotificationsContext GetContext()
        {
            return new NotificationsContext(connectionString);
        }

        public AlertRepository(string connectionString)
        {
            this.connectionString = connectionString;
        }


        /// <summary>
        /// The active subscribers of the event's client who chose to receive its event type by alert.
        /// An unknown event has none.
        /// </summary>
        public IEnumerable<SubscriberDTO> GetSubscribers(int eventId)
        {
            NotificationsContext context = GetContext();

            // Only ClientId and EventTypeId are projected, so the event row itself is not loaded;
            // an unknown id yields null.
            var recevent = context.Events.Where(e => e.Id == eventId).Select(e => new { e.ClientId, e.EventTypeId }).FirstOrDefault();
            if (recevent == null)
            {
                return new List<SubscriberDTO>();
            }

            // Status is mapped as an int column, so the enum is compared by its int value.
            int activeStatus = (int)SubscriberStatus.Active;
            return context.SubscriberEventTypes
                .Where(s => s.EventTypeId == recevent.EventTypeId && s.ReceiveAlert && s.Subscriber.ClientId == recevent.ClientId && s.Subscriber.Status == activeStatus)
                .Select(s => new SubscriberDTO
                {
                    Id = s.Subscriber.Id,
                    Key = s.Subscriber.ExternalId,
                    Email = s.Subscriber.Email,
                    Language = s.Subscriber.Lang,
                    ClientName = s.Subscriber.Client.Name,
                    IsActive = true
                })
                .ToList();
        }

        public void Distribute(IEnumerable<int> subscriberIds, int eventId)
        {
            NotificationsContext context = GetContext();

            // Duplicate ids add duplicate alert rows, and an empty sequence leaves nothing to
            // write.
            foreach (int id in subscriberIds)
            {
                SubscriberAlert subscriberAlert = new SubscriberAlert
                {
                    EventId = eventId,
                    SubscriberId = id,
                    CreationDate = DateTime.UtcNow
                };

                context.SubscriberAlerts.Add(subscriberAlert);
            }

            context.SaveChanges();
        }
    }
}
