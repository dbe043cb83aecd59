/*
 * Describes one subscriber by client name, key, email, language and an active flag, alongside a
 * numeric Id.
 */
namespace Torrira.Notifications.Core.DTO
{
    public class SubscriberDTO
    {
        public string ClientName
        {
            get; set; }

        public int Id
        {
            get; set; }

        public string Key
        {
            get; set; }

        public string Email
        {
            get; set; }

        public string Language
        {
            get; set; }

        public bool IsActive
        {
            get; set; }

        public SubscriberDTO()
        {
        }

        /// <summary>
        /// Id is never set here and stays zero. The subscriberKey argument lands in Key, and
        /// isActive is false when the caller omits it.
        /// </summary>
        public SubscriberDTO(string clientName, string subscriberKey, string email, string language, bool isActive = false)
        {
            ClientName = clientName;
            Key = subscriberKey;
            Email = email;
            Language = language;
            IsActive = isActive;
        }
    }
}
