namespace Torrira.Notifications.Data.Repository
{
    using System.Collections.Generic;
    using System;
    using Torrira.Notifications.Core.Interfaces.Repositories;
    using Entities;
    /// <summary>
    /// Each call opens its own context from the connection string; nothing is cached between calls.
    /// </summary>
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


        public void Distribute(IEnumerable<int> subscriberIds, int eventId)
        {
            // All alerts from one call are saved together by the single SaveChanges below; an
            // empty id list saves nothing.
            NotificationsContext context = GetContext();

            foreach (int id in subscriberIds)
            {
                // Status and ReadDate are left at their defaults; CreationDate is UTC.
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
