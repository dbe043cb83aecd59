/*
 * Serializable history entry with mode and question strings plus a nullable date, which is null
 * when absent.
 */
using System;
using System.Runtime.Serialization;

namespace Evsano.API.Projects.DTO
{
    [DataContract]
    public class SynchronizationHistoryDTO
    {
        [DataMember]
        public DateTime? Date { get; set; }
        [DataMember]
        public string Mode { get; set; }
        [DataMember]
        public string Questions { get; set; }
    }
}
