/*
 * Data contract for one time slot counter: id, number, respondent level and maximum, all plain
 * ints that read 0 when unset.
 */
using System.Runtime.Serialization;
using System.Web;

namespace Evsano.API.Projects.DTO
{
    [DataContract]
    public class TimeSlotCounterDTO
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int Number { get; set; }

        [DataMember]
        public int RespondentLevel { get; set; }

        [DataMember]
        public int MaxCounter { get; set; }
    }
}
