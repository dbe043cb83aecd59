/*
 * Names a target project and an optional source id, null when absent, for copying a calendar.
 */
using System.Runtime.Serialization;

namespace Evsano.API.Projects.DTO
{
    [DataContract]
    public class CopyCalendarDTO
    {
        [DataMember]
        public int ProjectId { get; set; }

        [DataMember]
        public int? SourceId { get; set; }
    }
}
