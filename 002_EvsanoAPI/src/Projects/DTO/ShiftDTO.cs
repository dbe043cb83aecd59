/*
 * Data contract for one shift row: a weekday number, optional start and end times, change tracking
 * fields, and read-only members exposing the weekday as DayOfWeek and the times as short strings.
 */
using System;
using System.Runtime.Serialization;
using System.Web;

namespace Evsano.API.Projects.DTO
{
    [DataContract]
    public class ShiftDTO
    {

        [DataMember]
        public int RowIndex { get; set; }

        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int WeekDay { get; set; }

        /// <summary>
        /// Plain cast to System.DayOfWeek, where 0 is Sunday: WeekDay 1 gives Monday, and a number
        /// outside 0 to 6 passes through as an unnamed value.
        /// </summary>
        [DataMember]
        public DayOfWeek WeekDayEnum => (DayOfWeek)WeekDay; // Pour sérialiser l'enum

        [DataMember]
        public DateTime? StartTime { get; set; }

        [DataMember]
        public DateTime? EndTime { get; set; }

        [DataMember]
        public int? ProjectId { get; set; }

        // Pour la gestion de la modification des jours et heures du call
        [DataMember]
        public int? ModifiedBy { get; set; }

        [DataMember]
        public DateTime? Modified { get; set; }

        /// <summary>
        /// Formats only the time part with the current culture's short time pattern; a null time
        /// gives an empty string.
        /// </summary>
        [DataMember]
        public string StartTimeFormatted => StartTime.HasValue ? StartTime.Value.ToShortTimeString() : "";

        [DataMember]
        public string EndTimeFormatted => EndTime.HasValue ? EndTime.Value.ToShortTimeString() : "";
    }
}
