/*
 * Models a parsed MIME email and derives from its headers and body parts what the business layer
 * asks about: bounce and delivery-status classification, whether it is HTML, the original send
 * date, the final recipient, and the task, respondent and respondent email held in a tracked
 * Message-ID. Most derived properties are recomputed on every read. They scan MessageBodyParts
 * first and fall back to the top-level content type or to fields from BaseMimeMessage. The
 * tracking values are filled lazily by ParseMessageID, which the EmailTaskId, RespondentId,
 * RespondenEmail, InvitationInformationAvailable and FinalRecipient getters trigger.
 * GetTextMessage picks the most readable body, and GetMailMessage builds a
 * System.Net.Mail.MailMessage from it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Mail;

namespace Torrira.EmailManagement.Business.Protocols.Mime
{
    /// <summary>
    /// MIME Message General Structure
    /// </summary>
    public class MimeMessage : BaseMimeMessage
    {
        #region data in private vars


        /// <summary>
        /// Filled through ParseMessageID's out argument, so a value set through RespondentId can be
        /// replaced on the next read unless emailTaskId is already above zero.
        /// </summary>
        private int respondentId;


        /// <summary>
        /// ParseMessageID tries this before the message's own Message-ID.
        /// </summary>
        private string referencedMessageID = string.Empty;





        /// <summary>
        /// Created once and never reassigned here; MessageBodyParts hands out this same list, so
        /// parts are added by mutating it.
        /// </summary>
        private List<MimeMessagePart> messageBodyParts = new List<MimeMessagePart>();


        /// <summary>
        /// -1 means not yet parsed; any value above zero makes ParseMessageID return true at once
        /// without parsing again.
        /// </summary>
        private int emailTaskId = -1;


        /// <summary>
        /// Like respondentId, this is assigned as an out argument by every ParseMessageID attempt
        /// while emailTaskId is not above zero.
        /// </summary>
        private string respondenEmail = "";


        #endregion

        #region ctor

        internal MimeMessage()
            : base()
        {
        }

        #endregion
        public string MailClientId { get; set; }
        /// <summary>
        /// Email Task ID
        /// </summary>
        public int EmailTaskId
        {
            get
            {
                // Parsing on read lets the value come from a Message-ID when it was never set; a
                // set value above zero comes back unchanged because ParseMessageID stops early.
                ParseMessageID();
                return emailTaskId;
            }
            set
            {
                this.emailTaskId = value;
            }
        }

        /// <summary>
        /// Respondent ID
        /// </summary>
        public int RespondentId
        {
            get
            {
                ParseMessageID();
                return respondentId;
            }
            set
            {
                this.respondentId = value;
            }
        }

        /// <summary>
        /// Email address of the respondent derived from message-id
        /// </summary>
        public string RespondenEmail
        {
            get
            {
                ParseMessageID();
                return respondenEmail;
            }
            set
            {
                respondenEmail = value;
            }
        }

        /// <summary>
        /// Invitation Information Available
        /// </summary>
        public bool InvitationInformationAvailable
        {
            get
            {
                // True when emailTaskId is already positive or any Message-ID candidate parses;
                // reading this also fills the three tracking fields.
                return ParseMessageID();
            }
        }

        /// <summary>
        /// Only Text part of the message
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Message Body Parts
        /// </summary>
        public List<MimeMessagePart> MessageBodyParts
        {
            get
            {
                return messageBodyParts;
            }
        }

        /// <summary>
        /// Is this a Response sent back after we received a bounced message
        /// </summary>
        public bool IsBouncedResponse
        {
            get
            {
                // Three routes give true: a failed delivery action with a permanent or
                // persistent-temporary status, a spam reason containing either bounce marker, or
                // HasBounceMessage. For example, a part reporting Failed with PermanentFailure
                // returns true even when HasBounceMessage is false.
                if (DeliveryAction == MessageDeliveryAction.Failed)
                {
                    if (DeliveryStatus == MessageDeliveryStatus.PermanentFailure ||
                            DeliveryStatus == MessageDeliveryStatus.PersistentTemporaryFailure ||
                            HasBounceMessage)
                    {
                        return true;
                    }
                }

                if (!string.IsNullOrEmpty(SpamReason))
                {
                    if (SpamReason.IndexOf("ML_IS_POSSIBLE_BOUNCE") != -1 ||
                        SpamReason.IndexOf("NO_RELAYS") != -1)
                    {
                        return true;
                    }
                }

                return this.HasBounceMessage;
            }
        }

        /// <summary>
        /// Has Bounce Message
        /// </summary>
        public bool HasBounceMessage { get; set; }

        /// <summary>
        /// Is HTML Message
        /// </summary>
        public bool IsHTML
        {
            get
            {
                // A top-level text/html type counts whatever the parts are, and the comparison
                // ignores case, so TEXT/HTML also matches; otherwise a single HTML part makes the
                // whole message HTML.
                if (String.Compare(this.MimeContentType.ContentType, "text/html", true) == 0)
                {
                    return true;
                }
                else if (messageBodyParts != null && messageBodyParts.Count > 0)
                {
                    foreach (MimeMessagePart messagePart in messageBodyParts)
                    {
                        if (messagePart.IsHTMLBody)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }
        string messageBody = string.Empty;
        /// <summary>
        /// Message Body
        /// </summary>
        public string MessageBody
        {
            get
            {
                // The raw text is stored as set and decoded on every read, using the
                // transfer-encoding flags below and the charset of the top-level content type.
                return MimeEncoding.DecodeMessage(this.messageBody, IsQuotedPrintable, this.IsBase64, this.MimeContentType.Charset);
            }
            set
            {
                this.messageBody = value;
            }
        }

        /// <summary>
        /// Is Multi Part Message
        /// </summary>
        public bool IsMultiPart
        {
            get
            {
                return this.MimeContentType.IsMultiPart;
            }
        }

        /// <summary>
        /// Is Notification Message
        /// </summary>
        public bool IsNotification
        {
            get
            {
                // Any part with a notification content type is enough; the top-level type is only
                // the fallback.
                if (messageBodyParts != null && messageBodyParts.Count > 0)
                {
                    foreach (MimeMessagePart messagePart in messageBodyParts)
                    {
                        if (messagePart.MimeContentType.IsNotification)
                        {
                            return true;
                        }
                    }
                }

                return this.MimeContentType.IsNotification;
            }
        }

        /// <summary>
        /// Is Delivery Status Message
        /// </summary>
        public bool IsDeliveryStatus
        {
            get
            {
                // Same rule as IsNotification: any matching part wins before the top-level type is
                // checked.
                if (messageBodyParts != null && messageBodyParts.Count > 0)
                {
                    foreach (MimeMessagePart messagePart in messageBodyParts)
                    {
                        if (messagePart.MimeContentType.IsDeliveryStatus)
                        {
                            return true;
                        }
                    }
                }
                return this.MimeContentType.IsDeliveryStatus;
            }
        }

        /// <summary>
        /// Message Return Path
        /// </summary>
        public string ReturnPath { get; set; }

        string inReplyTo = string.Empty;

        /// <summary>
        /// In Reply To Message ID
        /// </summary>
        public string InReplyTo
        {
            get
            {
                return this.inReplyTo;
            }
            set
            {
                // The header value is not kept as given; only what MimeUtility.ExtractEmail
                // returns is stored.
                this.inReplyTo = MimeUtility.ExtractEmail(value);
            }
        }

        /// <summary>
        /// Referenced Original Message ID
        /// </summary>
        public string ReferencedMessageID
        {
            get
            {
                return referencedMessageID;
            }
            set
            {
                this.referencedMessageID = MimeUtility.ExtractEmail(value);
            }
        }

        /// <summary>
        /// Gets the original Message-ID
        /// </summary>
        /// <returns></returns>
        public string GetOriginalMessageID()
        {
            // An explicit reference wins. Next comes the first part whose content type contains
            // "message" anywhere, such as message/rfc822 or message/delivery-status, and that
            // carries a Message-ID. Only then is the message's own MessageID returned.
            if (!String.IsNullOrEmpty(this.ReferencedMessageID))
            {
                return ReferencedMessageID;
            }
            return MessageBodyParts
                .Where(part => part.MimeContentType.ContentType.IndexOf("message", StringComparison.InvariantCultureIgnoreCase) != -1 && !string.IsNullOrEmpty(part.MessageID))
                .Select(part => part.MessageID)
                .FirstOrDefault() ?? this.MessageID;
        }

        /// <summary>
        /// Spam Reason
        /// </summary>
        public string SpamReason { get; set; }

        /// <summary>
        /// Original Date
        /// </summary>
        public DateTime OriginalDate
        {
            get
            {
                DateTime _date = DateTime.MinValue;
                // Starts from the message's own date header text; for delivery-status or
                // notification messages a "  Sent:" line inside a part overrides it.
                string parseDate = this.date;
                if (this.IsDeliveryStatus || this.IsNotification)
                {
                    foreach (MimeMessagePart item in this.messageBodyParts)
                    {
                        // The marker has two leading spaces, so an unindented Sent: line does not
                        // match; the first part with a marker followed by a newline wins.
                        int index = item.Data.IndexOf("  Sent:");
                        if (index != -1)
                        {
                            // 7 is the length of the two-space marker, so the index now points
                            // just past the colon.
                            index += 7;
                            int end = item.Data.IndexOf("\n", index);
                            if (end != -1)
                            {
                                // The length stops one character short of the newline, which drops
                                // the character before it, such as the carriage return of a CRLF
                                // line; a marker with no newline after it is skipped and the scan
                                // moves on.
                                parseDate = item.Data.Substring(index, end - index - 1).Trim();
                                break;
                            }
                        }
                    }
                }

                // A trailing comment such as "(UTC)" is cut off together with the space before it,
                // and a date parsed from the shortened text is converted to local time.
                if (parseDate.IndexOf("(") != -1 && parseDate.IndexOf(")") != -1)
                {
                    parseDate = parseDate.Substring(0, parseDate.IndexOf("(") - 1);
                    if (DateTime.TryParse(parseDate, out _date))
                    {
                        if (_date != DateTime.MinValue)
                        {
                            _date = _date.ToLocalTime();
                            return _date;
                        }
                    }
                }

                // parseDate may already be the shortened text here; a date parsed on this path is
                // returned without conversion to local time.
                if (DateTime.TryParse(parseDate, out _date))
                {
                    if (_date != DateTime.MinValue)
                    {
                        return _date;
                    }
                }

                // MinValue signals that no date could be read.
                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// Message Delivery Action
        /// </summary>
        public MessageDeliveryAction DeliveryAction
        {
            get
            {
                // The first part reporting a known action decides; the top level is never
                // consulted, so a message without parts is always Unknown.
                if (messageBodyParts != null && messageBodyParts.Count > 0)
                {
                    foreach (MimeMessagePart messagePart in messageBodyParts)
                    {
                        if (messagePart.DeliveryAction != MessageDeliveryAction.Unknown)
                        {
                            return messagePart.DeliveryAction;
                        }
                    }
                }
                return MessageDeliveryAction.Unknown;
            }
        }

        /// <summary>
        /// Message Delivery Status
        /// </summary>
        public MessageDeliveryStatus DeliveryStatus
        {
            get
            {
                // As with DeliveryAction, the first part with a known status decides, and with no
                // such part the result is Unknown.
                if (messageBodyParts != null && messageBodyParts.Count > 0)
                {
                    foreach (MimeMessagePart messagePart in messageBodyParts)
                    {
                        if (messagePart.DeliveryStatus != MessageDeliveryStatus.Unknown)
                        {
                            return messagePart.DeliveryStatus;
                        }
                    }
                }
                return MessageDeliveryStatus.Unknown;
            }
        }


        /// <summary>
        /// Indicates if this message is quoted printable appopriate for the message body
        /// </summary>
        public bool IsQuotedPrintable
        {
            get
            {
                // Case-insensitive; a null encoding compares unequal, so both this flag and
                // IsBase64 are false.
                return String.Compare(this.ContentTransferEncoding, "quoted-printable", true) == 0;
            }
        }

        /// <summary>
        /// indicates if this message is base64 appopriate for the message bodu
        /// </summary>
        public bool IsBase64
        {
            get
            {
                return String.Compare(this.ContentTransferEncoding, "base64", true) == 0;
            }
        }

        public string FinalRecipient
        {
            get
            {
                // The respondent address from a parsed Message-ID wins, and reading it runs
                // ParseMessageID.
                if (!string.IsNullOrEmpty(this.RespondenEmail))
                {
                    return RespondenEmail;
                }

                if (messageBodyParts != null && messageBodyParts.Count > 0)
                {
                    foreach (MimeMessagePart messagePart in messageBodyParts)
                    {
                        // A part's To is returned only when it differs, ignoring case, from this
                        // message's to; all parts are checked for To before any FinalRecipients
                        // list is read.
                        if (!String.IsNullOrEmpty(messagePart.To) && String.Compare(this.to, messagePart.To, true) != 0)
                        {
                            return messagePart.To;
                        }
                    }
                    foreach (MimeMessagePart messagePart in messageBodyParts)
                    {
                        if (messagePart.FinalRecipients.Count > 0)
                        {
                            foreach (string finalRecipient in messagePart.FinalRecipients)
                            {
                                // Same rule for each part's FinalRecipients entries: the first
                                // non-empty one that differs from to is returned.
                                if (!string.IsNullOrEmpty(finalRecipient) && String.Compare(this.to, finalRecipient, true) != 0)
                                {
                                    return finalRecipient;
                                }
                            }
                        }
                    }
                }

                return String.Empty;
            }
        }

        #region Parse Message ID

        /// <summary>
        /// Parse MessageID
        /// </summary>
        /// <returns></returns>
        private bool ParseMessageID()
        {
            // Once a positive task id is known, parsing is skipped, so values set through the
            // setters are not overwritten after that.
            if (this.emailTaskId > 0)
            {
                return true;
            }

            // Candidates are tried in order: the referenced id, the message's own MessageID, then
            // each part's MessageID. The fields are passed as out arguments, so every failed
            // attempt still assigns them, and after a false result they hold whatever the last
            // attempt assigned.
            if (MimeUtility.ParseUniqueMessageId(referencedMessageID, out respondentId, out respondenEmail, out emailTaskId))
            {
                return true;
            }

            if (MimeUtility.ParseUniqueMessageId(this.MessageID, out respondentId, out respondenEmail, out emailTaskId))
            {
                return true;
            }

            foreach (MimeMessagePart messagePart in this.messageBodyParts)
            {
                if (MimeUtility.ParseUniqueMessageId(messagePart.MessageID, out respondentId, out respondenEmail, out emailTaskId))
                {
                    return true;
                }
            }

            return false;
        }

        #endregion
        public string GetTextMessage()
        {
            bool flag;
            // Discards the flag that says whether the chosen body is plain text.
            return this.GetTextMessage(out flag);
        }

        public string GetTextMessage(out bool isText)
        {
            string _textMessage = string.Empty;
            // Starts as true, so an empty result also reports text.
            isText = true;
            MimeMessagePart _matchedPart;

            // Text parts are preferred in this order: quoted-printable, then IsUnicode, then
            // IsASCII, then any text part, and each search takes the first match in list order.
            _matchedPart = this.MessageBodyParts.Find(
                delegate (MimeMessagePart _match)
                {
                    return _match.IsTextBody && _match.IsQuotedPrintable;
                }
            );

            if (_matchedPart != null)
            {
                _textMessage = _matchedPart.Data;
                isText = _matchedPart.IsTextBody;
            }
            else
            {
                _matchedPart = this.MessageBodyParts.Find(
                    delegate (MimeMessagePart _match)
                    {
                        return _match.IsTextBody && _match.IsUnicode;
                    }
                );

                if (_matchedPart != null)
                {
                    _textMessage = _matchedPart.Data;
                    isText = _matchedPart.IsTextBody;

                }
                else
                {
                    _matchedPart = this.MessageBodyParts.Find(
                    delegate (MimeMessagePart _match)
                    {
                        return _match.IsTextBody && _match.IsASCII;
                    }
                );

                    if (_matchedPart != null)
                    {
                        _textMessage = _matchedPart.Data;
                        isText = _matchedPart.IsTextBody;
                    }
                    else
                    {
                        _matchedPart = this.MessageBodyParts.Find(
                            delegate (MimeMessagePart _match)
                            {
                                return _match.IsTextBody;
                            }
                        );
                        if (_matchedPart != null)
                        {
                            _textMessage = _matchedPart.Data;
                            isText = _matchedPart.IsTextBody;
                        }
                        else if (!String.IsNullOrEmpty(this.MessageBody))
                        {
                            //only text part
                            _textMessage = this.MessageBody;
                            // The decoded top-level body is used when no text part exists; whether
                            // it counts as text follows IsHTML, which also looks at the parts.
                            isText = !this.IsHTML;
                        }
                        else if (this.MessageBodyParts.Count > 0)
                        {
                            // Last resort: the first part with any data, HTML or not, with isText
                            // taken from that part.
                            foreach (MimeMessagePart messagePart in this.MessageBodyParts)
                            {
                                if (!string.IsNullOrEmpty(messagePart.Data))
                                {
                                    _textMessage = messagePart.Data;
                                    isText = messagePart.IsTextBody;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            return _textMessage;
        }

        public MailMessage GetMailMessage()
        {
            try
            {
                bool bIsText;
                string textMessage = GetTextMessage(out bIsText);
                // MailMessage's constructor parses From and To as addresses and throws on empty or
                // malformed values; the catch below rethrows the exception unchanged with its
                // stack trace.
                var _mailMessage = new MailMessage(this.From, this.To, this.Subject, textMessage);
                // The body is marked HTML exactly when GetTextMessage reported a non-text choice.
                _mailMessage.IsBodyHtml = !bIsText;

                foreach (MimeMessagePart part in this.MessageBodyParts.Where(part => part.AlternateView != null))
                {
                    // A new view is built over the part's existing ContentStream object and
                    // content type, rather than adding the part's own view.
                    _mailMessage.AlternateViews.Add(new AlternateView(part.AlternateView.ContentStream, part.AlternateView.ContentType));
                }

                return _mailMessage;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
