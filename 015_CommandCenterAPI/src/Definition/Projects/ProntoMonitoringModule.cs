/*
 * Holds monitoring access settings: a SecureAccess flag and a ValidateCode string, both
 * DataMembers.
 */
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Projects
{
    [DataContract]
    public class ProntoMonitoringModule
    {
        [DataMember]
        public bool SecureAccess { get; set; }
        [DataMember]
        public string ValidateCode { get; set; }
    }
}
