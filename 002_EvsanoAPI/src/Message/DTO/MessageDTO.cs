using System.Collections.Generic;

namespace Evsano.API.Message.DTO
{
    /// <summary>
    /// Outgoing message request: a single body sent to every listed recipient id.
    /// </summary>
    public class MessageDTO
    {
        /// <summary>
        /// List of recipient users
        /// </summary>
        public IEnumerable<int> RecipientIds { get; set; }
        /// <summary>
        /// Message content
        /// </summary>
        public string Body { get; set; }
    }
}
