namespace Evsano.WebAPI.Models.Definition.Integration
{
    using global::System;
    using global::System.ComponentModel;
    using global::System.Net.Http;
    using global::System.Runtime.Serialization;
    using global::System.Web;
    using Newtonsoft.Json;

    /// <summary>
    /// NPS case payload for the CRM integration. The JsonProperty names give the camelCase wire
    /// names under Newtonsoft.Json, so renaming a property leaves the wire format unchanged, but
    /// editing a JsonProperty name changes what the receiver sees. The three case categories are
    /// each enabled independently. Promoter and detractor use a single threshold each, while
    /// passive uses a min–max pair, e.g. passive 7–8 with promoter 9 and detractor 6. The
    /// per-category comment fields apply only when UseCommonFeedbackQuestion is false; otherwise
    /// CommonFeedbackQuestionComments is used. The ids and priorities are strings, so no numeric
    /// validation happens at this layer.
    /// </summary>
    [DataContract]
    public class ClientNpsData
    {
        /// <summary>
        /// NPS question score value
        /// </summary>
        [DataMember]
        [Description("NPS question score value")]
        [JsonProperty(PropertyName = "nps")]
        public int Nps { get; set; }

        /// <summary>
        /// Email of the respondent
        /// </summary>
        [DataMember]
        [Description("Email of the respondent")]
        [JsonProperty(PropertyName = "email")]
        public string Email { get; set; }

        /// <summary>
        /// Last Name of the respondent
        /// </summary>
        [DataMember]
        [Description("Last name of the respondent")]
        [JsonProperty(PropertyName = "lastName")]
        public string LastName { get; set; }

        /// <summary>
        /// Survey Id for the NPS survey
        /// </summary>
        [DataMember]
        [Description("Id of the survey")]
        [JsonProperty(PropertyName = "surveyId")]
        public string SurveyId { get; set; }

        /// <summary>
        /// Survey Name
        /// </summary>
        [DataMember]
        [Description("Name of the survey")]
        [JsonProperty(PropertyName = "surveyName")]
        public string SurveyName { get; set; }

        /// <summary>
        /// Acuity Respondent Id
        /// </summary>
        [DataMember]
        [Description("Id of the respondent")]
        [JsonProperty(PropertyName = "respondentId")]
        public string RespondentId { get; set; }

        /// <summary>
        /// NPS Question Text
        /// </summary>
        [DataMember]
        [Description("NPS question text")]
        [JsonProperty(PropertyName = "surveyQuestion")]
        public string SurveyQuestion { get; set; }

        /// <summary>
        /// Case sub-type
        /// </summary>
        [DataMember]
        [Description("Case sub-type")]
        [JsonProperty(PropertyName = "caseSubType")]
        public string CaseSubType { get; set; }

        /// <summary>
        /// Common Feedback Question feature
        /// </summary>
        [DataMember]
        [Description("Decision for using either common feedback question or multi-feedback question")]
        [JsonProperty(PropertyName = "useCommonFeedbackQuestion")]
        public bool UseCommonFeedbackQuestion { get; set; }

        /// <summary>
        /// Common feedback question comments
        /// Only if UseCommonFeedbackQuestion is true
        /// </summary>
        [DataMember]
        [Description("Comments for common feedback question")]
        [JsonProperty(PropertyName = "commonFeedbackQuestionComments")]
        public string CommonFeedbackQuestionComments { get; set; }

        /// <summary>
        /// Whether promoter NPS cases are created or not
        /// </summary>
        [DataMember]
        [Description("Check for Promoter Enabled")]
        [JsonProperty(PropertyName = "isPromoterEnabled")]
        public bool IsPromoterEnabled { get; set; }

        /// <summary>
        /// Limit for NPS to qualify as promoter
        /// </summary>
        [DataMember]
        [Description("NPS thresold value for promoter")]
        [JsonProperty(PropertyName = "promoterThreshold")]
        public int PromoterThreshold { get; set; }

        /// <summary>
        /// Case Priority value for promoter cases
        /// </summary>
        [DataMember]
        [Description("Promoter case creation priority")]
        [JsonProperty(PropertyName = "promoterCasePriority")]
        public string PromoterCasePriority { get; set; }

        /// <summary>
        /// Common feedback question comments
        /// Only if UseCommonFeedbackQuestion is false
        /// </summary>
        [DataMember]
        [Description("Comments for promoter feedback question")]
        [JsonProperty(PropertyName = "promoterQuestionComments")]
        public string PromoterQuestionComments { get; set; }

        /// <summary>
        /// Whether detractor NPS cases are created or not
        /// </summary>
        [DataMember]
        [Description("Check for Detractor Enabled")]
        [JsonProperty(PropertyName = "isDetractorEnabled")]
        public bool IsDetractorEnabled { get; set; }

        /// <summary>
        /// Limit for NPS to qualify as detractor
        /// </summary>
        [DataMember]
        [Description("NPS thresold value for detractor")]
        [JsonProperty(PropertyName = "detractorThreshold")]
        public int DetractorThreshold { get; set; }

        /// <summary>
        /// Case Priority value for detractor cases
        /// </summary>
        [DataMember]
        [Description("Detractor case creation priority")]
        [JsonProperty(PropertyName = "detractorCasePriority")]
        public string DetractorCasePriority { get; set; }

        /// <summary>
        /// Common feedback question comments
        /// Only if UseCommonFeedbackQuestion is false
        /// </summary>
        [DataMember]
        [Description("Comments for detractor feedback question")]
        [JsonProperty(PropertyName = "detractorQuestionComments")]
        public string DetractorQuestionComments { get; set; }

        /// <summary>
        /// Whether passive NPS cases are created or not
        /// </summary>
        [DataMember]
        [Description("Check for Passive Enabled")]
        [JsonProperty(PropertyName = "isPassiveEnabled")]
        public bool IsPassiveEnabled { get; set; }

        /// <summary>
        /// Min NPS for passive cases
        /// </summary>
        [DataMember]
        [Description("Min thresold value for passive")]
        [JsonProperty(PropertyName = "passiveMinThreshold")]
        public int PassiveMinThreshold { get; set; }

        /// <summary>
        /// Max NPS for passive cases
        /// </summary>
        [DataMember]
        [Description("Max thresold value for passive")]
        [JsonProperty(PropertyName = "passiveMaxThreshold")]
        public int PassiveMaxThreshold { get; set; }

        /// <summary>
        /// Case Priority value for passive cases
        /// </summary>
        [DataMember]
        [Description("Passive case creation priority")]
        [JsonProperty(PropertyName = "passiveCasePriority")]
        public string PassiveCasePriority { get; set; }

        /// <summary>
        /// Common feedback question comments
        /// Only if UseCommonFeedbackQuestion is false
        /// </summary>
        [DataMember]
        [Description("Comments for passive feedback question")]
        [JsonProperty(PropertyName = "passiveQuestionComments")]
        public string PassiveQuestionComments { get; set; }

        /// <summary>
        /// Case Type (can be the typical Case construct or some custom type)
        /// </summary>
        [DataMember]
        [Description("Indicates the type of the case")]
        [JsonProperty(PropertyName = "caseType")]
        public string CaseType { get; set; }

        /// <summary>
        /// Record Type Id for case
        /// </summary>
        [DataMember]
        [Description("RecordType Id of the case to be created")]
        [JsonProperty(PropertyName = "caseRecordTypeId")]
        public string CaseRecordTypeId { get; set; }

        /// <summary>
        /// Platform on which the case will be created
        /// Provides users a cleaner way to map insightsOS cases to the prospective platform
        /// </summary>
        [DataMember]
        [Description("Indicates the platform of the case")]
        [JsonProperty(PropertyName = "platform")]
        public string Platform { get; set; }

        /// <summary>
        /// The creation channel for the case
        /// This provides additional mapping to insightsOS cases
        /// </summary>
        [DataMember]
        [Description("Indicates the origin of the case")]
        [JsonProperty(PropertyName = "origin")]
        public string Origin { get; set; }
    }
}
