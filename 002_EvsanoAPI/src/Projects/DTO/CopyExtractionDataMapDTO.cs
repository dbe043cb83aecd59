/*
 * Serializable pair of a required target project id and a nullable source project id.
 */
using System.Runtime.Serialization;

namespace Evsano.API.Projects.DTO
{
    [DataContract]
    public class CopyExtractionDataMapDTO
    {
        [DataMember]
        public int ProjectId { get; set; }
        [DataMember]
        public int? SourceProjectId { get; set; }
    }
}
