using System;
using System.Collections.Generic;

namespace Evsano.API.Message.DTO
{
    /// <summary>
    /// Data Transfer Object for Offline messages
    /// </summary>
    public class OfflineMessageDTO
    {
        /// <summary>
        /// Full offline message. Per-recipient read times are held in each recipient's ReadOn,
        /// separately from the Read flag.
        /// </summary>
        public int Id { get; set; }

        public string Body { get; set; }

        public bool Read { get; set; }

        /// <summary>
        /// List of recipient users
        /// </summary>
        public IEnumerable<OfflineContactDTO> Recipients { get; set; }

        /// <summary>
        /// Message author
        /// </summary>
        public OfflineContactDTO Sender { get; set; }

        /// <summary>
        /// Non-nullable here, unlike CreatedOn in the summary form OfflineMessageInfoDTO.
        /// </summary>
        public DateTime CreatedOn { get; set; }
    }
}
