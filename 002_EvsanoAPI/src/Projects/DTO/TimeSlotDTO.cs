/*
 * Data contract for a time slot: a slot number, seven day flags, a start and end time, limits, and
 * its list of TimeSlotCounterDTO entries, plus read-only short time strings for display.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evsano.API.Projects.DTO
{
    [DataContract]
    public class TimeSlotDTO
    {
        public TimeSlotDTO()
        {
           // Starts empty, so counters can be added without a null check.
           TimeSlotCounters = new List<TimeSlotCounterDTO>();
        }

        [DataMember]
        public int Id { get; set; }
        
        [DataMember]
        public int Slot { get; set; }

        [DataMember]
        public bool Day1 { get; set; }
        
        [DataMember]
        public bool Day2 { get; set; }

        [DataMember]
        public bool Day3 { get; set; }
        
        [DataMember]
        public bool Day4 { get; set; }
        
        [DataMember]
        public bool Day5 { get; set; }
        
        [DataMember]
        public bool Day6 { get; set; }
        
        [DataMember]
        public bool Day7 { get; set; }

        /// <summary>
        /// Non-nullable, unlike ShiftDTO's times, so an unset value is DateTime.MinValue rather
        /// than null.
        /// </summary>
        [DataMember]
        public DateTime StartTime { get; set; }
        
        [DataMember]
        public DateTime EndTime { get; set; }

        [DataMember]
        public int? ProjectId { get; set; }

        [DataMember]
        public int MaxCounter { get; set; }
        
        [DataMember]
        public bool ResetOnLevelChange { get; set; }

        [DataMember]
        public int TimeSlotUsageRange { get; set; }

        [DataMember]
        public List<TimeSlotCounterDTO> TimeSlotCounters { get; set; }

        [DataMember]
        public TimeSlotCounterFullOverrideEnum TimeSlotRestrictionOverride { get; set; }
        
        /// <summary>
        ///  This variable holds the result of the SQL request that counts the time slot counters.
        /// </summary>
        [DataMember]
        public int CountTimeSlotCounters { get; set; }

        /// <summary>
        /// Uses the current culture's short time pattern on the time part only; an unset StartTime
        /// formats as midnight.
        /// </summary>
        [DataMember]
        public string StartTimeFormatted => StartTime.ToShortTimeString();
        
        [DataMember]
        public string EndTimeFormatted => EndTime.ToShortTimeString();
    }
}
