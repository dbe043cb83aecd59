namespace Torrira.EmailManagement.Business.Protocols.Mime
{
    /// <summary>
    /// List of known/standart header fields
    /// </summary>
    public struct MIME_HEADER_FIELD
    {
        public const string FROM = "From";
        public const string TO = "To";
        public const string SUBJECT = "Subject";
        public const string REPLY_TO = "ReplyTo";
        public const string DATE = "Date";
        public const string CC = "Cc";
        public const string MESSAGE_ID = "Message-ID";
        /// <summary>
        /// These three names match the headers the SMTP clients write on send, so they must change
        /// together.
        /// </summary>
        public const string VX_MESSAGE_ID = "VX-Message-ID";
        public const string MJ_EVENTPAYLOADDATA = "X-MJ-EventPayload";
        public const string MJ_MESSAGE_ID = "X-MJ-CustomID";
        public const string DISPOSITION_NOTIFICATION_TO = "Disposition-Notification-To";
        public const string RETURN_RECEIPT_TO = "Return-Receipt-To";
        public const string AUTO_SUBMITTED = "Auto-Submitted";
        public const string RECEIVED = "Received";
        public const string MIME_VERSION = "MIME-Version";
        public const string THREAD_TOPIC = "Thread-Topic";
        public const string THREAD_INDEX = "Thread-Index";
        public const string IN_REPLY_TO = "In-Reply-To";
        public const string REFERENCES = "References";
        public const string RETURN_PATH = "Return-Path";

        public const string CONTENT_TRANSFER_ENCODING = "Content-Transfer-Encoding";
        public const string CONTENT_DESCRIPTION = "Content-Description";
        public const string CONTENT_DISPOSITION = "Content-Disposition";
        public const string CONTENT_ID = "Content-ID";
        public const string CONTENT_LOCATION = "Content-Location";
        public const string CONTENT_TYPE = "Content-Type";
        public const string CONTENT_CLASS = "Content-Class";

        public const string FINAL_RECIPIENT = "Final-Recipient";
        public const string ORIGINAL_RECIPIENT = "Original-Recipient";
    }

    public struct MIME_HEADER_CONTENT_TYPE_FIELD
    {
        public const string NAME = "name";
        public const string FILENAME = "filename";
        public const string CHARSET = "charset";
        public const string TYPE = "type";
        public const string BOUNDARY = "boundary";
        /// <summary>
        /// MIME parts are separated by "--" plus the boundary, and the final separator also ends in
        /// "--".
        /// </summary>
        public const string BOUNDARY_DELIMITOR = "--";
        public const string REPORT_TYPE = "report-type";
    }

    public struct MIME_HEADER_DELIVERY
    {
        /// <summary>
        /// A DSN status has the form class.subject.detail, e.g. "5.1.1".
        /// </summary>
        public const string STATUS = "Status";
        public const string ACTION = "Action";
        /// <summary>
        /// Lower-case values of the DSN Action field.
        /// </summary>
        public const string ACTION_FAILED = "failed";
        public const string ACTION_DELIVERED = "delivered";
        public const string CONTENT_DIAGNOSTIC_CODE = "Diagnostic-Code";
    }

    public struct MIME_HEADER_SPAM_REASON
    {
        /// <summary>
        /// can be a bounce according to some RFC => autoreply which does not contain header field Auto-Submitted: auto-replied
        /// </summary>
        public const string ML_IS_POSSIBLE_BOUNCE = "ML_IS_POSSIBLE_BOUNCE";
        /// <summary>
        /// Received header missing, means direct delivery (direct bounce?)
        /// </summary>
        public const string NO_RELAYS = "NO_RELAYS";
    }

    public struct EXTENDED_HEADER_FIELD
    {
        public const string FAILED_RECIPIENTS = "X-Failed-Recipients";
        public const string TORRIRA_EMAIL_TASK_ID = "X-TorriraEmailTaskId";
        public const string CONFIRM_READING_TO = "X-Confirm-Reading-To";
        public const string SPAM_REASON = "X-SpamReason";
    }

    /// <summary>
    /// Marker lines that mail servers put before the copy of the original message in a bounce. They
    /// are matched as literal text, so leading spaces count.
    /// </summary>
    public struct MIME_ORIGINAL_MSG_DELIMITER
    {
        public const string QSBMF_MSG_DELIMITER = "--- Below this line is a copy of the message.";
        public const string EXIM_MSG_DELIMITER = "------ This is a copy of the message, including all the headers. ------";
        public const string START_MSG_DELIMITER = "----- Original message -----";
        public const string END_MSG_DELIMITER = "----- End of message -----";
        public const string TOP20L_MSG_DELIMITER = "   -- The header and top 20 lines of the message follows --";
    }

    /// <summary>
    /// Values of the DSN Action field; Unknown covers anything not matched.
    /// </summary>
    public enum MessageDeliveryAction
    {
        /// <summary>
        /// The message hasn't arrived at the final recipient yet. further DSNs MAY be sent.
        /// </summary>
        Delayed = 0,
        /// <summary>
        /// The message has been successfully delivered to the designated Recipient. No further DSNs will be sent.
        /// </summary>
        Delivered = 1,
        /// <summary> 
        /// the message could not be delivered to the designated Recipient. no further burther DSN will be sent.
        ///</summary> 
        Failed = 2,
        /// <summary>
        /// The message has been relayed to an external system that does not support DSNs. No further DSNs will be sent.
        /// </summary>
        Relayed = 3,
        /// <summary>
        /// The Message has been expanded into multiple addresses. No further DSNs will be sent.
        /// </summary>
        Expanded = 4,
        Unknown = 99
    }

    /// <summary>
    /// Equal to the class digit of a DSN status code, e.g. "5.1.1" gives PermanentFailure (5) and
    /// "4.4.1" gives 4.
    /// </summary>
    public enum MessageDeliveryStatus
    {
        Success = 2,
        PersistentTemporaryFailure = 4,
        PermanentFailure = 5,
        Unknown = 99
    }
}
