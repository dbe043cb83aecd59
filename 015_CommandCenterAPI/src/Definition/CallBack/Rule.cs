using CommandCenter.API.Attributes;
using System;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.CallBack
{
    /// <summary>
    /// Defines the call back rule
    /// </summary>
    [DataContract]
    public class Rule
    {
        /// <summary>
        /// Gets or sets the number of the rule
        /// </summary>
        [DataMember]
        [Attributes.Column(Name = "RulNumber")]
        public int Number { get; set; }

        /// <summary>
        /// Gets or sets the new result of the rule
        /// </summary>
        [DataTableSearchable]
        [DataMember]
        [Attributes.Column(Name = "RulResult")]
        public string Result { get; set; }

        /// <summary>
        /// Gets or sets the result description
        /// </summary>
        [DataMember]
        public string ResultDescription { get; set; }

        /// <summary>
        /// Gets or sets the call back count of the rule
        /// </summary>
        [DataTableSearchable]
        [DataMember]
        [Attributes.Column(Name = "RulCount")]
        public int Count { get; set; }

        /// <summary>
        /// Gets or sets the consecutive flag of the rule
        /// </summary>
        [DataMember]
        [Attributes.Column(Name = "RulConsecutive")]
        public bool Consecutive { get; set; }

        /// <summary>
        /// Gets or sets the call back flag of the rule
        /// </summary>
        [DataMember]
        [Attributes.Column(Name = "RulCallback")]
        public bool Callback { get; set; }

        /// <summary>
        /// Gets or sets the interviewer ID of the rule
        /// </summary>
        [DataTableSearchable]
        [DataMember]
        [Attributes.Column(Name = "RulInterviewer")]
        public string Interviewer { get; set; }

        /// <summary>
        /// Gets or sets the interviewer description of the rule
        /// </summary>
        [DataMember]
        public string InterviewerDescription { get; set; }

        /// <summary>
        /// Gets or sets the delay of the rule
        /// </summary>
        [DataMember]
        [Attributes.Column(Name = "RulDelay")]
        public int Delay { get; set; }

        /// <summary>
        /// Gets or sets the unit of the rule
        /// </summary>
        [DataMember]
        [Attributes.Column(Name = "RulUnit")]
        public int? Unit { get; set; }

        /// <summary>
        /// Gets or sets the priority of the rule
        /// </summary>
        [DataMember]
        [Attributes.Column(Name = "RulPriority")]
        public int? Priority { get; set; }

        /// <summary>
        /// Gets or sets the priority type of the rule
        /// </summary>
        [DataMember]
        [Attributes.Column(Name = "RulPriorityType")]
        public int? PriorityType { get; set; }

        /// <summary>
        /// Gets or sets the waveinc flag of the rule
        /// </summary>
        [DataMember]
        [Attributes.Column(Name = "RulWaveInc")]
        public bool WaveInc { get; set; }  

        /// <summary>
        /// Gets or sets the project ID of the rule
        /// </summary>
        [DataMember]
        [Attributes.Column(Name = "ProjectId")]
        public int? ProjectId { get; set; }

        /// <summary>
        /// Gets or sets the user ID of the last person that modified this rule
        /// </summary>
        [DataMember]
        [Attributes.Column(Name = "ModifiedBy")]
        public int? ModifiedBy { get; set; }

        /// <summary>
        /// Gets or sets the last modification date 
        /// </summary>
        [DataMember]
        [Attributes.Column(Name = "Modified")]
        public DateTime? Modified { get; set; }

        /// <summary>
        /// Gets or sets the synchronize result of the rule
        /// </summary>
        [DataMember]
        [Attributes.Column(Name = "SynchResult")]
        public int SynchResult { get; set; }

        /// <summary>
        /// Gets or sets the dialing mode of the rule
        /// </summary>
        [DataMember]
        [Attributes.Column(Name = "DialingMode")]
        public int? DialingMode { get; set; }

        /// <summary>
        /// Gets or sets the restriction override flag of the rule
        /// </summary>
        [DataMember]
        [Attributes.Column(Name = "RestrictionOverride")]
        public bool RestrictionOverride { get; set; }

        /// <summary>
        /// Gets or sets the deleted flag of the rule
        /// </summary>
        [DataMember]
        [Attributes.Column(Name = "Deleted")]
        public bool Deleted { get; set; }

        /// <summary>
        /// Gets or sets the ID of the rule
        /// </summary>
        [DataMember]
        [Attributes.Column(Name = "id")]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the UploadToA4S flag of the rule
        /// </summary>
        [DataMember]
        [Attributes.Column(Name = "UploadToA4S")]
        public bool UploadToA4S { get; set; }

        /// <summary>
        /// Gets or sets the PhoneCycleingBehavior flag of the rule
        /// </summary>
        [DataMember]
        [Attributes.Column(Name = "PhoneCyclingBehavior")]
        public int PhoneCyclingBehavior { get; set; }

        /// <summary>
        /// Gets or sets the CanBeDeleted flag of the rule
        /// </summary>
        [DataMember]
        public bool CanBeDeleted { get; set; }
    }
}
