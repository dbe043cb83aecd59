namespace Torrira.Notifications.Data.Repository
{
    using System.Collections.Generic;

    using Torrira.Notifications.Core.Interfaces.Repositories;
    using Entities;
    using Core.DTO;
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

        public void Distribute(IEnumerable<SubscriberEmailDTO> SubscribersEmails)
        {
            NotificationsContext context = GetContext();

            // Every DTO becomes a new row; duplicates are not filtered, so the same email can be
            // recorded twice.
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

            // One SaveChanges for the whole batch.
            context.SaveChanges();
        }
    }
}
