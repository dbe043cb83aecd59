namespace Evsano.WebAPI.Models.Definition.Panel.Panelist
{
    using API.Enums;
    using API.Panel.Enums;
    using global::System;
    using global::System.Collections.Generic;
    using global::System.ComponentModel;
    using global::System.Runtime.Serialization;

    /// <summary>
    /// Root of the panelist filter sent with an extraction. Every section is optional; a section
    /// left null deserializes as null, since none of the sections has an initializer, so consumers
    /// must check each one before use.
    /// </summary>
    [DataContract]
    public class PanelistFilterDefinition
    {
        /// <summary>
        /// Basic filter
        /// </summary>
        [Description("The basic filter")]
        [DataMember]
        public BasicFilter Basic { get; set; }

        /// <summary>
        /// Activity filter
        /// </summary>
        [Description("The Activity filter")]
        [DataMember]
        public ActivityFilter Activity { get; set; }

        /// <summary>
        /// Panelist attribute filter
        /// </summary>
        [Description("The Panelist Attribute Filter")]
        [DataMember]
        public PanelistAttributeFilterDefinition PanelistAttributes { get; set; }

        /// <summary>
        /// Survey data filter
        /// </summary>
        [Description("The Survey Data Filter")]
        [DataMember]
        public SurveyDataFilter SurveyData { get; set; }

        /// <summary>
        /// Survey assignment filter
        /// </summary>
        [Description("The Survey Assignment Filter")]
        [DataMember]
        public SurveyAssignmentFilter SurveyAssignment { get; set; }

    }

    /// <summary>
    /// Basic selection by import, group and sample ids plus exclusion parameters. None of the lists
    /// is initialized, so an omitted list arrives as null rather than as an empty list.
    /// </summary>
    [DataContract]
    public class BasicFilter
    {
        /// <summary>
        /// The list of the panelist import ids
        /// </summary>
        [Description("The List of the panelist import id's")]
        [DataMember]
        public List<int> PanelistImportIds { get; set; }

        /// <summary>
        /// The list of group ids
        /// </summary>
        [Description("The List of group id's")]
        [DataMember]
        public List<int> GroupIds { get; set; }

        /// <summary>
        /// The list of sample ids
        /// </summary>
        [Description("The List of sample id's")]
        [DataMember]
        public List<int> SampleIds { get; set; }

        /// <summary>
        /// The list of the exclusion parameters
        /// </summary>
        [Description("The List of exclusion parameters")]
        [DataMember]
        public List<API.Enums.Panel.ExclusionParameter> ExclusionParameters { get; set; }
    }

    /// <summary>
    /// Activity-based criteria. Each member is a separate optional object, so a client can set only
    /// the windows it needs and leave the rest null.
    /// </summary>
    [DataContract]
    public class ActivityFilter
    {
        /// <summary>
        /// Number of days since a panelist completed a survey
        /// </summary>
        [DataMember]
        [Description("Number of days since a panelist completed a survey")]
        public SurveyDays SurveyCompletedSince { get; set; }

        /// <summary>
        /// Number of days between the panelist being sent an email and starting a survey
        /// </summary>
        [DataMember]
        [Description("Number of days between the panelist being sent an email and starting a survey")]
        public EmailDays DaysBetweenEmailSentAndSurveyStarted { get; set; }

        /// <summary>
        /// Number of days since a panelist started a survey
        /// </summary>
        [DataMember]
        [Description("Number of days since a panelist started a survey")]
        public SurveyDays SurveyStartedSince { get; set; }

        /// <summary>
        /// Number of days since a panelist's last survey activity
        /// </summary>
        [DataMember]
        [Description("Number of days since a panelist's last survey activity")]
        public SurveyDays LastSurveyActivitySince { get; set; }

        /// <summary>
        /// Number of days an email was sent to the panelist
        /// </summary>
        [DataMember]
        [Description("Number of days since an email was sent to the panelist")]
        public EmailDays EmailSentSince { get; set; }

        #region Datetime filters

        /// <summary>
        /// Last result of a survey was
        /// </summary>
        [DataMember]
        [Description("Last result of a survey was")]
        public SurveyResult LastSurveyResult { get; set; }

        /// <summary>
        /// Date at which mail has been sent to panelist
        /// </summary>
        [DataMember]
        [Description("Date at which an email was sent to the panelist")]
        public EmailSentDate EmailSent { get; set; }

        /// <summary>
        /// Number of days since when panelist has been created
        /// </summary>
        [DataMember]
        [Description("Number of days since a panelist has been created")]
        public PanelistDays PanelistCreatedSince { get; set; }

        /// <summary>
        /// Number of days since when panelist has been confirmed
        /// </summary>
        [DataMember]
        [Description("Number of days since a panelist has been confirmed")]
        public PanelistDays PanelistConfirmedSince { get; set; }


        #endregion
    }

    /// <summary>
    /// Day window tied to a survey selection. MinDays and MaxDays are nullable here, unlike
    /// EmailDays and PanelistDays, so an omitted bound stays distinguishable from zero.
    /// </summary>
    [DataContract]
    public class SurveyDays:SurveyInfo
    {
        /// <summary>
        /// Minimum number of days
        /// </summary>
        [DataMember]
        [Description("Minimum number of days")]
        public int? MinDays { get; set; }

        /// <summary>
        /// Maximum number of days
        /// </summary>
        [DataMember]
        [Description("Maximum number of days")]
        public int? MaxDays { get; set; }
    }

    /// <summary>
    /// Day window tied to an email template. The bounds are plain ints, so an omitted bound arrives
    /// as 0 and cannot be told apart from an explicit zero.
    /// </summary>
    [DataContract]
    public class EmailDays : EmailInfo
    {
        /// <summary>
        /// Minimum number of days
        /// </summary>
        [DataMember]
        [Description("Minimum number of days")]
        public int MinDays { get; set; }

        /// <summary>
        /// Maximum number of days
        /// </summary>
        [DataMember]
        [Description("Maximum number of days")]
        public int MaxDays { get; set; }
    }
    /// <summary>
    /// Adds an email template id to the survey selection. EmailDays and EmailSentDate derive from
    /// it, so a change here alters both request shapes.
    /// </summary>
    [DataContract]
    public class EmailInfo : SurveyInfo
    {
        /// <summary>
        /// Email Template ID
        /// </summary>
        [DataMember]
        [Description("The id of the email template")]
        public int EmailTemplateId { get; set; }
    }
    /// <summary>
    /// Disposition codes combined with the inherited survey selection. The list is not initialized
    /// and arrives as null when omitted.
    /// </summary>
    [DataContract]
    public class SurveyResult : SurveyInfo
    {
        /// <summary>
        /// Disposition Codes
        /// </summary>
        [DataMember]
        [Description("The list of the Disposition Codes")]
        public List<DispositionCode> DispositionCodes { get; set; }
    }

    /// <summary>
    /// The date is a non-nullable DateTime, so an omitted value deserializes as DateTime.MinValue
    /// instead of null.
    /// </summary>
    [DataContract]
    public class EmailSentDate : EmailInfo
    {
        /// <summary>
        /// Mail Sent Date
        /// </summary>
        [DataMember]
        [Description("The email sent date")]
        public DateTime Date { get; set; }
    }

    /// <summary>
    /// Panelist age window. It does not derive from SurveyInfo, so it carries no survey selection,
    /// and omitted bounds arrive as 0.
    /// </summary>
    [DataContract]
    public class PanelistDays
    {
        /// <summary>
        /// Minimum number of days
        /// </summary>
        [DataMember]
        [Description("Minimum number of days")]
        public int MinDays { get; set; }

        /// <summary>
        /// Maximum number of days
        /// </summary>
        [DataMember]
        [Description("Maximum number of days")]
        public int MaxDays { get; set; }
    }

    /// <summary>
    /// Base for the survey-scoped filters. SurveyIds is not initialized, so an omitted list arrives
    /// as null.
    /// </summary>
    [DataContract]
    public class SurveyInfo
    {
        /// <summary>
        /// Survey Selection options
        /// </summary>
        [DataMember]
        [Description("Survey selection option")]
        public SurveySelectionOption SurveySelectionOption { get; set; }

        /// <summary>
        /// Survey Id
        /// </summary>
        [DataMember]
        [Description("The list of the survey ids")]
        public List<int> SurveyIds { get; set; }
    }


    /// <summary>
    /// CustomCondition refers to conditions by number, e.g. "(1 and 2) or (3 and 4)", so reordering
    /// Conditions changes what a given expression means.
    /// </summary>
    [DataContract]
    public class PanelistAttributeFilterDefinition
    {
        /// <summary>
        /// Condition Type (Single / Custom / All)
        /// </summary>
        [Description("Type of the condition")]
        [DataMember]
        [DefaultValue(ConditionType.Single)]
        public ConditionType ConditionType { get; set; }

        /// <summary>
        /// Custom Condition
        /// </summary>
        [Description("Custom condition. i.e.  (1 and 2) or (3 and 4)")]
        [DataMember]
        public string CustomCondition { get; set; }

        /// <summary>
        /// List of conditions
        /// </summary>
        [Description("The list of conditions for attributes filter")]
        [DataMember]
        public List<PanelistAttributeFilterConditionApi> Conditions { get; set; } = new List<PanelistAttributeFilterConditionApi>();
    }

    /// <summary>
    /// With DateAsElapsedDays false, a Date-type attribute's Value holds an absolute date. Since a
    /// bool defaults to false, omitting the flag selects that reading.
    /// </summary>
    [DataContract]
    public class PanelistAttributeFilterConditionApi
    {
        /// <summary>
        /// Attribute type
        /// </summary>
        [Description("The name of the attribute")]
        [DataMember]
        public string Attribute { get; set; }

        /// <summary>
        /// Type of the operator
        /// </summary>
        [Description("The type of the operator")]
        [DataMember]
        [DefaultValue(OperatorType.Equals)]
        public OperatorType Operator { get; set; }

        /// <summary>
        /// Value of the attribute
        /// </summary>
        [Description("The value of the attribute")]
        [DataMember]
        public string Value { get; set; }

        /// <summary>
        /// If the value of the current parameter is 'false', then for the Date type attribute, value of the parameter 'VALUE' represents the absolute date.
        /// </summary>
        [Description("If the value of the current parameter is 'false', then for the Date type attribute, " +
            "the value of the parameter 'VALUE' represents the absolute date.")]
        [DataMember]
        public bool DateAsElapsedDays { get; set; }
    }

    /// <summary>
    /// Same shape as the attribute filter. CustomCondition numbers refer to entries in Conditions,
    /// so their order matters.
    /// </summary>
    [DataContract]
    public class SurveyDataFilter
    {
        /// <summary>
        /// Condition type
        /// </summary>
        [Description("The type of the Condition")]
        [DataMember]
        [DefaultValue(ConditionType.Single)]
        public ConditionType ConditionType { get; set; }

        /// <summary>
        /// Custom condition logic
        /// </summary>
        [Description("The logic for the custom condition")]
        [DataMember]
        public string CustomCondition { get; set; }

        /// <summary>
        /// The list of survey data filter condition classes
        /// </summary>
        [Description("The list of conditions for survey data filter")]
        [DataMember]
        public List<SurveyDataFilterCondition> Conditions { get; set; } = new List<SurveyDataFilterCondition>();
    }

    /// <summary>
    /// One comparison on a variable of one survey. Value travels as a string whatever the
    /// variable's type.
    /// </summary>
    [DataContract]
    public class SurveyDataFilterCondition
    {
        /// <summary>
        /// Survey id
        /// </summary>
        [Description("The id of the survey")]
        [DataMember]
        public int SurveyId { get; set; }

        /// <summary>
        /// Variable of the survey
        /// </summary>
        [Description("The name of the variable")]
        [DataMember]
        public string VariableName { get; set; }

        /// <summary>
        /// Operator
        /// </summary>
        [Description("The type of the operator")]
        [DataMember]
        [DefaultValue(OperatorType.Equals)]
        public OperatorType Operator { get; set; }

        /// <summary>
        /// Value
        /// </summary>
        [Description("The value of the variable")]
        [DataMember]
        public string Value { get; set; }
    }

    /// <summary>
    /// Conditions starts as an empty list, so a serializer that leaves a missing member untouched
    /// yields an empty list rather than null.
    /// </summary>
    [DataContract]
    public class SurveyAssignmentFilter
    {
        /// <summary>
        /// The list of the survey assignment filter conditions
        /// </summary>
        [Description("The list of the conditions for Survey Assigmnment Filter")]
        [DataMember]
        public List<SurveyAssignmentFilterCondition> Conditions { get; set; } = new List<SurveyAssignmentFilterCondition>();
    }

    /// <summary>
    /// The defaults MustNot and Survey are only documentation metadata. An unset enum still takes
    /// its zero value, which need not match these defaults.
    /// </summary>
    [DataContract]
    public class SurveyAssignmentFilterCondition
    {
        /// <summary>
        /// Linked operator type
        /// </summary>
        [Description("The type of the panelist linked condition")]
        [DataMember]
        [DefaultValue(SurveyAssignmentFilterConditionTypes.LinkedConditionType.MustNot)]
        public SurveyAssignmentFilterConditionTypes.LinkedConditionType LinkedCondition { get; set; }

        /// <summary>
        /// Survey criteria for panelist selection (Survey / A Collection)
        /// </summary>
        [Description("The type of the survey condition")]
        [DataMember]
        [DefaultValue(SurveyAssignmentFilterConditionTypes.SurveyCondtionType.Survey)]
        public SurveyAssignmentFilterConditionTypes.SurveyCondtionType SurveyCondition { get; set; }

        /// <summary>
        /// Panelist last survey status in case survey id 0 is passed
        /// </summary>
        [Description("The type of the panelist survey status")]
        [DataMember]
        public SurveyAssignmentFilterConditionTypes.PanelistSurveyStatusType PanelistSurveyStatus { get; set; }

        /// <summary>
        /// List of selected surveys (survey ids)
        /// </summary>
        [Description("The list of the id's of the selected surveys")]
        [DataMember]
        public List<int> SelectedSurveyIds { get; set; }
    }
}
