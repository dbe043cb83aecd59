/*
 * Acts as a per-subscriber session over the subscriber repository. The constructor makes sure the
 * client named in the subscriber dto exists, and then the subscriber itself, creating either one
 * when missing, and caches their ids. Most methods then scope their repository call to the cached
 * subscriberId or clientId, so one instance serves one subscriber.
 */
using Evsano.API.DTO;
using System.Collections.Generic;
using Torrira.Notifications.Core.DTO;
using Torrira.Notifications.Core.Interfaces;
using Torrira.Notifications.Core.Interfaces.Repositories;

namespace Torrira.Notifications.Services
{
    public class SubscriberService : ISubscriberService
    {
        private ISubscriberRepository repository;

        private int subscriberId;
        private int clientId;

        /// <summary>
        /// InitializeClient must run before InitializeSubscriber, because the subscriber lookup and
        /// creation use the clientId it sets.
        /// </summary>
        public SubscriberService(ISubscriberRepository repository, SubscriberDTO subscriber)
        {
            this.repository = repository;
            InitializeClient(subscriber.ClientName);
            InitializeSubscriber(subscriber);
        }

        private void InitializeClient(string clientName)
        {
            // After this check-then-create step the client exists, and its id is then read by name
            // whether the client is new or not.
            if (!repository.DoesClientExist(clientName))
                repository.CreateClient(clientName);

            clientId = repository.GetClientId(clientName);
        }

        private void InitializeSubscriber(SubscriberDTO subscriber)
        {
            if (!repository.DoesSubscriberExist(clientId, subscriber.Key))
                repository.CreateSubscriber(clientId, subscriber);

            subscriberId = repository.GetSubscriberId(clientId, subscriber.Key);
        }

        public int GetUnreadEventsCount()
        {
            return repository.GetNewNotificationsCount(subscriberId);
        }

        /// <summary>
        /// This call is not scoped to the subscriber: the event is fetched by id alone.
        /// </summary>
        public EventDTO GetEvent(int id)
        {
            return repository.GetEvent(id);
        }

        public IEnumerable<EventTypeDTO> GetEventTypes()
        {
            return repository.GetEventNames();
        }

        public IEnumerable<EventGroupTypeDTO> GetEventGroupTypes()
        {
            return repository.GetEventGroupTypes();
        }

        public DataTableResultDTO<EventDTO> GetEvents(DataTableParamsDTO parameters)
        {
            return repository.GetEvents(subscriberId, parameters);
        }

        public void SetAlertRead(int id)
        {
            repository.SetAlertRead(subscriberId, id);
        }

        public void SetAlertsRead(List<int> ids)
        {
            repository.SetAlertRead(subscriberId, ids);
        }

        public void SetAlertUnRead(int id)
        {
            repository.SetAlertUnRead(subscriberId, id);
        }

        public void SetAlertsUnRead(List<int> ids)
        {
            repository.SetAlertUnRead(subscriberId, ids);
        }

        /// <summary>
        /// First removes this subscriber's links to the given events, then asks the repository to
        /// delete those events left without any subscriber, so the cleanup runs after the
        /// unlinking.
        /// </summary>
        public void DeleteSubscriberNotification(List<int> eventIds)
        {
            repository.DeleteSubscriberNotification(subscriberId, eventIds);
            repository.DeleteNotificationsWithoutSubscribers(eventIds);
        }

        public DataTableResultDTO<SubscriptionSettingsDTO> GetNotifSettings(DataTableParamsDTO parameters, Dictionary<string, string> enumTranslations)
        {
            return repository.GetNotificationSettings(subscriberId, parameters, enumTranslations);
        }

        public SubscriptionSettingsDTO GetSubscriptionSettings(string typeName, string groupName)
        {
            return repository.GetSubscriptionSettings(subscriberId, typeName, groupName);
        }

        public bool HasSubscriptions()
        {
            return repository.HasSubscriptions(subscriberId);
        }

        public void UpdateUserEventSubscription(IEnumerable<EventSubscriptionDTO> subscriptions)
        {
            repository.UpdateSubscriptions(subscriberId, subscriptions);
        }

        public IEnumerable<EventDTO> GetlatestAlerts()
        {
            return repository.GetlatestAlerts(subscriberId);
        }

        /// <summary>
        /// Deletes the cached subscriber; the instance still holds the old subscriberId afterwards.
        /// </summary>
        public void DeleteSubcriber()
        {
            repository.DeleteSubcriber(subscriberId);
        }

        public IEnumerable<PriorityDTO> GetPriorityList()
        {
            return repository.GetPriorityList(clientId);
        }

        /// <summary>
        /// Looks up the client from dto.ClientName rather than using the cached clientId. It does
        /// nothing, without any error, when that id is zero or less or when no subscriber with
        /// dto.Key exists under that client.
        /// </summary>
        public void UpdateSubscriber(SubscriberDTO dto)
        {
            var clientId = repository.GetClientId(dto.ClientName);
            if (clientId <= 0 || !repository.DoesSubscriberExist(clientId, dto.Key))
                return;

            repository.UpdateSubscriber(dto);
        }

        /// <summary>
        /// Writes the external id onto the cached subscriber, not onto one the caller chooses.
        /// </summary>
        public void UpdateSubscriberExternalId(string externalId)
        {
            repository.UpdateSubscriberExternalId(subscriberId, externalId);
        }
    }
}
