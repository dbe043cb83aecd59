using System.Collections.Generic;
using Evsano.API.Enums;

namespace Torrira.SAT.BLL.SMS
{
    /// <summary>
    /// What Twilio tells about an SMS: the text of its error codes, the keywords a recipient
    /// replies with to stop, restart or ask for help, and the message status an error code gives.
    /// Written from its callers (the SMS sender task of 958 and the portal's Twilio webhook).
    /// </summary>
    public class TwilioStatusHandler
    {
        /// <summary>Replies that opt the sender's number out (the number joins the exclusion list).</summary>
        public static readonly string[] STOPMESSAGES = { "STOP", "STOPALL", "UNSUBSCRIBE", "CANCEL", "END", "QUIT" };

        /// <summary>Replies that opt the number in again.</summary>
        public static readonly string[] STARTMESSAGES = { "START", "YES", "UNSTOP" };

        /// <summary>Replies that ask for the help message.</summary>
        public static readonly string[] HELPMESSAGES = { "HELP", "INFO" };

        private const int INVALID_TO_NUMBER = 21211;
        private const int NOT_MOBILE_NUMBER = 21614;
        private const int UNSUBSCRIBED_RECIPIENT = 21610;
        private const int QUEUE_OVERFLOW = 30001;
        private const int ACCOUNT_SUSPENDED = 30002;
        private const int UNREACHABLE_HANDSET = 30003;
        private const int MESSAGE_BLOCKED = 30004;
        private const int UNKNOWN_HANDSET = 30005;
        private const int LANDLINE_OR_UNREACHABLE_CARRIER = 30006;
        private const int CARRIER_FILTERING = 30007;
        private const int UNKNOWN_ERROR = 30008;

        /// <summary>The reason shown for a Twilio error code; an unknown code has no entry.</summary>
        public static readonly Dictionary<int, string> TwilioSMSErrors = new Dictionary<int, string>
        {
            { INVALID_TO_NUMBER, "The recipient's phone number is not valid." },
            { NOT_MOBILE_NUMBER, "The recipient's phone number is not a mobile number." },
            { UNSUBSCRIBED_RECIPIENT, "The recipient has replied STOP to this number and no longer receives its messages." },
            { QUEUE_OVERFLOW, "Too many messages were queued for this number; the message was not sent." },
            { ACCOUNT_SUSPENDED, "The sending account is suspended." },
            { UNREACHABLE_HANDSET, "The recipient's handset is switched off or out of reach." },
            { MESSAGE_BLOCKED, "The message was blocked by the recipient or the carrier." },
            { UNKNOWN_HANDSET, "The recipient's number is unknown to the carrier." },
            { LANDLINE_OR_UNREACHABLE_CARRIER, "The recipient's number is a landline or its carrier cannot be reached." },
            { CARRIER_FILTERING, "The carrier filtered the message out." },
            { UNKNOWN_ERROR, "The message could not be delivered for an unknown reason." },
        };

        /// <summary>
        /// The status of a message that failed with the given Twilio error code: opted-out
        /// recipients are Unsubscribed, blocked or filtered messages Blocked, messages the account or
        /// the queue refused Dropped, numbers that cannot receive it Bounced, any other code
        /// Undelivered; with no code at all the failure is an Error.
        /// </summary>
        public SMSMessageStatus GetSMSMessageErrorStatus(int? errorCode)
        {
            if (!errorCode.HasValue)
            {
                return SMSMessageStatus.Error;
            }

            switch (errorCode.Value)
            {
                case UNSUBSCRIBED_RECIPIENT:
                    return SMSMessageStatus.Unsubscribed;
                case MESSAGE_BLOCKED:
                case CARRIER_FILTERING:
                    return SMSMessageStatus.Blocked;
                case QUEUE_OVERFLOW:
                case ACCOUNT_SUSPENDED:
                    return SMSMessageStatus.Dropped;
                case INVALID_TO_NUMBER:
                case NOT_MOBILE_NUMBER:
                case UNREACHABLE_HANDSET:
                case UNKNOWN_HANDSET:
                case LANDLINE_OR_UNREACHABLE_CARRIER:
                    return SMSMessageStatus.Bounced;
                default:
                    return SMSMessageStatus.Undelivered;
            }
        }
    }
}
