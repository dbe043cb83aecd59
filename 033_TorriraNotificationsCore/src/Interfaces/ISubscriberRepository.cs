/*
 * Storage contract behind subscriber features, keyed by integer ids. Client ids come from a client
 * name, and subscriber ids come from a client id plus a key. Most other members then take that
 * subscriber id. It covers clients, subscribers, their notifications, read state, deletion and
 * subscription settings. Paged results come back as DataTableResultDTO, built from
 * DataTableParamsDTO input.
 */
using Evsano.API.DTO;
using System.Collections.Generic;
using Torrira.Notifications.Core.DTO;

namespace Torrira.Notifications.Core.Interfaces
{
    public interface ISubscriberRepository
    {
        int GetSubscriberId(int clientId, string subscriberKey);

        int CreateSubscriber(int clientId, SubscriberDTO dto);

        DataTableResultDTO<EventDTO> GetEvents(int subscriberId, DataTableParamsDTO parameters);

        EventDTO GetEvent(int id);


        IEnumerable<EventGroupTypeDTO> GetEventGroupTypes();

        IEnumerable<EventTypeDTO> GetEventNames();

        int GetNewNotificationsCount(int subscriberId);

        /// <summary>
        /// SetAlertRead and SetAlertUnRead each come in a single-id overload and an id-list
        /// overload, and both are scoped by subscriber id.
        /// </summary>
        void SetAlertRead(int subscriberId, int notificationId);

        void SetAlertRead(int subscriberId, IEnumerable<int> notificationIds);

        void SetAlertUnRead(int subscriberId, int notificationId);

        void SetAlertUnRead(int subscriberId, IEnumerable<int> notificationIds);

        bool DoesSubscriberExist(int clientId, string subscriberKey);

        void DeleteSubscriberNotification(int subscriberId, IEnumerable<int> notificationIds);

        void DeleteNotificationsWithoutSubscribers(IEnumerable<int> notificationIds);

        bool DoesClientExist(string clientName);

        void CreateClient(string clientName);

        int GetClientId(string clientName);

        void UpdateSubscriptions(int subscriberId, IEnumerable<EventSubscriptionDTO> subscriptions);

        /// <summary>
        /// Unlike GetEvents, this also takes a string-to-string column name mapping alongside the
        /// paging parameters.
        /// </summary>
        DataTableResultDTO<SubscriptionSettingsDTO> GetNotificationSettings(int subscriberId, DataTableParamsDTO parameters, Dictionary<string, string> columnNameMapping);

        SubscriptionSettingsDTO GetSubscriptionSettings(int subscriberId, string typeName, string groupName);

        bool HasSubscriptions(int subscriberId);

        IEnumerable<EventDTO> GetlatestAlerts(int subscriberId);

        void DeleteSubcriber(int subscriberId);

        IEnumerable<PriorityDTO> GetPriorityList(int clientId);

        void UpdateSubscriber(SubscriberDTO dto);

        /// <summary>
        /// Takes a numeric id and an external id string, whereas UpdateSubscriber takes a whole
        /// SubscriberDTO.
        /// </summary>
        void UpdateSubscriberExternalId(int id, string externalId);
    }
}
