/*
 * One row of a user's notification subscription settings. It is built from a
 * SubscriptionSettingsDTO, with localized group and event names and a priority label supplied by
 * the caller.
 */
using Evsano.API;
using System.Text;
using Torrira.Notifications.Core.DTO;

namespace A4Survey.Areas.SystemNotification.ViewModels
{
    public class EventRowViewModel
    {
        public int Id { get; set; }
        public int EventTypeId { get; set; }
        public int GroupId { get; set; }
        public string GroupName { get; set; }
        public string EventName { get; set; }
        public bool SendEmail { get; set; }
        public bool SendNotification { get; set; }
        public int Priority { get; set; }
        public string PriorityLabel { get; set; }

        public EventRowViewModel() { }

        public EventRowViewModel(SubscriptionSettingsDTO dto, string label)
        {
            Id = dto.Id;
            EventTypeId = dto.EventTypeId;
            GroupId = dto.GroupId;
            // The event name comes from NotificationHelper with an empty key. The group name is
            // looked up as a NotificationTitles resource key, and ResourceManager returns null for
            // an unknown key.
            EventName = NotificationHelper.GetTypeName(dto.GroupName, dto.EventName, "");
            GroupName = Resources.NotificationTitles.ResourceManager.GetString(dto.GroupName);
            // Priority is taken from the DTO's FrenquencyId.
            Priority = dto.FrenquencyId;
            PriorityLabel = label;
            SendEmail = dto.SendEmail;
            SendNotification = dto.SendNotification;
        }
    }
}
