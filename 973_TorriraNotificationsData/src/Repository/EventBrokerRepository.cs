/*
 * Records notification events for one client in a database through Entity Framework and answers
 * lookups about event types. The constructor registers the client by name if no matching row
 * exists, stores its id, and then reads the throttling window in seconds. That order matters
 * because the throttling lookup filters on the stored client id. Every method opens its own
 * context from the stored connection string. CreateEvent stamps each event with the client id and
 * the UTC time, and MustThrottleNewEvent uses the window to spot a recent event with the same type
 * and key.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Objects;
using System.Linq;
using Torrira.Notifications.Core.DTO;
using Torrira.Notifications.Core.Interfaces;
using Torrira.Notifications.Data.Entities;

namespace Torrira.Notifications.Data.Repository
{
    public class EventBrokerRepository : IEventBrokerRepository
    {
        /// <summary>
        /// Set once in the constructor; every event written or checked is scoped to this client.
        /// </summary>
        private int clientId;
        /// <summary>
        /// Window in seconds during which a repeat of the same event type and key counts as
        /// throttled.
        /// </summary>
        private int eventThrottling;
        private string connectionString;

        private NotificationsContext GetContext()
        {
            return new NotificationsContext(this.connectionString);
        }

        public EventBrokerRepository(string clientName, string connectionString)
        {
            this.connectionString = connectionString;

            if (!this.DoesClientExist(clientName))
            {
                this.CreateClient(clientName);
            }

            // Must run before GetNewEventThrottlingValue, whose query filters on clientId.
            this.clientId = GetClientId(clientName);
            this.eventThrottling = this.GetNewEventThrottlingValue();
        }


        private void CreateClient(string clientName)
        {
            Client client = new Client()
            {
                Name = clientName,
                SmtpConfigurationId = 1
            };

            NotificationsContext dbContext = GetContext();

            // insert context
            dbContext.Clients.Add(client);
            dbContext.SaveChanges();
        }

        private bool DoesClientExist(string clientName)
        {
            NotificationsContext dbContext = GetContext();

            // The name comparison here ignores case by lowering both sides.
            return dbContext.Clients.Any(x => x.Name.ToLower() == clientName.ToLower());
        }

        /// <summary>
        /// Gets client id from the notification db
        /// </summary>
        private int GetClientId(string clientName)
        {
            NotificationsContext dbContext = GetContext();
            // Matches the name exactly, and First throws if no row matches.
            return dbContext.Clients.Where(x => x.Name == clientName).First().Id;
        }

        private int GetNewEventThrottlingValue()
        {
            NotificationsContext dbContext = GetContext();

            int defaultThrottlingValue = 5;

            // Both the client's own setting and the one from the client named "Default" can match,
            // and the row with the higher ClientId is taken.
            var clientSetting = dbContext.ClientSettings.Where(s => (s.ClientId == this.clientId || s.Client.Name == "Default") && s.Key == "EventThrottlingSeconds")
                .OrderByDescending(s => s.ClientId)
                .FirstOrDefault();

            // get the client setting if it exists else the default throttling value
            if (clientSetting != null)
            {
                int value;
                // If the stored text is not an integer, value stays 0, so no past event falls
                // inside the window.
                int.TryParse(clientSetting.Value, out value);

                return value;
            }

            // Reached only when neither the client nor "Default" has an EventThrottlingSeconds
            // setting.
            return defaultThrottlingValue;

        }

        public int CreateEvent(EventDTO dto, int typeId)
        {
            // notification event creation for db
            var recevent = new Event()
            {
                Data = dto.Data,
                EventTypeId = typeId,
                CreationDate = DateTime.UtcNow,
                ClientId = clientId,
                Key = dto.Key
            };

            NotificationsContext dbContext = GetContext();

            // insert context
            dbContext.Events.Add(recevent);
            dbContext.SaveChanges();

            // SaveChanges fills in the database-generated Id on the tracked entity.
            return recevent.Id;
        }

        public bool DoesEventTypeExist(string typeName, string groupName)
        {
            NotificationsContext dbContext = GetContext();

            return dbContext.EventTypes.Any(x => x.Name == typeName && x.EventTypeGroup.Name == groupName);
        }

        public int GetEventTypeId(string typeName, string groupName)
        {
            NotificationsContext dbContext = GetContext();

            if (!dbContext.EventTypes.Any(x => x.Name == typeName && x.EventTypeGroup.Name == groupName))
            {
                // -1 means no type with this name exists in the named group.
                return -1;
            }
            return dbContext.EventTypes.Where(x => x.Name == typeName && x.EventTypeGroup.Name == groupName).First().Id;
        }

        public bool MustThrottleNewEvent(int typeId, string key)
        {
            NotificationsContext dbContext = GetContext();

            bool containsThrottledEvents = dbContext.Events.Any(
                x => x.ClientId == clientId &&
                    x.EventTypeId == typeId &&
                    EntityFunctions.AddSeconds(x.CreationDate, this.eventThrottling) > DateTime.UtcNow &&
                    x.Key == key);

            return containsThrottledEvents;
        }

        public IEnumerable<AlertDTO> GetEventTypes()
        {
            NotificationsContext dbContext = GetContext();

            // ToList runs the query before returning, and each type's group id and name are mapped
            // to the parent fields.
            return dbContext.EventTypes.Select(e => new AlertDTO()
            {
                Id = e.Id,
                Name = e.Name,
                ParentId = e.GroupId,
                ParentName = e.EventTypeGroup.Name
            }).ToList();
        }
    }
}
