/*
 * Holds remote agent settings for ProntoModule.ProntoRemoteAgentModule. It repeats the
 * SecureAccess and ValidateCode pair of ProntoMonitoringModule and adds an access number, the
 * PairedRemoteOutbound int, connect and disconnect messages and a default flag.
 */
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Projects
{
    [DataContract]
    public class ProntoRemoteAgentModule 
    {
        [DataMember]
        public bool SecureAccess { get; set; }
        [DataMember]
        public string ValidateCode { get; set; }
        [DataMember]
        public string AccessPhoneNumber { get; set; }   
        [DataMember]
        public int PairedRemoteOutbound { get; set; }
        [DataMember]
        public string ConnectionMessage { get; set; }
        [DataMember]
        public string DisconnectionMessage { get; set; }
        [DataMember]
        public bool DefaultRemoteProject { get; set; }

    }
}
