/*
 * Data contracts for rule records and for copy requests on shifts, rules and extended rules, each
 * copy request carrying a ProjectId and an optional SourceId. ExtendedRuleDTO and RuleDTO store
 * several codes as raw ints and expose read-only enum projections beside them, so callers set the
 * int and read the typed value. RuleDTO also carries CsvMapping attributes that flag raw fields
 * with Export = false and give the projections column names, and its PriorityType getter
 * normalises the stored value against Priority.
 */
using System;
using System.Runtime.Serialization;
using Evsano.API.DTO;

namespace Evsano.API.Projects.DTO
{
    [DataContract]
    public class CopyShiftDTO
    {
        [DataMember]
        public int ProjectId { get; set; }
        [DataMember]
        public int? SourceId { get; set; }
    }

    [DataContract]
    public class ExtendedRuleDTO
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int Number { get; set; }

        [DataMember]
        public string Result => NewResult;

        [DataMember]
        public string NewResult { get; set; }

        [DataMember]
        public string NewResultDescription { get; set; }

        [DataMember]
        public string LifeState { get; set; }

        [DataMember]
        public string ResultsSequence { get; set; }

        [DataMember]
        public bool Callback { get; set; }

        [DataMember]
        public string Interviewer { get; set; }

        [DataMember]
        public string InterviewerDescription { get; set; }

        [DataMember]
        public int? Delay { get; set; }

        [DataMember]
        public int? Unit { get; set; }

        /// <summary>
        /// A null Unit maps to RulUnits.None; any other int is cast unchecked, so a number with no
        /// matching enum member comes through as that bare value.
        /// </summary>
        [DataMember]
        public RulUnits UnitEnum => (RulUnits)(Unit ?? (int)RulUnits.None);

        [DataMember]
        public int? Priority { get; set; }

        [DataMember]
        public int? PriorityType { get; set; }

        /// <summary>
        /// Same pattern as UnitEnum: a null PriorityType becomes RulPriorityTypes.None, otherwise
        /// the raw int is cast.
        /// </summary>
        [DataMember]
        public RulPriorityTypes PriorityTypeEnum => (RulPriorityTypes)(PriorityType ?? (int)RulPriorityTypes.None);

        [DataMember]
        public bool WaveInc { get; set; }

        [DataMember]
        public int? ProjectId { get; set; }

        [DataMember]
        public int? ModifiedBy { get; set; }

        [DataMember]
        public DateTime? Modified { get; set; }

        [DataMember]
        public int SynchResult { get; set; }

        /// <summary>
        /// SynchResult is a non-nullable int, so there is no None fallback here; an unset 0 casts
        /// to whatever SynchResults member has value 0, if any.
        /// </summary>
        [DataMember]
        public SynchResults SynchResultEnum => (SynchResults)SynchResult;

        [DataMember]
        public int? DialingMode { get; set; }

        [DataMember]
        public DialingModes DialingModeEnum => (DialingModes)(DialingMode ?? (int)DialingModes.None);

        [DataMember]
        public bool RestrictionOverride { get; set; }

        [DataMember]
        public bool Deleted { get; set; }

        [DataMember]
        public bool UploadToA4S { get; set; }

        [DataMember]
        public Int32 PhoneCyclingBehavior { get; set; }

        [DataMember]
        public PhoneCyclingBehaviorType PhoneCyclingBehaviorEnum => (PhoneCyclingBehaviorType)PhoneCyclingBehavior;
    }

    [DataContract]
    public class CopyExtendedRuleDTO
    {
        [DataMember]
        public int ProjectId { get; set; }

        [DataMember]
        public int? SourceId { get; set; }
    }

    [DataContract]
    public class InterviewerDTO
    {
        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public string Name { get; set; }
    }

    [DataContract]
    public class RuleDTO
    {
        /// <summary>
        /// Backing field for PriorityType; the getter never hands back a negative value from it.
        /// </summary>
        private int? priorityType;

        [DataMember]
        [CsvMapping(Export = false)]
        public int Id { get; set; }

        [DataMember]
        [CsvMapping(Export = false)]
        public int Number { get; set; }

        [DataMember]
        [CsvMapping(Export = false)]
        public string Result { get; set; }

        /// <summary>
        /// The CSV column named Result carries this description, while the raw Result code is
        /// marked Export = false.
        /// </summary>
        [DataMember]
        [CsvMapping(Column = "Result")]
        public string ResultDescription { get; set; }

        [DataMember]
        [CsvMapping(Column = "Frequency")]
        public int Count { get; set; }

        [DataMember]
        public bool Consecutive { get; set; } = false; //default

        [DataMember]
        public bool Callback { get; set; }

        [DataMember]
        public string Interviewer { get; set; }

        [DataMember]
        [CsvMapping(Export = false)]
        public string InterviewerDescription { get; set; }

        [DataMember]
        public int Delay { get; set; }

        [DataMember]
        [CsvMapping(Export = false)]
        public int? Unit { get; set; }

        /// <summary>
        /// Exported under the column name Unit in place of the raw int, which is marked Export =
        /// false; PriorityType, SynchResult, DialingMode and PhoneCyclingBehavior use the same
        /// split.
        /// </summary>
        [DataMember]
        [CsvMapping(Column = "Unit")]
        public RulUnits UnitEnum => (RulUnits)(Unit ?? (int)RulUnits.None);

        [DataMember]
        public int? Priority { get; set; }

        [DataMember]
        [CsvMapping(Export = false)]
        public int? PriorityType
        {
            // A positive Priority forces 0 when priorityType is null or negative; otherwise a
            // negative value becomes null and anything else is returned as stored. Examples:
            // Priority 3 with null gives 0; Priority 3 with -1 gives 0; Priority null with -1
            // gives null, because a lifted comparison against null is false; Priority 0 with 2
            // gives 2.
            get { return Priority > 0 && (!priorityType.HasValue || priorityType.Value < 0) ? new int?(0) : priorityType < 0 ? null : priorityType; }
            set { priorityType = value; }
        }

        [DataMember]
        [CsvMapping(Column = "PriorityAction")]
        public RulPriorityTypes PriorityTypeEnum => (RulPriorityTypes)(PriorityType ?? (int)RulPriorityTypes.None);

        [DataMember]
        [CsvMapping(Column = "Counter")]
        public bool WaveInc { get; set; }

        [DataMember]
        [CsvMapping(Export = false)]
        public int? ProjectId { get; set; }

        [DataMember]
        [CsvMapping(Export = false)]
        public int? ModifiedBy { get; set; }

        [DataMember]
        [CsvMapping(Export = false)]
        public DateTime? Modified { get; set; }

        [DataMember]
        [CsvMapping(Export = false)]
        public int SynchResult { get; set; }

        [DataMember]
        [CsvMapping(Column = "SynchResult")]
        public SynchResults SynchResultEnum => (SynchResults)SynchResult;

        [DataMember]
        [CsvMapping(Export = false)]
        public int? DialingMode { get; set; }

        [DataMember]
        [CsvMapping(Column = "DialingMode")]
        public DialingModes DialingModeEnum => (DialingModes)(DialingMode ?? (int)DialingModes.None);

        [DataMember]
        [CsvMapping(Column = "LiftStratumRestriction")]
        public bool RestrictionOverride { get; set; }

        [DataMember]
        [CsvMapping(Export = false)]
        public bool Deleted { get; set; }

        [DataMember]
        public bool UploadToA4S { get; set; }

        [DataMember]
        [CsvMapping(Export = false)]
        public Int32 PhoneCyclingBehavior { get; set; }

        [DataMember]
        [CsvMapping(Column = "PhoneCyclingBehavior")]
        public PhoneCyclingBehaviorType PhoneCyclingBehaviorEnum => (PhoneCyclingBehaviorType)PhoneCyclingBehavior;

        [DataMember]
        [CsvMapping(Export = false)]
        public bool CanBeDeleted { get; set; }
    }

    [DataContract]
    public class CopyRuleDTO
    {
        [DataMember]
        public int ProjectId { get; set; }

        [DataMember]
        public int? SourceId { get; set; }
    }
}
