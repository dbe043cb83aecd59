using Evsano.API.Enums;
using Evsano.API.WebAPI.Definition;
using Evsano.API.WebAPI.Definition.Respondent;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net.Http;
using System.Runtime.Serialization;

namespace Evsano.WebAPI.Models.Definition.System
{
    /// <summary>
    /// Represents the data used to create or update respondents manually
    /// </summary>
    [DataContract]
    public class IsRespondentDefinition
    {
        #region General

        /// <summary>
        /// Represents the Id of the respondent
        /// </summary>
        [DataMember(IsRequired = false)]
        [Description("Unique identifier of the respondent")]
        public int Id { get; set; }

        /// <summary>
        /// Represents the Email of the respondent
        /// </summary>
        [DataMember(IsRequired = false)]
        [Description("Email of the respondent")]
        public string Email { get; set; }

        /// <summary>
        /// Represents the Phone of the respondent
        /// </summary>
        [DataMember(IsRequired = false)]
        [Description("Phone of the respondent")]
        public string Phone { get; set; }

        /// <summary>
        /// Represents the Language of the respondent
        /// </summary>
        [DataMember(IsRequired = false)]
        [Description("Language code of the respondent (2 letter code - ISO 639-1:2002 - http://www.iso.org/iso/home/standards/language_codes.htm)")]
        public string Language { get; set; }

        /// <summary>
        /// Represents the Time Zone of the respondent
        /// </summary>
        [DataMember(IsRequired = false)]
        [Description("Time Zone of the respondent")]
        public string TimeZone { get; set; }

        /// <summary>
        /// Represents the Interview Date Time of the interview
        /// </summary>
        [DataMember(IsRequired = false)]
        [Description("Date and Time of the interview")]
        public DateTime? InterviewDateTime { get; set; }

        /// <summary>
        /// Represents the Appointment Date Time of the interview
        /// </summary>
        [DataMember(IsRequired = false)]
        [Description("Apointment date and time")]
        public DateTime? Appointment { get; set; }

        /// <summary>
        /// Represents the disposition code for the respondent of this survey
        /// </summary>
        [DataMember(IsRequired = false)]
        [Description("Disposition code for the respondent of this survey")]
        public DispositionCode? DispositionCode { get; set; }

        /// <summary>
        /// The id of the first answered question
        /// </summary>
        [DataMember(IsRequired = false)]
        [Description("First answered question")]
        public string FirstAnsweredQuestion { get; set; }

        /// <summary>
        /// The id of the last answered question
        /// </summary>
        [DataMember(IsRequired = false)]
        [Description("Last answered question")]
        public string LastAnsweredQuestion { get; set; }

        /// <summary>
        /// The id of the last displayed question
        /// </summary>
        [DataMember(IsRequired = false)]
        [Description("Last displayed question")]
        public string LastDisplayedQuestion { get; set; }

        /// <summary>
        /// The number of displayed answered question
        /// </summary>
        [DataMember(IsRequired = false)]
        [Description("Number of displayed answered questions")]
        public int? DisplayedAnsweredQuestionsCount;

        /// <summary>
        /// The last access date of the respondent
        /// </summary>
        [DataMember(IsRequired = false)]
        [Description("Last access date time of the respondent")]
        public DateTime? LastCallDate { get; set; }

        /// <summary>
        /// The access duration
        /// </summary>
        [DataMember(IsRequired = false)]
        [Description("Respondent call duration in seconds")]
        public int? CallDuration { get; set; }

        /// <summary>
        /// If device definition Is specified the respondent uses an HTTP connection.
        /// </summary>
        [DataMember(IsRequired = false)]
        [Description("Device of the respondent")]
        public Device Device { get; set; }

        /// <summary>
        /// If location Is specified the respondent uses an HTTP connection.
        /// </summary>
        [DataMember(IsRequired = false)]
        [Description("Location of the respondent")]
        public Location Location { get; set; }

        /// <summary>
        /// If Histories Is specified the respondent uses an HTTP connection.
        /// </summary>
        [DataMember(IsRequired = false)]
        [Description("History of the respondent")]
        public IEnumerable<History> Histories { get; set; }

        /// <summary>
        /// Represents the current matrix by block name
        /// </summary>
        [DataMember(IsRequired = false)]
        [Description("Current matrix by block name used to resume the respondent")]
        public IDictionary<string, int> MatrixByBlockName { get; set; }

        /// <summary>
        /// Represents the Answers of the respondent for this survey
        /// </summary>
        [DataMember(IsRequired = false)]
        [Description("List of answers")]
        public IEnumerable<Answer> Answers { get; set; }

        /// <summary>
        /// Represents the HTTP Host of the respondent
        /// </summary>
        public string Host { get; set; }

        /// <summary>
        /// Represents the HTTP Referrer of the respondent
        /// </summary>
        public string Referrer { get; set; }

        /// <summary>
        /// Represents the HTTP User Agent of the respondent
        /// </summary>
        public string UserAgent { get; set; }

        /// <summary>
        /// Represents the PIN of the respondent
        /// </summary>
        [DataMember(IsRequired = false)]
        [Description("PIN of the respondent")]
        public string Pin { get; set; }

        /// <summary>
        /// Represents if the respondent is active
        /// </summary>
        [DataMember(IsRequired = false)]
        [Description("Is the respondent active")]
        public bool? Active { get; set; }


        /// <summary>
        /// Defines the Id of the respondent when isRespondent coming from an external source
        /// </summary>
        [DataMember(IsRequired = false)]
        [Description("Id of the respondent coming from an external source")]
        public string ExternalId { get; set; }


        /// <summary>
        /// Represents the panelist identifier of the isRespondent
        /// </summary>
        [DataMember(IsRequired = false)]
        [Description("Panelist identifier of the respondent")]
        public int? PanelistId { get; set; }

        /// <summary>
        /// Represents user associated to the respondent
        /// </summary>
        [DataMember(IsRequired = false)]
        [Description("User associated with the respondent")]
        public int? UserId { get; set; }

        /// <summary>
        /// A client-generated UUID to prevent duplicate respondents from mobile offline
        /// </summary>
        [DataMember(IsRequired = false)]
        [Description("Client-generated UUID to prevent duplicate respondents from mobile offline")]
        public string OfflineUUID { get; set; }

        /// <summary>
        /// Optional flag to determine if the respondent should be created using the id 
        /// specified with the parameter Id
        /// </summary>
        [DataMember(IsRequired = false)]
        [Description("Optional flag to determine if the respondent should be created using the specified Id")]
        public bool? CreateRespondentWithGivenId { get; set; }

        /// <summary>
        /// Represents the CATI information of a respondent
        /// </summary>
        [DataMember(IsRequired = false)]
        [Description("CATI defnition of the respondent")]
        public Evsano.WebAPI.Models.Definition.Respondent.RespondentCatiDefinition RespondentCati { get; set; }

        #endregion
    }
}
