/*
 * Data contract for the monitoring module: a secure-access flag and a validation code string.
 */
using System.Runtime.Serialization;

namespace Evsano.API.Projects.DTO
{
    [DataContract]
    public class ProntoMonitoringModuleDTO
    {
        [DataMember]
        public bool SecureAccess { get; set; }
        [DataMember]
        public string ValidateCode { get; set; }
    }
}
