using System;
using System.Linq;
using System.Text;

namespace Torrira.EmailManagement.Business.Protocols.Mime {
    /// <summary>
    /// Handles bracketed header values, e-mail fields and the tracking IDs put into sent messages.
    /// </summary>
    public class MimeUtility {
        /**
         * Represents all the parts the message ID is presented to
         */
        public enum MSG_ID_PART { RespondentId = 1, RespondentEmail, TaskId };

        /// <summary>
        /// Removes the brackets around the value, or a trailing semicolon.
        /// </summary>
        /// <param name="_originalValue">Value we want to remove the brackets</param>
        /// <returns>The value without brackets.</returns>
        public static string ExtractValue(string _originalValue) {

            if (_originalValue == null)
                return _originalValue;

            string displayedValue = _originalValue.Trim();

            // A trailing semicolon is handled before brackets, and only one of the two is removed.
            // For example, "<x>;" gives "<x>".
            if (displayedValue.EndsWith(";"))
                return displayedValue.Substring(0, displayedValue.Length - 1).Trim();
            else if (displayedValue.StartsWith("<") && displayedValue.EndsWith(">"))
                return displayedValue.Substring(1, displayedValue.Length -2 ).Trim();
            else
                return displayedValue;
        }

        /// <summary>
        /// Extracts the email address found between the brackets of the email field.
        /// </summary>
        /// <param name="_emailField">Value we want to remove the brackets</param>
        /// <returns>The email address, or the original value if no brackets are found.</returns>
        public static string ExtractEmail(string _emailField) {
            if (!string.IsNullOrEmpty(_emailField)) {
                var indOpen = _emailField.IndexOf("<");
                var indExd = _emailField.IndexOf(">");

                // Uses the first "<" and the first ">". If ">" comes first, the field is returned
                // unchanged.
                if ((indOpen > -1) && (indExd > indOpen)) {
                    return _emailField.Substring(indOpen+1, indExd - indOpen -1);
                }    
            }
            return _emailField;
        }

        /// <summary>
        /// Extracts the display name found between the quotes of the email field.
        /// </summary>
        /// <param name="_emailField">Value  we want to extract display name</param>
        /// <returns>The display name, or the original value if no quotes are found.</returns>
        public static string ExtractDisplayName(string _emailField) {
            if(!string.IsNullOrEmpty(_emailField)) {
                var indOpen = _emailField.IndexOf("\"");
                // With no quote, indOpen is -1 and the search starts at 0, so it also finds
                // nothing and the input is returned. A single quote also returns the input.
                var indExd = _emailField.IndexOf("\"", indOpen + 1);

                if ((indOpen > -1) && (indExd > indOpen)) {
                    return _emailField.Substring(indOpen + 1, indExd - indOpen - 1);
                }
            }

            return _emailField;
        }

        /// <summary>
        /// <para> Generates a unique message id that will be encoded in the message data in order to track the message flow..</para>
        /// <para>The format of the ID includes:</para>
        /// <para> - encoded date (up to miliseconds).</para>
        /// <para> - respondent id.</para>
        /// <para> - hex encoding of the email.</para>
        /// <para> - email task id.</para>
        /// </summary>
        /// <param name="emailTaskId"></param>
        /// <param name="repondentId"></param>
        /// <param name="recipientEmail"></param>
        /// <returns>The generated message ID.</returns>
        public static string GenerateUniqueMessageId(int emailTaskId, int repondentId, string recipientEmail)
        {
            string messageId = string.Empty;

            var format = "<{0}.{1}.{2}.{3}@>";
            // Millisecond local time. Two IDs built in the same millisecond for the same
            // respondent, address and task are identical.
            var occurenceId = DateTime.Now.ToString("yyyyMMddHHmmssfff");

                // Each address byte becomes two hex digits, so "a@b" gives "614062".
                var emailAddressHexed = BitConverter.ToString(Encoding.Default.GetBytes(recipientEmail)).Replace("-", "");
                messageId = string.Format(format, occurenceId, repondentId, emailAddressHexed, emailTaskId);

            // 78 is the header line-length limit. The prefix is 15 characters, and for respondent
            // 42 and task 7 the rest is 26 plus the hex length. The limit is passed once the hex
            // exceeds 37 digits, that is, for addresses over 18 bytes. The ID is then rebuilt
            // without the address.
            if (("VX-Message-ID: " + messageId).Length > 78) {
                emailAddressHexed = BitConverter.ToString(Encoding.Default.GetBytes("")).Replace("-", "");
                messageId = string.Format(format, occurenceId, repondentId, emailAddressHexed, emailTaskId);
            }

            return messageId;
        }

        /// <summary>
        /// Parses the specified message ID and gets back the respondent ID, email and task ID.
        /// </summary>
        /// <param name="messageId">Message ID to parse.</param>
        /// <param name="id">Respondent ID.</param>
        /// <param name="email">Respondent email.</param>
        /// <param name="taskId">Email task ID.</param>
        public static bool ParseUniqueMessageId(string messageId, out int id, out string email, out int taskId)
        {
            id = 0;
            email = null;
            taskId = 0;

            try
            {
                // Both separators must be present before Substring and Split run.
                if (!string.IsNullOrEmpty(messageId) && (messageId.IndexOf("@") != -1) && (messageId.IndexOf(".") != -1))
                {
                	string basicMessageId = ExtractValue(messageId);
	                basicMessageId = basicMessageId.Substring(0, basicMessageId.IndexOf("@"));
					
	                var _messageIdParts = basicMessageId.Split('.');
	
	                //! If test messages are sent through other emailing schemes, this validation might not be sufficient
                	if (_messageIdParts.Length == 4) {                   
                    	id = Convert.ToInt32(_messageIdParts[(int)MSG_ID_PART.RespondentId]);
                    
                    	// Reads the hex two digits at a time. An odd length makes Substring throw,
                    	// and the catch below then returns false.
                    	byte[] bytes = (from x in Enumerable.Range(0, _messageIdParts[(int)MSG_ID_PART.RespondentEmail].Length) where x % 2 == 0 select Convert.ToByte(_messageIdParts[(int)MSG_ID_PART.RespondentEmail].Substring(x, 2), 16)).ToArray();

                    	email = Encoding.UTF8.GetString(bytes);
                    	taskId = Convert.ToInt32(_messageIdParts[(int)MSG_ID_PART.TaskId]);

						return true;
                	}
            	}
            }
            catch { } //! Swallow

            // The out values may already be partly set when false is returned, because id is
            // assigned before later steps can fail.
            return false;
        }
    }
}
