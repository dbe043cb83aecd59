using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Evsano.API.Entities;
using Evsano.API.Enums;

namespace Evsano.API.Responses
{
    /// <summary>
    /// Wraps the data for filtering cases list
    /// </summary>
    public class RespondentFilterDTO
    {

        /// <summary>
        /// default constructor
        /// </summary>
        public RespondentFilterDTO()
        {
            // Sub-filters and statuses start with non-null defaults so callers can read them
            // without null checks; TimeZone is not set here, so TimeZoneId throws until it is
            // assigned.
            this.LastActivity = new FilterLastActivityDTO();
            this.Offline = new FilterOfflineDTO();
            this.ExclusionList = new FilterExclusionListDTO();
            this.State = CaseStatusType.All;
            this.EmailStatus = EmailStatus.All;
            this.SMSStatus = SMSStatus.All;
            this.TerminatedSurvey = new TerminatedSurveyDTO();
            this.StartedSurvey = new StartedSurveyDTO();
            this.EmailSent = new EmailSentDTO();
            this.EmailReceived = new EmailReceivedDTO();
            this.EmailNotReceived = new EmailNotReceivedDTO();
            this.EmailNumberSent = new EmailNumberSentDTO();
            this.SMSNumberSent = new SMSNumberSentDTO();
        }

        /// <summary>
        /// Determine if this filterProperties stores undefined data
        /// </summary>
        public bool IsUndefined()
        {
            // Email, SMS, offline, exclusion and survey sub-filters are not checked, so a filter
            // that sets only those still counts as undefined.
            try
            {

                // Timezone is always filled, so we don't need to check this.
                // If ALL properties are default, this Filter is considered undefined.
                return this.ClientId == default(int) &&
                    this.SurveyId == default(int) &&
                    this.DispositionResults == null &&
                    this.Languages == null &&
                    this.Devices == null &&
                    this.Samples == null &&
                    this.Expression == null &&
                    (this.LastActivity == null ||
                        (!this.LastActivity.Begin.HasValue &&
                        !this.LastActivity.End.HasValue));
            }
            catch (Exception)
            {
                // Any exception makes the filter count as defined.
                return false;
            }
        }

        /// <summary>
        /// Filter statement entry identifier
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Client identifier
        /// </summary>
        public int ClientId { get; set; }

        /// <summary>
        /// Survey identifier
        /// </summary>
        public int SurveyId { get; set; }

        /// <summary>
        /// Disposition results
        /// </summary>
        public IEnumerable<DispositionCode> DispositionResults { get; set; }

        /// <summary>
        /// Gets or sets the status of an email distribution
        /// </summary>
        public IEnumerable<EmailInvitationStatus> EmailDistributionStatuses { get; set; }

        /// <summary>
        /// Status of distribution statuses
        /// </summary>
        public EmailStatus EmailStatus { get; set; }

        /// <summary>
        /// Status of sms distribution statuses
        /// </summary>
        public SMSStatus SMSStatus { get; set; }

        /// <summary>
        /// Interview state, ends, partials or all.
        /// </summary>
        public CaseStatusType State { get; set; }

        /// <summary>
        /// Last interview activity, start or end date.
        /// </summary>
        public FilterLastActivityDTO LastActivity { get; set; }

        /// <summary>
        /// Languages
        /// </summary>
        public IEnumerable<string> Languages { get; set; }

        /// <summary>
        /// The languages count
        /// </summary>
        public int LanguagesCount { get; set; }

        /// <summary>
        /// Devices
        /// </summary>
        public IEnumerable<DeviceType> Devices { get; set; }

        /// <summary>
        /// Samples id's
        /// </summary>
        public IEnumerable<int> Samples { get; set; }

        /// <summary>
        /// Expression
        /// </summary>
        public string Expression { get; set; }

        /// <summary>
        /// The time zone used to calculate the last activity and next run date
        /// </summary>
        [JsonIgnore]
        public TimeZoneInfo TimeZone { get; set; }

        /// <summary>
        /// The time zone used to calculate the last activity and next run date
        /// </summary>
        public string TimeZoneId
        {
            // Throws NullReferenceException when TimeZone has not been set; serializing a fresh
            // instance reaches this getter.
            get { return TimeZone.Id;  }
            // FindSystemTimeZoneById throws on null, on an id unknown to the machine and on
            // invalid time zone data, so deserialization fails for such ids.
            set { TimeZone = TimeZoneInfo.FindSystemTimeZoneById(value);  }
        }

        /// <summary>
        /// Gets or sets the TerminatedSurvey object
        /// </summary>
        public TerminatedSurveyDTO TerminatedSurvey { get; set; }

        /// <summary>
        /// Gets or sets the InitiatedSurvey object
        /// </summary>
        public StartedSurveyDTO StartedSurvey { get; set; }

        /// <summary>
        /// Gets or ses the EmailSent object.
        /// </summary>
        public EmailSentDTO EmailSent { get; set; }

        /// <summary>
        /// Gets or ses the EmailReceived object.
        /// </summary>
        public EmailReceivedDTO EmailReceived { get; set; }

        /// <summary>
        /// Gets or ses the EmailNotReceived object.
        /// </summary>
        public EmailNotReceivedDTO EmailNotReceived { get; set; }

        /// <summary>
        /// Determines if is offline survey
        /// </summary>
        public bool IsOfflineSurvey { get; set; }

        /// <summary>
        /// Determines what value is selected for the "personal data" filter while listing respondents
        /// </summary>
        public PersonalDataStatus PersonalDataStatus { get; set; }

        /// <summary>
        /// Gets or set the FilterOfflineDTO
        /// </summary>
        public FilterOfflineDTO Offline { get; set; }

        /// <summary>
        /// Gets or sets the ExclusionList
        /// </summary>
        public FilterExclusionListDTO ExclusionList { get; set; }

        /// <summary>
        /// Gets or ses the EmailNumberSent object.
        /// </summary>
        public EmailNumberSentDTO EmailNumberSent { get; set; }

        /// <summary>
        /// Gets or ses the SMSNumberSent object.
        /// </summary>
        public SMSNumberSentDTO SMSNumberSent { get; set; }
    }
}
