/*
 * Subscriber-facing contract that mirrors much of ISubscriberRepository but has no subscriber or
 * client id parameters. The current subscriber therefore has to come from the implementing
 * service, not from the caller.
 */
using Evsano.API.DTO;
using System.Collections.Generic;
using Torrira.Notifications.Core.DTO;

namespace Torrira.Notifications.Core.Interfaces
{
    public interface ISubscriberService
    {
        EventDTO GetEvent(int id);

        IEnumerable<EventTypeDTO> GetEventTypes();

        IEnumerable<EventGroupTypeDTO> GetEventGroupTypes();

        DataTableResultDTO<EventDTO> GetEvents(DataTableParamsDTO param);

        int GetUnreadEventsCount();

        void SetAlertRead(int id);

        /// <summary>
        /// The plural methods here take List&lt;int&gt;, while the matching repository overloads
        /// accept any IEnumerable&lt;int&gt;.
        /// </summary>
        void SetAlertsRead(List<int> ids);

        void SetAlertUnRead(int id);

        void SetAlertsUnRead(List<int> ids);

        void DeleteSubscriberNotification(List<int> notificationIds);

        void UpdateUserEventSubscription(IEnumerable<EventSubscriptionDTO> subscriptions);

        /// <summary>
        /// The dictionary here is named enumTranslations, while the repository's matching parameter
        /// is named columnNameMapping.
        /// </summary>
        DataTableResultDTO<SubscriptionSettingsDTO> GetNotifSettings(DataTableParamsDTO param, Dictionary<string, string> enumTranslations);

        SubscriptionSettingsDTO GetSubscriptionSettings(string typeName, string groupName);

        bool HasSubscriptions();


        IEnumerable<EventDTO> GetlatestAlerts();

        void DeleteSubcriber();

        IEnumerable<PriorityDTO> GetPriorityList();

        void UpdateSubscriber(SubscriberDTO dto);

        void UpdateSubscriberExternalId(string externalId);
    }
}
