/*
 * Serializable statistics row for one server and project: response times, peak connections, and
 * counts of requests, connections, abnormal disconnections, rejections and errors; only Name and
 * ProjectName are marked DataTableSearchable.
 */
using CommandCenter.API.Attributes;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Projects
{
    [DataContract]
    public class ServerStatistics
    {
        [DataMember, DataTableSearchable]
        public string Name { get; set; }

        [DataMember, DataTableSearchable]
        public string ProjectName { get; set; }

        /// <summary>
        /// Every counter and time here is an int, so none can exceed 2,147,483,647.
        /// </summary>
        [DataMember]
        public int AvgResponseTime { get; set; }

        [DataMember]
        public int MaxResponseTime { get; set; }

        [DataMember]
        public int MaxConcurrentConnections { get; set; }

        [DataMember]
        public int RequestCount { get; set; }

        [DataMember]
        public int ConnectionCount { get; set; }

        [DataMember]
        public int AbnormalDisconnectionCount { get; set; }

        [DataMember]
        public int RejectedConnectionCount { get; set; }

        [DataMember]
        public int ErrorCount { get; set; }
    }
}
