using Evsano.API.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Evsano.API.WebAPI.Definition.Respondent
{
    /// <summary>
    /// Offline form of a respondent. Compared with Respondent, the disposition is named
    /// Disposition, location uses RespondentLocation, and Active is a plain bool, so an absent
    /// value reads as false.
    /// </summary>
    [DataContract]
    public class OfflineRespondent
    {
        /// <summary>
        /// Offline User Id
        /// </summary>
        [DataMember]
        [Description("Offline User Id")]
        public int? OfflineUserId { get; set; }

        /// <summary>
        /// CAPI User Name
        /// </summary>
        [DataMember]
        [Description("CAPI User Name")]
        public string OfflineUserName { get; set; }

        /// <summary>
        /// Client-generated UUID to prevent duplicate respondents from mobile offline
        /// </summary>
        [DataMember]
        [Description("Client-generated UUID to prevent duplicate respondents from mobile offline")]
        public string OfflineUUID { get; set; }
        
        /// <summary>
        /// Unique identifier of the respondent
        /// </summary>
        [DataMember]
        [Description("Unique identifier of the respondent")]
        public int Id { get; set; }

        /// <summary>
        /// Phone of the respondent
        /// </summary>
        [DataMember]
        [Description("Phone of the respondent")]
        public string Phone { get; set; }

        /// <summary>
        /// Language code of the respondent (2 letter code - ISO 639-1:2002 - http://www.iso.org/iso/home/standards/language_codes.htm)
        /// </summary>
        [DataMember]
        [Description("Language code of the respondent (2 letter code - ISO 639-1:2002 - http://www.iso.org/iso/home/standards/language_codes.htm)")]
        public string Language { get; set; }

        /// <summary>
        /// Email of the respondent
        /// </summary>
        [DataMember]
        [Description("Email of the respondent")]
        public string Email { get; set; }

        /// <summary>
        /// TimeZone of the respondent
        /// </summary>
        [DataMember]
        [Description("TimeZone of the respondent")]
        public string TimeZone { get; set; }

        /// <summary>
        /// Disposition code for the respondent of this survey
        /// </summary>
        [DataMember]
        [Description("Disposition code for the respondent of this survey")]
        public DispositionCode? Disposition { get; set; }

        /// <summary>
        /// Last access date time of the respondent
        /// </summary>
        [DataMember]
        [Description("Last access date time of the respondent")]
        public DateTime? LastActivity { get; set; }

        /// <summary>
        /// Date and Time of the interview
        /// </summary>
        [DataMember]
        [Description("Date and Time of the interview")]
        public DateTime? ModifiedOn { get; set; }

        /// <summary>
        /// Location of the respondent
        /// </summary>
        [DataMember]
        [Description("Location of the respondent")]
        public RespondentLocation Location { get; set; }
        
        /// <summary>
        /// PIN of the respondent
        /// </summary>
        [DataMember]
        [Description("PIN of the respondent")]
        public string Pin { get; set; }

        /// <summary>
        /// Is the respondent active
        /// </summary>
        [DataMember]
        [Description("Is the respondent active")]
        public bool Active { get; set; }
        
        /// <summary>
        /// Plain bool, so false when absent.
        /// </summary>
        [DataMember]
        [Description("Is the respondent simulated")]
        public bool Simulated { get; set; }

        /// <summary>
        /// Respondent appointment date
        /// </summary>
        [DataMember]
        [Description("Respondent appointment date")]
        public DateTime? AppointmentDate { get; set; }

        /// <summary>
        /// Last answered question
        /// </summary>
        [DataMember]
        [Description("Last answered question")]
        public string LastAnsweredQuestion { get; set; }

        /// <summary>
        /// Current matrix by block name used to resume the respondent
        /// </summary>
        [DataMember]
        [Description("Current matrix by block name used to resume the respondent")]
        public IDictionary<string, int> MatrixByBlockName { get; set; }

        /// <summary>
        /// Respondent custom columns
        /// </summary>
        [DataMember]
        [Description("Respondent custom columns")]
        public IEnumerable<OfflineRespondentColumn> Columns { get; set; }

        /// <summary>
        /// Respondent created with errors
        /// </summary>
        [DataMember]
        [Description("Respondent created with errors")]
        public bool HasErrors { get; set; }
    }
}
