using System;
using System.Collections.Generic;
using System.Linq;
using Torrira.Notifications.Core.Interfaces;
using Torrira.Notifications.Data.Entities;
using Torrira.Notifications.Core.DTO;
using Evsano.API.DTO;
using Torrira.Notifications.Data.Filters;
using System.Data.Entity;

namespace Torrira.Notifications.Data.Repository
{
    /// <summary>
    /// Every query and save goes through the one context created in the constructor, so tracked
    /// changes from one call are saved by the next SaveChanges.
    /// </summary>
    public class SubscriberRepository : ISubscriberRepository
    {

        private String connectionString;
        private NotificationsContext context;

        public SubscriberRepository(String connectionString)
        {
            context = new NotificationsContext(connectionString);
            this.connectionString = connectionString;
        }

        #region Events

        public EventDTO GetEvent(int id)
        {
            // Matches on EventId but returns the alert's own Id, unlike GetEvents and
            // GetlatestAlerts, which return EventId; with several subscribers on one event,
            // FirstOrDefault picks an arbitrary one of their alerts.
            return
                context.SubscriberAlerts.Where(x => x.EventId == id)
                    .Select(x => new EventDTO
                    {
                        Id = x.Id,
                        Data = x.Event.Data,
                        TypeName = x.Event.EventType.Name,
                        GroupName = x.Event.EventType.EventTypeGroup.Name,
                        CreationDate = x.Event.CreationDate,
                        ReadDate = x.ReadDate,
                        Key = x.Event.Key
                    }).FirstOrDefault();
        }

        public IEnumerable<EventTypeDTO> GetEventNames()
        {
            return context.EventTypes.Select(s => new EventTypeDTO
            {
                Id = s.Id,
                Name = s.Name,
                GroupName = s.EventTypeGroup.Name
            });
        }

        // Lookup for event group names
        public IEnumerable<EventGroupTypeDTO> GetEventGroupTypes()
        {
            return context.EventTypeGroups.Select(s => new EventGroupTypeDTO
            {
                Id = s.Id,
                Name = s.Name
            });
        }

        /// <summary>
        /// Status 1 is the unread state; SetAlertRead sets it to 2 and SetAlertUnRead back to 1.
        /// </summary>
        public int GetNewNotificationsCount(int subscriberId)
        {
            return context.SubscriberAlerts.Where(x => x.SubscriberId == subscriberId).Where(x => x.Status == 1).Count();
        }

        /// <summary>
        /// The subscriber filter is applied before the data table filter, so both record counts
        /// only cover this subscriber's alerts.
        /// </summary>
        public DataTableResultDTO<EventDTO> GetEvents(int subscriberId, DataTableParamsDTO parameters)
        {
            DataTableResultDTO<EventDTO> result = new DataTableResultDTO<EventDTO>();

            var filter = new DataTableResultFilter<SubscriberAlert>(parameters, new EventFilterConfiguration());
            var query = context.SubscriberAlerts.Where(x => x.SubscriberId == subscriberId);
            query = filter.GenerateQueryFilter(query);
            result.TotalDisplayedRecords = filter.DisplayedRecordsCount;
            result.TotalRecords = filter.TotalRecordsCount;
            // Id carries the EventId, and that is the id the read, unread and delete methods
            // expect back.
            result.Data =
                query
                .Select(x => new EventDTO
                {
                    Id = x.EventId,
                    CreationDate = x.Event.CreationDate,
                    Data = x.Event.Data,
                    TypeName = x.Event.EventType.Name,
                    GroupName = x.Event.EventType.EventTypeGroup.Name,
                    ReadDate = x.ReadDate,
                    Key = x.Event.Key
                }).ToArray();

            return result;
        }

        #endregion
        #region Subscriber Setting
        public DataTableResultDTO<SubscriptionSettingsDTO> GetNotificationSettings(int subscriberId, DataTableParamsDTO parameters, Dictionary<string, string> enumTranslations)
        {
            DataTableResultDTO<SubscriptionSettingsDTO> result = new DataTableResultDTO<SubscriptionSettingsDTO>();
            var list = new List<SubscriptionSettingsDTO>();

            // Rows are dropped afterwards when their name has no entry in enumTranslations, so the
            // returned page can hold fewer rows than the counts report.
            DataTableResultFilter<EventType> dataTableResultFilter = new DataTableResultFilter<EventType>(parameters, new NotificationSettingsFilter(enumTranslations));

            // EventTypeGroup is loaded eagerly because each row reads its Name once the query has
            // run.
            IQueryable<EventType> query = context.EventTypes.Include("EventTypeGroup");
            query = dataTableResultFilter.GenerateQueryFilter(query);

            result.TotalDisplayedRecords = dataTableResultFilter.DisplayedRecordsCount; ;
            result.TotalRecords = dataTableResultFilter.TotalRecordsCount;

            foreach (var item in query.ToArray())
            {
                if (enumTranslations.ContainsKey(item.Name))
                {
                    SubscriptionSettingsDTO dto = new SubscriptionSettingsDTO();
                    dto.EventTypeId = item.Id;
                    dto.EventName = item.Name;
                    dto.GroupId = item.GroupId;
                    dto.GroupName = item.EventTypeGroup.Name;

                    // SubscriberEventTypes is not in the Include, so this navigation is read
                    // separately for each event type on the page.
                    SubscriberEventType subscriberEventType = item.SubscriberEventTypes.FirstOrDefault(e => e.SubscriberId == subscriberId);
                    // With no setting row, SendEmail, SendNotification and the frequency fields
                    // keep the DTO's defaults.
                    if (subscriberEventType != null)
                    {
                        dto.SendEmail = subscriberEventType.ReceiveEmail;
                        dto.SendNotification = subscriberEventType.ReceiveAlert;

                        //frequencies
                        if (subscriberEventType.FrequencyId.HasValue)
                        {
                            dto.FrenquencyId = subscriberEventType.FrequencyId.Value;
                            dto.FrequencyName = subscriberEventType.Frequency.FrequencyPeriodType.PeriodType;
                            dto.FrenquencyQuantity = subscriberEventType.Frequency.PeriodQty;
                        }
                    }

                    list.Add(dto);
                }
            }
            result.Data = list;

            return result;
        }

        public SubscriptionSettingsDTO GetSubscriptionSettings(int subscriberId, string typeName, string groupName)
        {
            // Returns null when no event type matches both the type name and the group name.
            var eventType = context.EventTypes.FirstOrDefault(x => x.Name == typeName && x.EventTypeGroup.Name == groupName);
            if (eventType != null)
            {
                SubscriptionSettingsDTO dto = new SubscriptionSettingsDTO();
                dto.EventTypeId = eventType.Id;
                dto.EventName = eventType.Name;
                dto.GroupId = eventType.GroupId;
                dto.GroupName = eventType.EventTypeGroup.Name;

                SubscriberEventType subscriberEventType = eventType.SubscriberEventTypes.FirstOrDefault(e => e.SubscriberId == subscriberId);
                if (subscriberEventType != null)
                {
                    dto.SendEmail = subscriberEventType.ReceiveEmail;
                    dto.SendNotification = subscriberEventType.ReceiveAlert;

                    //frequencies
                    if (subscriberEventType.FrequencyId.HasValue)
                    {
                        dto.FrenquencyId = subscriberEventType.FrequencyId.Value;
                        dto.FrequencyName = subscriberEventType.Frequency.FrequencyPeriodType.PeriodType;
                        dto.FrenquencyQuantity = subscriberEventType.Frequency.PeriodQty;
                    }
                }
                return dto;
            }
            return null;
        }
        #endregion
        #region Subscribers
        /// <summary>
        /// Only unread alerts, newest first, at most five; Key is not filled here.
        /// </summary>
        public IEnumerable<EventDTO> GetlatestAlerts(int subscriberId)
        {
            return
                context.SubscriberAlerts.Where(x => x.SubscriberId == subscriberId)
                .Where(x => x.Status == 1)
                .OrderByDescending(x => x.CreationDate)
                .Take(5)
                .Select(x => new EventDTO
                {
                    Id = x.EventId,
                    CreationDate = x.Event.CreationDate,
                    Data = x.Event.Data,
                    TypeName = x.Event.EventType.Name,
                    ReadDate = x.ReadDate,
                    GroupName = x.Event.EventType.EventTypeGroup.Name
                }).ToArray();
        }

        public int GetSubscriberId(int clientId, string subscriberKey)
        {
            // Throws when no subscriber matches; call DoesSubscriberExist first.
            return context.Subscribers.Where(x => x.ExternalId == subscriberKey).Where(x => x.ClientId == clientId).First().Id;
        }
        public bool DoesSubscriberExist(int clientId, string subscriberKey)
        {
            return context.Subscribers.Where(x => x.ExternalId == subscriberKey).Where(x => x.ClientId == clientId).Any();
        }

        public void SetAlertRead(int subscriberId, int notificationId)
        {
            SetAlertRead(subscriberId, new List<int> { notificationId });
        }

        /// <summary>
        /// Matches on EventId, not the alert Id; ids the subscriber has no alert for are ignored,
        /// and an empty list still calls SaveChanges.
        /// </summary>
        public void SetAlertRead(int subscriberId, IEnumerable<int> notificationIds)
        {
            foreach (var alert in context.SubscriberAlerts.Where(x => x.SubscriberId == subscriberId).Where(x => notificationIds.Contains(x.EventId)))
            {
                alert.ReadDate = DateTime.UtcNow;
                alert.Status = 2;
            }
            context.SaveChanges();
        }

        public void SetAlertUnRead(int subscriberId, int eventId)
        {
            SetAlertUnRead(subscriberId, new List<int> { eventId });
        }

        public void SetAlertUnRead(int subscriberId, IEnumerable<int> eventIds)
        {
            foreach (var alert in context.SubscriberAlerts.Where(x => x.SubscriberId == subscriberId).Where(x => eventIds.Contains(x.EventId)))
            {
                alert.ReadDate = null;
                alert.Status = 1;
            }
            context.SaveChanges();
        }

        public void DeleteSubscriberNotification(int subscriberId, IEnumerable<int> eventIds)
        {
            // ToArray loads the alerts first so the set is not changed while the query is still
            // being read.
            foreach (var alert in context.SubscriberAlerts.Where(x => x.SubscriberId == subscriberId).Where(x => eventIds.Contains(x.EventId)).ToArray())
            {
                context.SubscriberAlerts.Remove(alert);
            }
            context.SaveChanges();
        }

        /// <summary>
        /// An event is removed only once no alert of any subscriber refers to it; First throws if
        /// an id has no event.
        /// </summary>
        public void DeleteNotificationsWithoutSubscribers(IEnumerable<int> notificationIds)
        {
            foreach (var id in notificationIds)
            {
                if (!context.SubscriberAlerts.Any(x => x.EventId == id))
                {
                    context.Events.Remove(context.Events.First(x => x.Id == id));
                }
            }
            context.SaveChanges();
        }

        public int CreateSubscriber(int clientId, SubscriberDTO dto)
        {
            // Email is trimmed before storing, so a null Email throws here.
            Subscriber subscriber = new Subscriber { ExternalId = dto.Key, ClientId = clientId, Email = dto.Email.Trim(), Lang = dto.Language };
            context.Subscribers.Add(subscriber);
            context.SaveChanges();
            return subscriber.Id;
        }



        public bool HasSubscriptions(int subscriberId)
        {
            return context.SubscriberEventTypes.Any(subscriber => subscriber.SubscriberId == subscriberId);
        }

        /// <summary>
        /// New rows are added even when both SendAlert and SendEmail are false; only an existing
        /// row is removed when both are off.
        /// </summary>
        public void UpdateSubscriptions(int subscriberId, IEnumerable<EventSubscriptionDTO> subscriptions)
        {
            foreach (var subscription in subscriptions)
            {
                var subscriberEventType =
                    context.SubscriberEventTypes.Where(e => e.EventTypeId == subscription.EventTypeId).Where(e => e.SubscriberId == subscriberId).FirstOrDefault();
                if (subscriberEventType == null)
                {
                    context.SubscriberEventTypes.Add(new SubscriberEventType
                    {
                        EventTypeId = subscription.EventTypeId,
                        SubscriberId = subscriberId,
                        ReceiveAlert = subscription.SendAlert,
                        ReceiveEmail = subscription.SendEmail,
                        FrequencyId = subscription.FrequencyId
                    });
                }
                // When not checked, Remove
                else if (subscription.SendAlert == false && subscription.SendEmail == false)
                {
                    context.SubscriberEventTypes.Remove(subscriberEventType);
                }
                //updating
                else
                {
                    subscriberEventType.FrequencyId = subscription.FrequencyId;
                    subscriberEventType.ReceiveAlert = subscription.SendAlert;
                    subscriberEventType.ReceiveEmail = subscription.SendEmail;
                }
            }

            context.SaveChanges();
        }

        public void DeleteSubcriber(int subscriberId)
        {
            // When no subscriber matches, s is null and is passed to Remove as is.
            var s = context.Subscribers.Where(x => x.Id == subscriberId).FirstOrDefault();
            context.Subscribers.Remove(s);
            context.SaveChanges();
        }

        public IEnumerable<PriorityDTO> GetPriorityList(int clientId)
        {
            // Clients with no frequencies of their own use those of the client named "default",
            // compared without case.
            if (!context.Frequencies.Any(f => f.ClientId == clientId))
            {
                // If no default client has frequencies either, clientId becomes 0 and the list is
                // normally empty.
                clientId = context.Frequencies.Where(x => x.Client.Name.ToLower() == "default").Select(x => x.ClientId).FirstOrDefault();
            }

            return
                 context.Frequencies.Where(f => f.ClientId == clientId)
                .OrderBy(f => f.FrequencyPeriodType.ValueInMinutes)
                .ThenBy(f => f.PeriodQty)
                .Select(f => new PriorityDTO { FrequencyId = f.Id, Name = f.FrequencyPeriodType.PeriodType, Quantity = f.PeriodQty })
                .ToArray();
        }

        public int GetClientId(string clientName)
        {
            // Matched with case as given, unlike DoesClientExist, which ignores case; so
            // GetClientId can throw after DoesClientExist returns true.
            return context.Clients.Where(x => x.Name == clientName).First().Id;
        }


        public bool DoesClientExist(string clientName)
        {
            return context.Clients.Any(x => x.Name.ToLower() == clientName.ToLower());
        }

        public void CreateClient(string clientName)
        {
            // Every new client is given SMTP configuration 1.
            var client = new Client { Name = clientName, SmtpConfigurationId = 1 };
            context.Clients.Add(client);
            context.SaveChanges();
        }

        public void UpdateSubscriber(SubscriberDTO dto)
        {
            // Does nothing when the key and client name match no subscriber.
            var subscriber = context.Subscribers.Where(x => x.ExternalId == dto.Key).Where(x => x.Client.Name == dto.ClientName).FirstOrDefault();
            if (subscriber == null)
            {
                return;
            }
            subscriber.Lang = dto.Language;
            subscriber.Email = dto.Email.Trim();
            // Status 1 means active and 2 inactive.
            subscriber.Status = dto.IsActive ? 1 : 2;
            context.SaveChanges();
        }

        public void UpdateSubscriberExternalId(int id, string externalId)
        {
            var subscriber = context.Subscribers.Where(x => x.Id == id).FirstOrDefault();
            if (subscriber == null)
            {
                return;
            }
            subscriber.ExternalId = externalId;
            context.SaveChanges();
        }
        #endregion

    }
}
