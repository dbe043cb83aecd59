using System;
using System.Runtime.Serialization;
using CommandCenter.API.Attributes;

namespace CommandCenter.API.Definition.CallBack
{
    /// <summary>
    /// Defines an extended rule
    /// </summary>    
    [DataContract]
    public class ExtendedRule
    {
        /// <summary>
        /// Gets or sets the ID of the extended rule
        /// </summary> 
        [DataMember]
        [Attributes.Column(Name = "id")]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the number of the extended rule
        /// </summary>  
        [DataMember]
        [Attributes.Column(Name = "ExtNumber")]
        public int Number { get; set; }

        /// <summary>
        /// Gets or sets the new result of the extended rule
        /// </summary>  
        [DataTableSearchable]
        [DataMember]
        [Attributes.Column(Name = "ExtNewResult")]
        public string NewResult { get; set; }

        /// <summary>
        /// Gets or sets the new result description
        /// </summary>  
        [DataMember]
        public string NewResultDescription { get; set; }

        /// <summary>
        /// Gets or sets the life state of the extended rule
        /// </summary>  
        [DataMember]
        [Attributes.Column(Name = "ExtLifeState")]
        public string LifeState { get; set; }

        /// <summary>
        /// Gets or sets the result sequence of the extended rule
        /// </summary>  
        [DataMember]
        [Attributes.Column(Name = "ExtResultsSequence")]
        public string ResultsSequence { get; set; }

        /// <summary>
        /// Gets or sets the boolean that indicate if this extended rule is a callback
        /// </summary>  
        [DataMember]
        [Attributes.Column(Name = "ExtCallback")]
        public bool Callback { get; set; }

        /// <summary>
        /// Gets or sets the interviewer of the extended rule
        /// </summary>  
        [DataMember]
        [Attributes.Column(Name = "ExtInterviewer")]
        public string Interviewer { get; set; }

        /// <summary>
        /// Gets or sets the interviewer description of the extended rule
        /// </summary>  
        [DataTableSearchable]
        [DataMember]
        public string InterviewerDescription { get; set; }

        /// <summary>
        /// Gets or sets the delay of the extended rule
        /// </summary>  
        [DataMember]
        [Attributes.Column(Name = "ExtDelay")]
        public int? Delay { get; set; }

        /// <summary>
        /// Gets or sets the unit of the extended rule
        /// </summary>  
        [DataMember]
        [Attributes.Column(Name = "ExtUnit")]
        public int? Unit { get; set; }

        /// <summary>
        /// Gets or sets the priority of the extended rule
        /// </summary>  
        [DataMember]
        [Attributes.Column(Name = "ExtPriority")]
        public int? Priority { get; set; }

        /// <summary>
        /// Gets or sets the priority type of the extended rule
        /// </summary>  
        [DataMember]
        [Attributes.Column(Name = "ExtPriorityType")]
        public int? PriorityType { get; set; }

        /// <summary>
        /// Gets or sets the waveinc flag of the extended rule
        /// </summary>  
        [DataMember]
        [Attributes.Column(Name = "ExtWaveInc")]
        public bool WaveInc { get; set; }

        /// <summary>
        /// Gets or sets the project ID of the extended rule
        /// </summary>  
        [DataMember]
        [Attributes.Column(Name = "ProjectId")]
        public int? ProjectId { get; set; }

        /// <summary>
        /// Gets or sets the user ID of the last person that modified this extended rule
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
        /// Gets or sets the synchronize result of the extended rule
        /// </summary>  
        [DataMember]
        [Attributes.Column(Name = "SynchResult")]
        public int SynchResult { get; set; }

        /// <summary>
        /// Gets or sets the dialing mode of the extended rule
        /// </summary>  
        [DataMember]
        [Attributes.Column(Name = "DialingMode")]
        public int? DialingMode { get; set; }

        /// <summary>
        /// Gets or sets the restriction override flag of the extended rule
        /// </summary>  
        [DataMember]
        [Attributes.Column(Name = "RestrictionOverride")]
        public bool RestrictionOverride { get; set; }
        
        /// <summary>
        /// Gets or sets the deleted flag, meaning this extended rule is deleted
        /// </summary>  
        [DataMember]
        [Attributes.Column(Name = "Deleted")]
        public bool Deleted { get; set; }

        /// <summary>
        /// Gets or sets the uploadToA4S flag
        /// </summary>  
        [DataMember]
        [Attributes.Column(Name = "UploadToA4S")]
        public bool UploadToA4S { get; set; }

        /// <summary>
        /// Gets or sets the Phone cycling behavior
        /// </summary>  
        [DataMember]
        [Attributes.Column(Name = "PhoneCyclingBehavior")]
        public int PhoneCyclingBehavior { get; set; }
    }
}
