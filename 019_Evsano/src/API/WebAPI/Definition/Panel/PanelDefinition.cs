using System;
using System.Linq;
using System.ComponentModel;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

using Evsano.API.Enums;

namespace Evsano.API.WebAPI.Definition.Panel
{
    #region Definition

    /// <summary>
    /// Definition of a panel.
    /// </summary>
    [DataContract]
    public class PanelDefinition
    {
        /// <summary>
        /// Id of the panel.
        /// </summary>
        [DataMember]
        [Description("Id of the panel")]
        public int Id { get; set; }

        /// <summary>
        /// Name of the panel.
        /// </summary>
        [Required]
        [DataMember(IsRequired = true)]
        [Description("Name of the panel")]
        public string Name { get; set; }

        /// <summary>
        /// Description of the panel.
        /// </summary>
        [DataMember]
        [Description("Description of the panel")]
        public string Description { get; set; }

    }

    /// <summary>
    /// Definition of a panel attribute.
    /// </summary>
    [DataContract]
    public class PanelAttribute
    {
        /// <summary>
        /// Id of the attribute.
        /// </summary>
        [DataMember]
        [Description("Id of the attribute")]
        public int Id { get; set; }

        /// <summary>
        /// Name of the attribute.
        /// </summary>
        [Required]
        [DataMember(IsRequired = true)]
        [Description("Name of the attribute")]
        public string Name { get; set; }

        /// <summary>
        /// Type of the attribute.
        /// </summary>
        [DataMember]
        [Description("Type of the attribute")]
        public Evsano.API.Panel.AttributeType Type { get; set; }

        /// <summary>
        /// Allow update from import flag.
        /// </summary>
        [DataMember]
        [Description("Allow update from import flag")]
        public bool ImportMergeAllowed { get; set; }

        /// <summary>
        /// Allow anonymization flag.
        /// </summary>
        [DataMember]
        [Description("Allow anonymization flag")]
        public bool IsAnonymizable { get; set; }

        /// <summary>
        /// Is required flag.
        /// </summary>
        [DataMember]
        [Description("Is required flag")]
        public bool IsRequired { get; set; }

        /// <summary>
        /// Enable auto update of the attribute.
        /// </summary>
        [DataMember]
        [Description("Enable auto update of the attribute")]
        public bool EnableAutoUpdate { get; set; }

        /// <summary>
        /// List of picklist attribute.
        /// </summary>
        [DataMember]
        [Description("List of picklist attribute")]
        public List<PickListField> PickListFields { get; set; }

        /// <summary>
        /// Serialize the picklist fields to formatted string
        /// </summary>
        /// <returns></returns>
        public string GetSerializedPickListFields()
        {
            // An empty string is returned when PickListFields is null or has no items.
            string str = string.Empty;

            if (this.PickListFields != null && this.PickListFields.Count() > 0)
            {
                // Entries are joined with "|". A label is appended after ":" only when it is
                // neither null nor empty. For example, Value "1" with Label "Yes" and Value "2"
                // with no label give "1:Yes|2". Values or labels that themselves contain "|" or
                // ":" are written as they are.
                str = String.Join("|", this.PickListFields.Select(x => x.Value + (!string.IsNullOrEmpty(x.Label) ? ":" + x.Label : "")));
            }

            return str;
        }

    }

    /// <summary>
    /// This is one entry of PanelAttribute.PickListFields. Value is required and Label is optional.
    /// GetSerializedPickListFields omits an empty label.
    /// </summary>
    [DataContract]
    public class PickListField
    {
        /// <summary>
        /// Value of picklist attribute.
        /// </summary>
        [Required]
        [DataMember(IsRequired = true)]
        [Description("Value of picklist attribute")]
        public string Value { get; set; }

        /// <summary>
        /// Label of picklist attribute.
        /// </summary>
        [DataMember]
        [Description("Label of picklist attribute")]
        public string Label { get; set; }

    }
    /// <summary>
    /// Definition of a panel group.
    /// </summary>
    [DataContract]
    public class PanelGroup
    {
        /// <summary>
        /// Id of the group.
        /// </summary>
        [DataMember]
        [Description("Id of the group")]
        public int Id { get; set; }

        /// <summary>
        /// Name of the group.
        /// </summary>
        [Required]
        [DataMember(IsRequired = true)]
        [Description("Name of the group")]
        public string Name { get; set; }

        /// <summary>
        /// Description of the group.
        /// </summary>
        [DataMember]
        [Description("Description of the group")]
        public string Description { get; set; }

    }

    /// <summary>
    /// Definition of a filter condition used by Panelist Attribute filter.
    /// </summary>
    [DataContract]
    public class PanelistAttributeFilterCondition : IValidatableObject
    {
        /// <summary>
        /// Name of the attribute.
        /// </summary>
        [Required]
        [DataMember(IsRequired = true)]
        [Description("Name of the attribute")]
        public string Name { get; set; }

        /// <summary>
        /// Value to compare the attribute with.
        /// </summary>
        [DataMember]
        [Description("Value to compare the attribute with")]
        public string Value { get; set; }

        /// <summary>
        /// Condition operator.
        /// </summary>
        [Required]
        [DataMember(IsRequired = true)]
        [Description("Condition operator")]
        public OperatorType Operator { get; set; }

        #region IValidatable Interface implementation

        /// <summary>
        /// Value may be empty only for the Empty and NotEmpty operators, which test whether the
        /// attribute is present and so need nothing to compare against.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            // A null Value and an empty string are treated the same way here.
            if (string.IsNullOrEmpty(Value) && Operator != OperatorType.Empty && Operator != OperatorType.NotEmpty)
                yield return new ValidationResult("The field Value is required for PanelistAttributeFilterCondition with Operator different from Empty or NotEmpty.");
        }

        #endregion

    }

    /// <summary>
    /// Definition of a Panelist Attribute filter.
    /// </summary>
    [DataContract]
    public class PanelistAttributeFilter : IValidatableObject
    {
        /// <summary>
        /// Condition type.
        /// </summary>
        [Required]
        [DataMember(IsRequired = true)]
        [Description("Condition type")]
        public ConditionType ConditionType { get; set; }

        /// <summary>
        /// Custom condition. i.e.  (1 and 2) or (3 and 4)
        /// </summary>
        [DataMember]
        [Description("Custom condition. i.e.  (1 and 2) or (3 and 4)")]
        public string CustomCondition { get; set; }

        /// <summary>
        /// Collection of Conditions.
        /// </summary>
        [Required]
        [DataMember(IsRequired = true)]
        [Description("Collection of Conditions")]
        public List<PanelistAttributeFilterCondition> Conditions { get; set; }

        #region IValidatable Interface implementation

        /// <summary>
        /// CustomCondition is checked only for ConditionType Custom. For the other types, any
        /// CustomCondition text is not validated by this method.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            // The custom text refers to conditions by number, as in "(1 and 2) or (3 and 4)". This
            // method checks only that the text is present. It does not check that the numbers
            // match entries in Conditions.
            if (ConditionType == ConditionType.Custom && string.IsNullOrEmpty(CustomCondition))
                yield return new ValidationResult("The field CustomCondition is required for PanelistAttributeFilter with ConditionType Custom.");
        }

        #endregion

    }

        #endregion
}

namespace Evsano.API.WebAPI.Definition.Panel.Panel
{
    #region Definition

    /// <summary>
    /// Definition of Panelist survey filter.
    /// </summary>
    [DataContract]
    public class PanelistSurveyFilter : IValidatableObject
    {
        #region Constructor

        /// <summary>
        /// Dispositions and Properties start as empty arrays, because HasFilter, HasDispositions
        /// and HasProperties read their Length.
        /// </summary>
        public PanelistSurveyFilter()
        {
            this.Dispositions = Enumerable.Empty<DispositionCode>().ToArray();
            this.Properties = Enumerable.Empty<KeyValuePair<string, string>>().ToArray();
            // This property is set explicitly to false to make the default visible.
            // MatchAllProperties only changes how Properties are matched.
            this.MatchAllProperties = false;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Survey active.
        /// </summary>
        [DataMember(IsRequired = false)]
        [Description("Survey active")]
        public bool? Active { get; set; }

        /// <summary>
        /// Earliest access date of the survey.
        /// </summary>
        [DataMember(IsRequired = false)]
        [Description("Earliest access date of the survey")]
        public DateTime? MinAccessDate { get; set; }

        /// <summary>
        /// Latest access date of the survey.
        /// </summary>
        [DataMember(IsRequired = false)]
        [Description("Latest access date of the survey")]
        public DateTime? MaxAccessDate { get; set; }

        /// <summary>
        /// List of disposition codes. 
        /// </summary>
        [DataMember(IsRequired = false)]
        [Description("List of disposition codes")]
        public DispositionCode[] Dispositions { get; set; }

        /// <summary>
        /// List of customer survey properties by Key and Value.<br/> Ex of use: Properties: [ { 'Key': 'Custom', 'Value': 'MyValue' } ] 
        /// </summary>
        [DataMember(IsRequired = false)]
        [Description("List of customer survey properties by Key and Value.<br/> Ex of use: Properties: [ { 'Key': 'Custom', 'Value': 'MyValue' } ] ")]
        public KeyValuePair<string, string>[] Properties { get; set; }

        /// <summary>
        /// All properties provided must pass the truth test.
        /// </summary>
        [DataMember(IsRequired = false)]
        [Description("All properties provided must pass the truth test")]
        public bool MatchAllProperties { get; set; }

        /// <summary>
        /// Respondent active status for the survey.
        /// True returns only surveys where the respondent is active.
        /// False returns only surveys where the respondent is inactive.
        /// NULL does not filter surveys on respondent active status.
        /// </summary>
        [DataMember(IsRequired = false)]
        [Description("Respondent active status for the survey. True returns only surveys where the respondent is active. False returns only surveys where the respondent is inactive. NULL does not filter surveys on respondent active status.")]
        public bool? RespondentIsActive { get; set; }

        #endregion

        #region Computed Properties

        /// <summary>
        /// This is true as soon as any criterion is set. MatchAllProperties is left out because, on
        /// its own, it selects nothing. The check reads the Length of Dispositions and Properties.
        /// </summary>
        [IgnoreDataMember]
        public bool HasFilter => Active.HasValue || MinAccessDate.HasValue || MaxAccessDate.HasValue || Dispositions.Length > 0 || Properties.Length > 0 || RespondentIsActive.HasValue;

        /// <summary>
        /// A null Active makes both NeedActive and NeedInactive false, so no filtering on survey
        /// activity takes place. A value of true sets only NeedActive, and false sets only
        /// NeedInactive.
        /// </summary>
        [IgnoreDataMember]
        public bool NeedActive => Active.HasValue ? Active.Value : false;

        [IgnoreDataMember]
        public bool NeedInactive => Active.HasValue ? !Active.Value : false;

        [IgnoreDataMember]
        public bool HasMinAccessDate => MinAccessDate.HasValue;

        [IgnoreDataMember]
        public bool HasMaxAccessDate => MaxAccessDate.HasValue;

        [IgnoreDataMember]
        public bool HasDispositions => Dispositions.Length > 0;

        [IgnoreDataMember]
        public bool HasProperties => Properties.Length > 0;

        #endregion

        #region IValidatable Interface implementation

        /// <summary>
        /// This runs in addition to the attribute checks. It yields at most one error.
        /// </summary>
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext)
        {
            // With nullable DateTime, the lifted comparison is false when either side is null, so
            // a missing date never produces an error. Equal dates also pass. For example, a Max of
            // Jan 1 with a Min of Jan 2 fails.
            if (MaxAccessDate < MinAccessDate)
                yield return new ValidationResult("The field MaxAccessDate must be later or equal to a valid MinAccessDate or null.");
        }

        #endregion
    }

    #endregion
}
