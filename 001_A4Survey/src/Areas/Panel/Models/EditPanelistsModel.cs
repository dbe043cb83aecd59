/*
 * Collects the outcome of a panelist update file: the CSV separator, the import id, the updated
 * count, and one counter per kind of row error. SetErrorMessage is the single entry point for
 * errors. It increments the matching counter and keeps only the first message text per error kind,
 * which GetErrorMessage and HasErrors then read.
 */
using Evsano.API.Panel;
using System.Collections.Generic;
using System.Linq;

namespace A4Survey.Areas.Panel.Models
{
    public class EditPanelistsModel
    {
        #region Constructors
        /// <summary>
        /// The message list is created here so SetErrorMessage, GetErrorMessage and HasErrors can
        /// run without a null check. Separator starts as a comma.
        /// </summary>
        public EditPanelistsModel()
        {
            UpdateErrorMessages = new List<KeyValuePair<UpdatePanelistError, string>>();
            Separator = ',';
        }
        #endregion

        #region Public Properties
        public char Separator { get; set; }

        public int MaxFileSize { get; set; }

        public int ImportationId { get; set; }

        public bool FileProcessed { get; set; }

        public int UpdatedPanelists { get; set; }

        public int UnknownPanelistErrors { get; set; }

        public int MissingColumnErrors { get; set; }

        public int InvalidLanguageErrors { get; set; }

        public int InvalidTimeZoneErrors { get; set; }

        public int InvalidValueErrors { get; set; }

        public int InvalidEmailErrors { get; set; }

        public int InvalidPhoneErrors { get; set; }

        public List<KeyValuePair<UpdatePanelistError, string>> UpdateErrorMessages { get; set; }

        /// <summary>
        /// Every call bumps one counter, but only the first message of each kind is stored.
        /// Example: three InvalidEmail rows give InvalidEmailErrors = 3 and one list entry. A kind
        /// not listed in the switch adds a message but changes no counter.
        /// </summary>
        public void SetErrorMessage(UpdatePanelistError errorType, string message)
        {
            switch (errorType)
            {
                case UpdatePanelistError.UnknownPanelist:
                    UnknownPanelistErrors++;
                    break;
                case UpdatePanelistError.MissingColumn:
                    MissingColumnErrors++;
                    break;
                case UpdatePanelistError.InvalidLanguage:
                    InvalidLanguageErrors++;
                    break;
                case UpdatePanelistError.InvalidTimeZone:
                    InvalidTimeZoneErrors++;
                    break;
                case UpdatePanelistError.InvalidValue:
                    InvalidValueErrors++;
                    break;
                case UpdatePanelistError.InvalidEmail:
                    InvalidEmailErrors++;
                    break;
                case UpdatePanelistError.InvalidPhone:
                    InvalidPhoneErrors++;
                    break;
            }

            if (!UpdateErrorMessages.Any(x => x.Key == errorType))
            {
                UpdateErrorMessages.Add(new KeyValuePair<UpdatePanelistError, string>(errorType, message));
            }
        }

        public string GetErrorMessage(UpdatePanelistError errorType)
        {
            // The pair is cast to a nullable before FirstOrDefault, so "no entry" comes back as
            // null instead of a default pair with an empty key.
            KeyValuePair<UpdatePanelistError, string>? message = UpdateErrorMessages
                .Where(x => x.Key == errorType)
                .Select(x => (KeyValuePair<UpdatePanelistError, string>?)x)
                .FirstOrDefault();

            if (message == null)
            {
                // An error kind that never occurred gives an empty string, not null.
                return string.Empty;
            }

            return message.Value.Value;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// This reads the message list, not the counters. Since SetErrorMessage adds an entry for
        /// each new kind, any recorded error makes this true.
        /// </summary>
        public bool HasErrors
        {
            get
            {
                return UpdateErrorMessages.Count > 0;
            }
        }
        #endregion
    }
}
