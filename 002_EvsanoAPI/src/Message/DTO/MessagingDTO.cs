using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evsano.API.Message.DTO
{
	/// <summary>
	/// Data Transfer Object for Messaging
	/// </summary>
	[DataContract]
	public class MessagingDTO
	{
		/// <summary>
		/// Gets or sets the type of the message.
		/// </summary>
		/// <value>
		/// The type of the message.
		/// </value>
		[DataMember]
		public int MessageType { get; set; }

		/// <summary>
		/// Gets the short message.
		/// </summary>
		/// <value>
		/// The short message.
		/// </value>
		[DataMember]
		public string ShortMessage
		{
			// The preview is recomputed from Body on every read. It always matches the current
			// Body and has no setter of its own.
			get
			{
				// A null Body gives an empty preview rather than null, so callers need no null
				// check for it.
				if (Body == null) return "";

				// Keeps at most the first 100 characters. A 250-character body yields characters 0
				// to 99, and a 40-character body is returned whole. Taking the smaller of the
				// length and 100 stops Substring from throwing on short bodies.
				return Body.Substring(0, Body.Length >= 100 ? 100 : Body.Length);
			}
		}

		/// <summary>
		/// Gets or sets the id.
		/// </summary>
		/// <value>
		/// The id.
		/// </value>
		[DataMember]
		public Guid Id { get; set; }

		/// <summary>
		/// Gets or sets the recepient id.
		/// </summary>
		/// <value>
		/// The recepient id.
		/// </value>
		[DataMember]
		public int RecepientId { get; set; }

		/// <summary>
		/// Gets or sets the sender id.
		/// </summary>
		/// <value>
		/// The sender id.
		/// </value>
		[DataMember]
		public int SenderId { get; set; }

		/// <summary>
		/// Gets or sets the subject.
		/// </summary>
		/// <value>
		/// The subject.
		/// </value>
		[DataMember]
		public string Subject { get; set; }

		/// <summary>
		/// Gets or sets the body.
		/// </summary>
		/// <value>
		/// The body.
		/// </value>
		[DataMember]
		public string Body { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="MessagingDTO"/> is deleted.
		/// </summary>
		/// <value>
		///   <c>true</c> if deleted; otherwise, <c>false</c>.
		/// </value>
		[DataMember]
		public bool Deleted { get; set; }

		/// <summary>
		/// Gets or sets the message date.
		/// </summary>
		/// <value>
		/// The message date.
		/// </value>
		[DataMember]
		public DateTime? MessageDate { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether [MSG read].
		/// </summary>
		/// <value>
		///   <c>true</c> if [MSG read]; otherwise, <c>false</c>.
		/// </value>
		[DataMember]
		public bool MsgRead { get; set; }

		/// <summary>
		/// Gets or sets the name of the sender.
		/// </summary>
		/// <value>
		/// The name of the sender.
		/// </value>
		[DataMember]
		public string SenderName { get; set; }

		/// <summary>
		/// Gets or sets the context identifier.
		/// </summary>
		/// <value>
		/// The context identifier.
		/// </value>
		[DataMember]
		public int SenderContextId { get; set; }

		/// <summary>
		/// Gets or sets the recipients.
		/// </summary>
		/// <value>
		/// The recipients.
		/// </value>
		[DataMember]
		public IEnumerable<int> Recipients { get; set; }

		/// <summary>
		/// Gets or sets the recipients names.
		/// </summary>
		/// <value>
		/// The recipients names.
		/// </value>
		[DataMember]
		public string RecipientsNames { get; set; }

		/// <summary>
		/// Gets the type.
		/// </summary>
		/// <value>
		/// The type.
		/// </value>
		[DataMember]
		public MessageType Type => (MessageType)MessageType;
	}
}
