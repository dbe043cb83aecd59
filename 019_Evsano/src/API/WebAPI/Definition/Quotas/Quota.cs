/*
 * Defines the quota data contracts used by the web API, checked with data-annotation attributes.
 * Quota places one quota in a stratum with its criterion, compiled logic, variables, label,
 * status, objective and frequency. Id and StratumId must lie in 0 to int.MaxValue, a non-negative
 * Objective is enforced only when a value is given, and Criterion is checked by
 * QuotaCriterionValidation. QuotaSettings carries the quota options for a survey. UserQuota
 * repeats Quota's fields with stricter rules and adds a user-level status, objective and frequency
 * beside the shared ones.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

using Evsano.API.Enums;
using Evsano.API.WebAPI.Definition.Survey.Question;
using Evsano.Model.SAT;
using Evsano.WebAPI.Attributes;

namespace Evsano.API.WebAPI.Definition.Quotas
{
    /// <summary>
    /// Definition of a Quota.
    /// </summary>
    [DataContract]
    public class Quota
    {
        /// <summary>
        /// Quota Id.
        /// </summary>
        [DataMember(IsRequired = true)]
        [Required]
        [Description("Quota Id")]
        [Range(0, int.MaxValue)]
        public int Id { get; set; }

        /// <summary>
        /// Stratum Id.
        /// </summary>
        [DataMember(IsRequired = true)]
        [Required]
        [Description("Stratum Id")]
        [Range(0, int.MaxValue)]
        public int StratumId { get; set; }

        /// <summary>
        /// Criterion.
        /// </summary>
        [DataMember]
        [QuotaCriterionValidation]
        [Description("Criterion")]
        public string Criterion { get; set; }

        /// <summary>
        /// Compiled logic.
        /// </summary>
        [DataMember]
        [Description("Compiled Logic")]
        public string CompiledLogic { get; set; }

        /// <summary>
        /// Variables used for the stratum.
        /// </summary>
        [DataMember]
        [Description("Variables used for the stratum")]
        public string[] Variables { get; set; }

        /// <summary>
        /// Label.
        /// </summary>
        [DataMember]
        [Description("Label")]
        public string Label { get; set; }

        /// <summary>
        /// Status.
        /// </summary>
        [DataMember]
        [Description("Status")]
        public QuotaStatus? Status { get; set; }

        /// <summary>
        /// Objective.
        /// </summary>
        [DataMember]
        [Description("Objective")]
        [Range(0, double.MaxValue)]
        public double? Objective { get; set; }

        /// <summary>
        /// Frequency.
        /// </summary>
        [DataMember]
        [Description("Frequency")]
        public double? Frequency { get; set; }

    }

    /// <summary>
    /// Every setting is a nullable bool or enum, so a payload can leave any option out and the
    /// object still tells "not sent" (null) apart from an explicit false. No attribute here
    /// requires or range-checks any of them.
    /// </summary>
    [DataContract]
    public class QuotaSettings
    {
        /// <summary>
        /// Null means the caller did not state whether quotas are on, which is different from
        /// false.
        /// </summary>
        [DataMember]
        [Description("Activate quotas")]
        public bool? Active { get; set; }

        /// <summary>
        /// Nullable switch that tells whether quota values are given as percentages rather than
        /// counts.
        /// </summary>
        [DataMember]
        [Description("Quotas in percent")]
        public bool? InPercent { get; set; }

        /// <summary>
        /// Nullable switch for syncing quotas with another application. Per its description,
        /// editing is then disabled in the survey tool.
        /// </summary>
        [DataMember]
        [Description("Synchronize quotas with other application. Edition will be disabled in Acuity 4 Survey.")]
        public bool? Synchronize { get; set; }

        /// <summary>
        /// Nullable choice of ClosedStrataRule for when a user stratum closes. Null leaves the rule
        /// unspecified.
        /// </summary>
        [DataMember]
        [Description("Action to take when user strata is closed.")]
        public ClosedStrataRule? ClosedUserStrataRule { get; set; }

    }

    /// <summary>
    /// Unlike Quota, Id and StratumId must be in 1 to int.MaxValue, so 0 fails validation.
    /// Criterion is also required here, and no criterion-validation attribute is applied to it.
    /// UserObjective has no Range check, while Objective still must be non-negative. The User*
    /// fields sit beside the general Status, Objective and Frequency, so both levels travel in one
    /// object.
    /// </summary>
    [DataContract]
    public class UserQuota
    {
        /// <summary>
        /// Quota Id.
        /// </summary>
        [DataMember(IsRequired = true)]
        [Required]
        [Description("Quota Id")]
        [Range(1, int.MaxValue)]
        public int Id { get; set; }

        /// <summary>
        /// Stratum Id.
        /// </summary>
        [DataMember(IsRequired = true)]
        [Required]
        [Description("Stratum Id")]
        [Range(1, int.MaxValue)]
        public int StratumId { get; set; }

        /// <summary>
        /// Criterion.
        /// </summary>
        [DataMember(IsRequired = true)]
        [Required]
        [Description("Criterion")]
        public string Criterion { get; set; }

        /// <summary>
        /// Compiled logic.
        /// </summary>
        [DataMember]
        [Description("Compiled Logic")]
        public string CompiledLogic { get; set; }

        /// <summary>
        /// Variables used for the stratum.
        /// </summary>
        [DataMember]
        [Description("Variables used for the stratum")]
        public string[] Variables { get; set; }

        /// <summary>
        /// Label.
        /// </summary>
        [DataMember]
        [Description("Label")]
        public string Label { get; set; }

        /// <summary>
        /// Status.
        /// </summary>
        [DataMember]
        [Description("Status")]
        public QuotaStatus? Status { get; set; }

        /// <summary>
        /// Objective.
        /// </summary>
        [DataMember]
        [Description("Objective")]
        [Range(0, double.MaxValue)]
        public double? Objective { get; set; }

        /// <summary>
        /// Frequency.
        /// </summary>
        [DataMember]
        [Description("Frequency")]
        public double? Frequency { get; set; }

        /// <summary>
        /// User Status.
        /// </summary>
        [DataMember]
        [Description("User Status")]
        public QuotaStatus? UserStatus { get; set; }

        /// <summary>
        /// User Objective.
        /// </summary>
        [DataMember]
        [Description("User Objective")]
        public double? UserObjective { get; set; }

        /// <summary>
        /// User Frequency.
        /// </summary>
        [DataMember]
        [Description("User Frequency")]
        public double? UserFrequency { get; set; }

    }
}
