using System;
using System.Web;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

using Torrira.Integrations.WordImport;
using Torrira.SAT.BLL.DataServices;

using Evsano.API.Enums;

namespace Evsano.API.WebAPI.Definition.Survey
{
    /// <summary>
    /// Definition of a survey.
    /// </summary>
    [DataContract]
    public class Survey
    {
        /// <summary>
        /// Survey Id
        /// </summary>
        [DataMember(IsRequired = false)]
        [Description("Survey Id")]
        public int Id { get; set; }

        /// <summary>
        /// Survey name
        /// </summary>
        [Required]
        [DataMember(IsRequired = true)]
        [Description("Survey name")]
        public string Name { get; set; }

        /// <summary>
        /// Survey folder id
        /// </summary>
        [DataMember(IsRequired = false)]
        [Description("Survey folder id")]
        public int FolderId { get; set; }

        /// <summary>
        /// Survey description
        /// </summary>
        [DataMember(IsRequired = false)]
        [Description("Survey description")]
        public string Description { get; set; }

        /// <summary>
        /// Survey status
        /// </summary>
        [DataMember(IsRequired = false)]
        [Description("Survey status")]
        public SurveyStatus Status { get; set; }

        /// <summary>
        /// Survey token
        /// </summary>
        [DataMember(IsRequired = false)]
        [Description("Survey token")]
        public string Token { get; set; }

        /// <summary>
        /// Survey link
        /// </summary>
        [DataMember(IsRequired = false)]
        [Description("Survey link")]
        public string Link { get; set; }

        /// <summary>
        /// Last modification date
        /// </summary>
        [DataMember]
        [Description("Last modification date")]
        public DateTime? LastModification { get; set; }

        /// <summary>
        /// When the field is omitted from a request, this stays false.
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool PendingChanges { get; set; }

        /// <summary>
        /// This is nullable, so an omitted value can be told apart from an explicit false. The bool
        /// with the same name in SurveyTemplateImport cannot make that distinction.
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool? UseS2 { get; set; }

        /// <summary>
        /// Custom properties in name/value pair
        /// </summary>
        [DataMember(IsRequired = false)]
        [Description("Custom properties in name/value pair")]
        public SurveyCustomProperty[] CustomProperties { get; set; }

        /// <summary>
        /// Survey creation date
        /// </summary>
        [DataMember]
        [Description("Survey creation date")]
        public DateTime? CreatedOn { get; set; }

    }

        /// <summary>
        /// This is a name/value pair carried in Survey.CustomProperties. Name is required. Value
        /// has no validation attributes, so it may be null or empty.
        /// </summary>
        public class SurveyCustomProperty
        {
            /// <summary>
            /// Meta data name
            /// </summary>
            [Required]
            [DataMember(IsRequired = true)]
            public string Name { get; set; }

            /// <summary>
            /// Meta data value
            /// </summary>
            public string Value { get; set; }
        }

        /// <summary>
        /// Definition of a survey used in template import.
        /// </summary>
        public class SurveyTemplateImport
        {
            #region Surveys variables

            /// <summary>
            /// Survey Id
            /// </summary>
            public int SurveyId { get; set; }

            /// <summary>
            /// Survey folder id
            /// </summary>
            public int FolderId { get; set; }

            /// <summary>
            /// Survey name
            /// </summary>
            public string Name { get; set; }

            /// <summary>
            /// Survey description
            /// </summary>
            public string Description { get; set; }

            #endregion

            #region Surveys options

            /// <summary>
            /// HttpPostedFileBase variable
            /// </summary>
            public HttpPostedFileBase QuestionnaireFile { get; set; }

            /// <summary>
            /// S2 variable
            /// </summary>
            public bool UseS2 { get; set; }

            /// <summary>
            /// Questionnaire Import mode variable
            /// </summary>
            public QuestionnaireImportMode QuestionnaireOptions { get; set; }

            /// <summary>
            /// Questionnaire Json variable
            /// </summary>
            public string QuestionnaireJSONString { get; set; }

            /// <summary>
            /// Byte variable
            /// </summary>
            public byte[] FileData { get; set; }

            /// <summary>
            /// Parent Category variable
            /// </summary>
            public int ParentCategoryId { get; set; }

            /// <summary>
            /// Image variable
            /// </summary>
            public string ImageString { get; set; }

            /// <summary>
            /// TimeToComplete variable
            /// </summary>
            public string TimeToComplete { get; set; }

            #endregion
        }
}
