/*
 * Data contract for a calendar: an optional From/To range, seven per-day flags, a time zone number
 * and a list of excluded dates.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evsano.API.Projects.DTO
{
    [DataContract]
    public class CalendarDTO
    {
        public CalendarDTO()
        {
            // Starts empty rather than null, so callers can enumerate or add at once.
            DisabledDates = new List<DisabledDatesDTO>();
        }

        /// <summary>
        /// Nullable, so a missing bound stays null instead of becoming DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? From { get; set; }
        
        [DataMember]
        public DateTime? To { get; set; }

        [DataMember]
        public int CalendarTimeZone { get; set; }

        /// <summary>
        /// Day1 to Day7 are seven independent flags; nothing here ties them to particular weekdays.
        /// </summary>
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

        [DataMember]
        public List<DisabledDatesDTO> DisabledDates { get; set; }
    }
}
