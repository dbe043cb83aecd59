using Evsano.API.Enums;
using Evsano.API.WebAPI.Definition.Survey;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Evsano.API.WebAPI.Definition.Panel.Panelist
{
    /// <summary>
    /// PanelistSurvey
    /// </summary>
    public class PanelistSurvey
    {
        /// <summary>
        /// Panelist ID
        /// </summary>
        [DataMember(IsRequired = true)]
        [Required]
        [Description("Id of the panelist")]
        public int PanelistId { get; set; }

        /// <summary>
        /// Survey ID
        /// </summary>
        [DataMember(IsRequired = true)]
        [Required]
        [Description("Id of the survey")]
        public int SurveyId { get; set; }

        /// <summary>
        /// Survey version
        /// </summary>
        [DataMember()]
        [Description("Version of the survey")]
        public int Version { get; set; }

        /// <summary>
        /// Survey name
        /// </summary>
        [DataMember(IsRequired = true)]
        [Required]
        [Description("Name")]
        public string Name { get; set; }

        /// <summary>
        /// Survey title
        /// </summary>
        [DataMember()]
        [Description("Title")]
        public string Title { get; set; }

        /// <summary>
        /// Description
        /// </summary>
        [DataMember()]
        [Description("Description")]
        public string Description { get; set; }

        /// <summary>
        /// Survey state
        /// </summary>
        [DataMember()]
        [Description("Survey active state")]
        public bool Active { get; set; }

        /// <summary>
        /// Number of point for the panel member
        /// </summary>
        [DataMember()]
        [Description("Number of points for answering the survey")]
        public int Points { get; set; }

        /// <summary>
        /// Last disposition code of the panelist for the survey
        /// </summary>
        [DataMember()]
        [Description("Last disposition code for the panelist of this survey")]
        public DispositionCode? LastDispositionCode { get; set; }

        /// <summary>
        /// Last survey access of the panelist
        /// </summary>
        [DataMember()]
        [Description("Last survey access for the panelist")]
        public DateTime? LastAccess { get; set; }

        /// <summary>
        /// Last modification date
        /// </summary>
        [DataMember()]
        [Description("Last modification date")]
        public DateTime? LastModification { get; set; }

        /// <summary>
        /// State of the respondent in the survey
        /// </summary>
        [DataMember()]
        [Description("Respondent is active in the survey")]
        public bool RespondentIsActive { get; set; }

        /// <summary>
        /// the survey's custom properties if they exists
        /// </summary>
        /// <value name="SurveyName">This json is an example, you can add as many properties as you want</value>
        [DataMember(IsRequired = false)]
        [Description("Custom properties in name/value pair")]
        public SurveyCustomProperty[] CustomProperties { get; set; }
    }
}
