/*
 * Counts the hits for one respondent in one time slot.
 */
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Respondents
{
    [DataContract]
    public class TimeSlotHit
    {
        [DataMember]
        public string RespondentId { get; set; }

        [DataMember]
        public int TimeSlot { get; set; }

        [DataMember]
        public int Counter { get; set; }
    }
}
