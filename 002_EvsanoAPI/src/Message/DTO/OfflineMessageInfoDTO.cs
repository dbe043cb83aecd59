/*
 * A list-row view of an offline message: the sender and recipients are given as names, and only
 * ShortMessage is carried instead of the full body.
 */
using Evsano.API.DTO;
using System;
using System.Collections.Generic;

namespace Evsano.API.Message.DTO
{
    /// <summary>
    /// Data Transfer Object for Offline messages
    /// </summary>
    public class OfflineMessageInfoDTO
    {
        public int Id { get; set; }

        public bool Read { get; set; }

        /// <summary>
        /// Message author
        /// </summary>
        [DataTableSearchable]
        public string SenderName { get; set; }

        public IEnumerable<string> RecipientNames { get; set; }

        /// <summary>
        /// Marked [DataTableSearchable] like SenderName; RecipientNames and the other fields do not
        /// carry the attribute.
        /// </summary>
        [DataTableSearchable]
        public string ShortMessage { get; set; }

        public DateTime? CreatedOn { get; set; }

        public int MessageType { get; set; }
    }
}
