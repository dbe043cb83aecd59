/*
 * Describes one web interview session as a data contract, with server, project, client address,
 * record, result code, last question, and login and logout times.
 */
using CommandCenter.API.Attributes;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Projects
{
    [DataContract]
    public class CawiSession
    {
        [DataMember, DataTableSearchable]
        public string ServerName { get; set; }

        [DataMember, DataTableSearchable]
        public string ProjectName { get; set; }

        [DataMember]
        public string IPAddress { get; set; }

        [DataMember]
        public string RecordNo { get; set; }

        [DataMember]
        public string ResultCode { get; set; }

        [DataMember]
        public string LastQuestion { get; set; }

        [DataMember]
        public global::System.DateTime LoginTime { get; set; }

        /// <summary>
        /// Unlike LoginTime this is nullable, so consumers must not assume every session has a
        /// logout time.
        /// </summary>
        [DataMember]
        public global::System.DateTime? LogoutTime { get; set; }
    }

}
