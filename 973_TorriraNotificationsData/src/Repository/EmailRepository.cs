/*
 * Reads event recipients and records subscriber emails through Entity Framework, opening a new
 * context from the stored connection string on each call. GetSubscribers finds an event's client
 * and event type, then returns that client's active subscribers whose event-type setting has
 * ReceiveEmail set. Distribute stores the caller's email records, keeping the dates they carry, in
 * a single SaveChanges call.
 */
namespace Torrira.Notifications.Data.Repository
{
    using System.Collections.Generic;

    using Torrira.Notifications.Core.Interfaces.Repositories;
    using System.Linq;
    using Entities;
    using Core.DTO;
    using Core.Enum;
    public class EmailRepository : IEmailRepository
    {
        private string connectionString;

        private NotificationsContext GetContext()
        {
            return new NotificationsContext(connectionString);
        }


        public EmailRepository(string connectionString)
        {
            this.connectionString = connectionString;
        }

        /// <summary>
        /// The active subscribers of the event's client who chose to receive its event type by email.
        /// An unknown event has none.
        /// </summary>
        public IEnumerable<SubscriberDTO> GetSubscribers(int eventId)
        {
            NotificationsContext context = GetContext();

            // Only ClientId and EventTypeId are projected; an unknown id yields null.
            var recevent = context.Events.Where(e => e.Id == eventId).Select(e => new { e.ClientId, e.EventTypeId }).FirstOrDefault();
            if (recevent == null)
            {
                return new List<SubscriberDTO>();
            }

            int activeStatus = (int)SubscriberStatus.Active;
            // A subscriber with a null Email can still be returned here, since the Email column is
            // optional.
            return context.SubscriberEventTypes
                .Where(s => s.EventTypeId == recevent.EventTypeId && s.ReceiveEmail && s.Subscriber.ClientId == recevent.ClientId && s.Subscriber.Status == activeStatus)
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

        /// <summary>
        /// Each DTO becomes one SubscriberEmail row with its CreationDate and SendDate copied as
        /// given, so a null SendDate leaves that column empty.
        /// </summary>
        public void Distribute(IEnumerable<SubscriberEmailDTO> SubscribersEmails)
        {
            NotificationsContext context = GetContext();

            foreach (SubscriberEmailDTO email in SubscribersEmails)
            {
                SubscriberEmail newEmail = new SubscriberEmail
                {
                    EventId = email.EventId,
                    SubscriberId = email.SubscriberId,
                    CreationDate = email.CreationDate,
                    SendDate = email.SendDate
                };

                context.SubscriberEmails.Add(newEmail);
            }

            context.SaveChanges();
        }
    }
}
