/*
 * Carries one subscription row: ids for the event type, group and frequency, plus two delivery
 * flags.
 */
namespace Torrira.Notifications.Core.DTO
{
    public class EventSubscriptionDTO
    {
        public int Id { get; set; }

        public int EventTypeId { get; set; }

        public int EventGroupId { get; set; }

        public int FrequencyId { get; set; }

        public bool SendEmail { get; set; }

        public bool SendAlert { get; set; }

        /// <summary>
        /// This is the only constructor, so the type cannot be created without arguments. Parameter
        /// order also differs from property order: groupId comes before eventTypeId, and sendAlert
        /// before sendEmail, so positional calls must follow this signature.
        /// </summary>
        public EventSubscriptionDTO(int id, int groupId, int eventTypeId, int frequencyId, bool sendAlert, bool sendEmail)
        {
            Id = id;
            EventTypeId = eventTypeId;
            EventGroupId = groupId;
            FrequencyId = frequencyId;
            SendAlert = sendAlert;
            SendEmail = sendEmail;
        }
    }
}
