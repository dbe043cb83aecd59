/*
 * Groups quota-related shapes: stratum criteria, criterion expressions built from indexed
 * conditions, per-interviewer quota figures and the progress of a quota calculation. The first
 * four classes carry no DataContract or DataMember attributes, unlike the last three.
 * InterviewerQuotaDTO is the only class with derived logic, turning its integer Status into a
 * QuotaStatus.
 */
using Evsano.API.Enums;
using System.Collections.Generic;
using System.Runtime.Remoting.Contexts;
using System.Runtime.Serialization;

namespace Evsano.API.Projects.DTO
{
    public class StratumCriterionDTO
    {
        public string Criterion { get; set; }
        public string Label { get; set; }
        public string Variables { get; set; }
    }

    public class StratumWizardCriterionDTO
    {
        public string Criterion { get; set; }
        public string Label { get; set; }
        public string Variables { get; set; }
        /// <summary>
        /// Nullable, so a criterion without a target quota differs from one whose quota is zero.
        /// </summary>
        public int? Quota { get; set; }
    }

    public class CriterionExpressionCC
    {
        public ConditionType ConditionType { get; set; }

        public string CustomCondition { get; set; }
     
        /// <summary>
        /// Indexed conditions combined under ConditionType, with CustomCondition as an optional
        /// free-text alternative; each Index is a plain int.
        /// </summary>
        public IList<CriterionExpressionConditionCC> Conditions { get; set; }
    }

    public class CriterionExpressionConditionCC
    {
        public int Index { get; set; }
        
        public string VariableName { get; set; }

        public Evsano.API.Enums.QuotaOperatorType Operator { get; set; }

        public string Value { get; set; } 
    }

    [DataContract]
    public class InterviewerQuotaDTO
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public int QuotaId { get; set; }
        [DataMember]
        public int Stratum { get; set; }
        [DataMember]
        public int Status { get; set; }
        [DataMember]
        public string Criterion { get; set; }
        [DataMember]
        public int ProjectQuota { get; set; }
        [DataMember]
        public int ProjectFrequency { get; set; }
        [DataMember]
        public int ProjectTodo { get; set; }
        [DataMember]
        public int InterviewerQuota { get; set; }
        [DataMember]
        public int InterviewerFrequency { get; set; }
        /// <summary>
        /// Recomputed on each read. Status is cast to a byte first, so only its low byte counts: 2
        /// gives QuotaStatus value 2, and in the default unchecked context 258 also gives 2.
        /// </summary>
        [DataMember]
        public QuotaStatus StatusEnum => (QuotaStatus)(byte)this.Status;
        [DataMember]
        public string Label { get; set; }
    }

    [DataContract]
    public class ProjectQuotaCalculationStatusDTO
    {
        [DataMember]
        public QuotaCalculationStatus Status { get; set; }

        [DataMember]
        public string Message { get; set; }

        /// <summary>
        /// A double with no range enforced here.
        /// </summary>
        [DataMember]
        public double Progress { get; set; }
    }
}
