using CommandCenter.API.Attributes;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.CallBack
{
    /// <summary>
    /// Defines the time slot
    /// </summary>
    [DataContract]
    public class TimeSlot
    {
        /// <summary>
        /// Gets or sets the ID of the time slot
        /// </summary>
        [DataMember]
        [Attributes.Column(Name = "TslNumber")]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the slot of the time slot
        /// </summary>
        [DataMember]
        [Attributes.Column(Name = "TslTimeSlot")]
        public int Slot { get; set; }

        /// <summary>
        /// Gets or sets the day 1
        /// </summary>
        [DataMember]
        public bool Day1 { get; set; }

        /// <summary>
        /// Gets or sets the day 2
        /// </summary>
        [DataMember]
        public bool Day2 { get; set; }

        /// <summary>
        /// Gets or sets the day 3
        /// </summary>
        [DataMember]
        public bool Day3 { get; set; }

        /// <summary>
        /// Gets or sets the day 4
        /// </summary>
        [DataMember]
        public bool Day4 { get; set; }

        /// <summary>
        /// Gets or sets the day 5
        /// </summary>
        [DataMember]
        public bool Day5 { get; set; }

        /// <summary>
        /// Gets or sets the day 6
        /// </summary>
        [DataMember]
        public bool Day6 { get; set; }

        /// <summary>
        /// Gets or sets the day 7
        /// </summary>
        [DataMember]
        public bool Day7 { get; set; }

        /// <summary>
        /// Gets or sets the start time of the time slot
        /// </summary>
        [DataMember]
        [Attributes.Column(Name = "TslStartTime")]
        public DateTime StartTime { get; set; }

        /// <summary>
        /// Gets or sets the end time of the time slot
        /// </summary>
        [DataMember]
        [Attributes.Column(Name = "TslEndTime")]
        public DateTime EndTime { get; set; }

        /// <summary>
        /// Gets or sets the max counter
        /// </summary>
        [DataMember]
        public int MaxCounter { get; set; }

        /// <summary>
        /// Gets or sets reset counter when level changes
        /// </summary>
        [DataMember]
        public bool ResetOnLevelChange { get; set; }

        /// <summary>
        /// Gets or sets the time slot usage range 
        /// </summary>
        [DataMember]
        public int TimeSlotUsageRange { get; set; }

        /// <summary>
        /// Gets or sets the time slot usage range restriction override
        /// </summary>
        [DataMember]
        public int TimeSlotRestrictionOverride { get; set; }

        /// <summary>
        /// Gets or sets the time slot counters
        /// </summary>
        [DataMember]
        public IEnumerable<TimeSlotCounter> TimeSlotCounters { get; set; }

        /// <summary>
        /// Gets or sets the number of time slot counters
        /// </summary>
        [DataMember]
        public int CountTimeSlotCounters { get; set; }
    }
}
