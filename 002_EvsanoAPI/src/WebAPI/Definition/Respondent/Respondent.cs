/*
 * Describes a survey respondent as a data contract: contact and language data, interview and call
 * dates, disposition, progress through the questionnaire, device and location, history, answers,
 * and links to external, panel, user and offline identities. Only members marked DataMember are
 * serialized, so the three request-origin strings without that mark and the CATI details under
 * IgnoreDataMember stay out of the payload.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using Evsano.API.Enums;
using Evsano.API.Responses;

namespace Evsano.API.WebAPI.Definition.Respondent
{
    [DataContract]
    public class Respondent
    {
        [DataMember]
        [Description("Unique identifier of the respondent")]
        public int Id { get; set; }

        [DataMember]
        [Description("Email of the respondent")]
        public string Email { get; set; }

        [DataMember]
        [Description("Phone of the respondent")]
        public string Phone { get; set; }

        [DataMember]
        [Description("Language code of the respondent (2 letter code - ISO 639-1:2002 - http://www.iso.org/iso/home/standards/language_codes.htm)")]
        public string Language { get; set; }

        [DataMember]
        [Description("Time Zone of the respondent")]
        public string TimeZone { get; set; }

        [DataMember]
        [Description("Date and Time of the interview")]
        public DateTime? InterviewDateTime { get; set; }

        [DataMember]
        [Description("Apointment date and time")]
        public DateTime? Appointment { get; set; }

        [DataMember]
        [Description("Disposition code for the respondent of this survey")]
        public DispositionCode? DispositionCode { get; set; }

        /// <summary>
        /// A public field rather than a property; DataMember still serializes it.
        /// </summary>
        [DataMember]
        [Description("Number of displayed answered questions")]
        public int? DisplayedAnsweredQuestionsCount;

        [DataMember]
        [Description("First answered question")]
        public string FirstAnsweredQuestion { get; set; }
        
        [DataMember]
        [Description("Last answered question")]
        public string LastAnsweredQuestion { get; set; }

        [DataMember]
        [Description("Last answered question")]
        public string LastDisplayedQuestion { get; set; }

        [DataMember]
        [Description("Last access date time of the respondent")]
        public DateTime? LastCallDate { get; set; }

        [DataMember]
        [Description("Respondent call duration in seconds")]
        public int? CallDuration { get; set; }

        /// <summary>
        /// Resolves to Device in the parent namespace Evsano.API.WebAPI.Definition, as Location
        /// does below.
        /// </summary>
        [DataMember]
        [Description("Device of the respondent")]
        public Device Device { get; set; }

        [DataMember]
        [Description("Location of the respondent")]
        public Location Location { get; set; }

        [DataMember]
        [Description("History of the respondent")]
        public IEnumerable<History> Histories { get; set; }
        
        /// <summary>
        /// Maps a block name to a matrix number; each block name appears at most once, as
        /// dictionary keys are unique.
        /// </summary>
        [DataMember]
        [Description("Current matrix by block name used to resume the respondent")]
        public IDictionary<string, int> MatrixByBlockName { get; set; }

        /// <summary>
        /// Answer entries, each holding matrices of mentions for one variable.
        /// </summary>
        [DataMember]
        [Description("List of answers")]
        public IEnumerable<Answer> Answers { get; set; }

        /// <summary>
        /// Has no DataMember, so data-contract serialization leaves it out, like Referrer and
        /// UserAgent.
        /// </summary>
        public string Host { get; set; }

        public string Referrer { get; set; }

        public string UserAgent { get; set; }

        [DataMember]
        [Description("PIN of the respondent")]
        public string Pin { get; set; }

        /// <summary>
        /// Nullable, so an absent value can be told apart from false.
        /// </summary>
        [DataMember]
        [Description("Is the respondent active")]
        public bool? Active { get; set; }

        [DataMember]
        [Description("Id of the respondent coming from an external source")]
        public string ExternalId { get; set; }

        [DataMember]
        [Description("Panelist identifier of the respondent")]
        public int? PanelistId { get; set; }

        [DataMember]
        [Description("User associated with the respondent")]
        public int? UserId { get; set; }

        [DataMember]
        [Description("Offline User Id")]
        public int? OfflineUserId { get; set; }

        [DataMember]
        [Description("Client-generated UUID to prevent duplicate respondents from mobile offline")]
        public string OfflineUUID { get; set; }

        [DataMember]
        [Description("Optional flag to determine if the respondent should be created using the specified Id")]
        public bool? CreateRespondentWithGivenId { get; set; }

        /// <summary>
        /// Excluded from serialization; holds a RespondentCatiDTO from the responses namespace.
        /// </summary>
        [IgnoreDataMember]
        public RespondentCatiDTO RespondentCati { get; set; }
    }
}
