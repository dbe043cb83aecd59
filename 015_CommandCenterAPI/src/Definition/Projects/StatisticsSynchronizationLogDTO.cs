/*
 * Serializable log entry for one statistics synchronization run, recording the application and its
 * version, the user, workstation, server and remote address, the start and end times, success,
 * byte totals, a context id and the duration.
 */
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Projects
{
    [DataContract]
    public class StatisticsSynchronizationLogDTO
    {
        [DataMember]
        public string LogId { get; set; }

        [DataMember]
        public string ApplicationName { get; set; }

        [DataMember]
        public int UserId { get; set; }

        [DataMember]
        public string UserName { get; set; }

        [DataMember]
        public string WorkStation { get; set; }

        [DataMember]
        public string Server { get; set; }

        [DataMember]
        public global::System.DateTime? DateStart { get; set; }

        [DataMember]
        public global::System.DateTime? DateEnd { get; set; }

        [DataMember]
        public bool? Success { get; set; }

        [DataMember]
        public string ApplicationVersion { get; set; }

        [DataMember]
        public string RemoteIPAddr { get; set; }

        /// <summary>
        /// Byte totals are nullable ints, so null is a separate case from zero and no total can
        /// exceed 2,147,483,647.
        /// </summary>
        [DataMember]
        public int? TotalBytesSent { get; set; }

        [DataMember]
        public int? TotalBytesReceived { get; set; }

        [DataMember]
        public int ContextId { get; set; }

        /// <summary>
        /// Kept as text that is not computed here from DateStart and DateEnd, so nothing in this
        /// type keeps the two consistent.
        /// </summary>
        [DataMember]
        public string Duration { get; set; }
    }
}
