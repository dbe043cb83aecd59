/*
 * Serializable recurring schedule entry: a ScheduleAction, seven day flags, a time and audit
 * fields for one project.
 */
using Evsano.API.Enums;
using System;
using System.Runtime.Serialization;

namespace Evsano.API.Projects.DTO
{
    [DataContract]
    public class ScheduleDTO
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string Label { get; set; }
        [DataMember]
        public ScheduleAction Action { get; set; }
        /// <summary>
        /// Seven independent day flags, so any combination, including none, is allowed.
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
        public DateTime Time { get; set; }
        /// <summary>
        /// Derived from Time on each read with ToShortTimeString, so the date part is dropped and
        /// the text follows the current culture.
        /// </summary>
        [DataMember]
        public string TimeFormatted { get { return Time.ToShortTimeString(); } }
        [DataMember]
        public int ProjectId { get; set; }
        [DataMember]
        public int ModifiedBy { get; set; }
        [DataMember]
        public DateTime ModifiedDate { get; set; }
    }
}
