/*
 * Flattens one subscription setting into a single row: group and event type by id and name,
 * frequency by id, quantity and name, and two delivery flags.
 */
namespace Torrira.Notifications.Core.DTO
{
    public class SubscriptionSettingsDTO
    {
        public int GroupId { get; set; }

        public int Id { get; set; }

        public int EventTypeId { get; set; }

        public string GroupName { get; set; }

        public string EventName { get; set; }

        public int FrenquencyId { get; set; }

        public int FrenquencyQuantity { get; set; }

        public string FrequencyName { get; set; }

        public bool SendNotification { get; set; }

        public bool SendEmail { get; set; }
    }
}
