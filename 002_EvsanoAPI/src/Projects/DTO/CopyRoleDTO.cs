/*
 * Names a target project and an optional source id, null when absent, for copying roles.
 */
using System.Runtime.Serialization;

namespace Evsano.API.Projects.DTO
{
    [DataContract]
    public class CopyRoleDTO
    {
        [DataMember]
        public int ProjectId { get; set; }

        [DataMember]
        public int? SourceId { get; set; }
    }
}
