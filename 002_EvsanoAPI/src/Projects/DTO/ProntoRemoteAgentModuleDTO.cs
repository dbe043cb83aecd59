/*
 * Data contract for the remote agent module. It has the secure-access flag and validation code of
 * the monitoring module, plus an access phone number, connection messages, a default-project flag
 * and a paired remote outbound int.
 */
using System.Runtime.Serialization;

namespace Evsano.API.Projects.DTO
{
    [DataContract]
    public class ProntoRemoteAgentModuleDTO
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
