using System;
using System.Net.Mail;
using System.IO;
using System.Net.Mime;
using Torrira.Diagnostic;

namespace Torrira.EmailManagement.Business.Protocols.Mime {
    /// <summary>
    /// Wraps one part of a MIME message. The raw text is kept as received and decoded on each read.
    /// </summary>
    public class MimeMessagePart : BaseMimeMessage {
        //----- Members
        private string data;

        //----- Constructors
        internal MimeMessagePart() { }
        internal MimeMessagePart(string _data) {
            data = _data;
        }

        //----- Methods
        /// <summary>
        /// Gets MessageDeliveryStatus for Delivery Status Noification, based on status code.
        /// </summary>
        /// <returns>Message delivery status.</returns>
        public MessageDeliveryStatus DeliveryStatus {
            // Goes by the first digit of the status code: 2 means success, 4 a temporary failure
            // and 5 a permanent one. Any other prefix gives Unknown.
            get {
                if (status.StartsWith("2.")) {
                    return MessageDeliveryStatus.Success;
                }
                else if (status.StartsWith("4.")) {
                    return MessageDeliveryStatus.PersistentTemporaryFailure;
                }
                else if (status.StartsWith("5.")) {
                    return MessageDeliveryStatus.PermanentFailure;
                }

                return MessageDeliveryStatus.Unknown;
            }
        }
        /// <summary>
        /// Gets MessageDeliveryAction for Delivery Status Noification, based on action.
        /// </summary>
        /// <returns>Message delivery action.</returns>
        public MessageDeliveryAction DeliveryAction {
            get {
                // Compares case-insensitively against the enum names, so "delivered" and
                // "DELIVERED" both match.
                if (string.Compare(Action, MessageDeliveryAction.Delivered.ToString(), true) == 0) {
                    return MessageDeliveryAction.Delivered;
                }
                else if (string.Compare(Action, MessageDeliveryAction.Failed.ToString(), true) == 0) {
                    return MessageDeliveryAction.Failed;
                }

                return MessageDeliveryAction.Unknown;
            }
        }

        //----- Properties
        /// <summary>
        /// Gets or sets the message data for the current part of MIME message.
        /// </summary>
        /// <returns>Message data.</returns>
        public string Data {
            // Decodes on every read using the transfer encoding and charset. The setter stores the
            // value without encoding it.
            get {
                return MimeEncoding.DecodeMessage(data, IsQuotedPrintable, IsBase64, MimeContentType.Charset);
            }
            set {
                data = value;
            }
        }
        /// <summary>
        /// Gets whether the current part of MIME message is quoted-printable or not.
        /// </summary>
        /// <returns>True: if message is quoted-printable. False otherwise.</returns>
        public bool IsQuotedPrintable {
            get {
                return string.Compare(ContentTransferEncoding, "quoted-printable", true) == 0;
            }
        }
        /// <summary>
        /// Gets whether the current part of MIME message is Unicode or not.
        /// </summary>
        /// <returns>True: if message is Unicode. False otherwise.</returns>
        public bool IsUnicode {
            get {
                return MimeContentType.IsUnicode;
            }
        }
        /// <summary>
        /// Gets whether the current part of MIME message is ASCII or not.
        /// </summary>
        /// <returns>True: if message is ASCII. False otherwise.</returns>
        public bool IsASCII {
            get {
                return MimeContentType.IsASCII;
            }
        }
        /// <summary>
        /// Gets whether the current part of MIME message is base64 or not.
        /// </summary>
        /// <returns>True: if message is base64. False otherwise.</returns>
        public bool IsBase64 {
            get {
                // The two encoding checks are independent of each other. When neither matches, the
                // data is passed to the decoder with both flags false.
                return string.Compare(ContentTransferEncoding, "base64", true) == 0;
            }
        }
        /// <summary>
        /// Gets whether the current part of MIME message is HTML Body or not.
        /// </summary>
        /// <returns>True: if message is HTML Body. False otherwise.</returns>
        public bool IsHTMLBody {
            get {
                return MimeContentType.IsHTMLBody;
            }
        }
        /// <summary>
        /// Gets whether the current part of MIME message is Text Body or not.
        /// </summary>
        /// <returns>True: if message is Text Body. False otherwise.</returns>
        public bool IsTextBody {
            get {
                return MimeContentType.IsTextBody;
            }
        }
        /// <summary>
        /// Gets whether the current part of MIME message is attachment or not.
        /// </summary>
        /// <returns>True: if message is attachment. False otherwise.</returns>
        public bool IsAttachement {
            get {
                return string.Compare(ContentDisposition, "attachment", true) == 0;
            }
        }
        /// <summary>
        /// Gets whether the current part of MIME message is Inline Content or not.
        /// </summary>
        /// <returns>True: if message is Inline Content. False otherwise.</returns>
        public bool IsInLineContent {
            get {
                return string.Compare(ContentDisposition, "inline", true) == 0;
            }
        }
        /// <summary>
        /// Gets whether the current part of MIME message is Embedded Resource or not.
        /// </summary>
        /// <returns>True: if message is Embedded Resource. False otherwise.</returns>
        public bool IsEmbeddedResource {
            get {
                // Any part with a Content-ID counts as embedded, whatever its disposition. A part
                // can therefore be an attachment and a linked resource at once.
                return !string.IsNullOrEmpty(ContentID);
            }
        }
        /// <summary>
        /// Gets the alternate view for the current part of MIME message.
        /// </summary>
        /// <returns>An AlternateView object, or null if message is not an alternate view.</returns>
        public AlternateView AlternateView {
            get {
                // Only HTML parts become an alternate view. Plain-text bodies give null.
                if (IsHTMLBody) {
                    return AlternateView.CreateAlternateViewFromString(Data, new ContentType(MimeContentType.GetMimeContentType()));
                }
                else {
                    return null;
                }
            }
        }
        /// <summary>
        /// Gets the attachments for the current part of MIME message.
        /// </summary>
        /// <returns>An Attachment object, or null if message is not an attachement.</returns>
        public Attachment Attachment {
            get {
                try {
                    // Inline parts are also returned as attachments, not only those marked
                    // "attachment".
                    if (IsAttachement || IsInLineContent) {
                        return new Attachment(GetData(), new ContentType(MimeContentType.GetMimeContentType()));
                    }
                    else {
                        return null;
                    }
                }
                catch (Exception ex) {
                    // Building a ContentType from the header can throw. The fallback passes the
                    // raw content-type string instead. That call is not guarded, so a second
                    // failure reaches the caller.
                    Logger.Error(ex);
                    return new Attachment(GetData(), MimeContentType.ContentType);
                }
            }
        }
        /// <summary>
        /// Gets the linked resources for the current part of MIME message.
        /// </summary>
        /// <returns>A LinkedResource object, or null if message is not an embedded resource.</returns>
        public LinkedResource LinkedResource {
            get {
                if (IsEmbeddedResource) {
                    // The stream from GetData is not disposed here. The LinkedResource, like the
                    // Attachment above, takes it over.
                    var _resource = new LinkedResource(GetData(), MimeContentType.ContentType);
                    if (!string.IsNullOrEmpty(ContentID)) {
                        _resource.ContentId = ContentID;
                    }
                    return _resource;
                }
                else {
                    return null;
                }
            }
        }
        /// <summary>
        /// Returns null when the decoder returns null, and callers pass that null straight on.
        /// </summary>
        private MemoryStream GetData() {
            var bytes = MimeEncoding.DecodeAttachment(data, IsQuotedPrintable, IsBase64);
            return bytes == null ? null : new MemoryStream(bytes);
        }
    }
}
