/*
 * Data contract for the preview module, pointing at a CATI project by both id and name.
 */
using System.Runtime.Serialization;

namespace Evsano.API.Projects.DTO
{
    [DataContract]
    public class ProntoPreviewModuleDTO
    {
        [DataMember]
        public int CatiProjectId { get; set; }
        [DataMember]
        public string CatiProjectName { get; set; }
    }
}
