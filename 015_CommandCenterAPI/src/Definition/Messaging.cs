/*
 * A data-contract message record holding the sender, recipients, subject, body and read/deleted
 * flags, plus display names for the sender and recipients.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using CommandCenter.API.Attributes;
using CommandCenter.API.Enums;


namespace CommandCenter.API.Definition
{
    [DataContract]
    public class Messaging
    {
        [DataMember]
        public MessageTypes MessageType { get; set; }

        /// <summary>
        /// The Column attribute names MsgId for this property, while the serialized data member
        /// keeps the property name Id.
        /// </summary>
        [DataMember]
        [Column(Name = "MsgId")]
        public Guid Id { get; set; }

        [DataMember]
        public int RecepientId { get; set; }

        [DataMember]
        public int SenderId { get; set; }

        [DataMember]
        public string Subject { get; set; }

        [DataMember]
        public string Body { get; set; }

        [DataMember]
        public bool Deleted { get; set; }

        /// <summary>
        /// Nullable, so a message can exist without a date.
        /// </summary>
        [DataMember]
        public DateTime? MessageDate { get; set; }

        [DataMember]
        public bool MsgRead { get; set; }

        [DataMember]
        public string SenderName { get; set; }

        [DataMember]
        public int SenderContextId { get; set; }

        /// <summary>
        /// Recipient ids as a sequence; RecipientsNames holds their display names as one string.
        /// </summary>
        [DataMember]
        public IEnumerable<int> Recipients { get; set; }

        [DataMember]
        public string RecipientsNames { get; set; }
    }
}
