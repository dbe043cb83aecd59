using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Evsano.API.WebAPI.Definition.Panel.Panelist
{
    /// <summary>
    /// Panelist history for a panelist
    /// </summary>
    public class PanelistHistory
    {
        // we don't need id of panelist here as it is already in url
        public PanelistHistory()
        {

        }
        /// <summary> 
        /// Index of panelist history 
        /// </summary >
        [DataMember()]
        [Required]
        [Description("Index of the activity history")]
        public int Index { get; set; }

        /// <summary>
        /// Event of panelist history
        /// </summary>
        [DataMember(IsRequired = true)]
        [Required]
        [Description("Event of the activity history")]
        public string Event { get; set; }

        /// <summary>
        /// Survey name of panelist history
        /// </summary>
        [DataMember(IsRequired = true)]
        [Required]
        [Description("Survey name of the activity history")]
        public string SurveyName { get; set; }

        /// <summary>
        /// EmailInvitationName of panelist history
        /// </summary>
        [DataMember(IsRequired = true)]
        [Required]
        [Description("Email invitation name of the activity history")]
        public string EmailInvitationName { get; set; }

        /// <summary>
        /// survey id of panelist history
        /// </summary>
        [DataMember(IsRequired = true)]
        [Required]
        [Description("Survey Id of the activity history")]
        public int SurveyId { get; set; }

        /// <summary>
        /// date of panelist history
        /// </summary>
        [DataMember()]
        [Required]
        [Description("Date of the activity history")]
        public DateTime? DateTime { get; set; }
    }
}
