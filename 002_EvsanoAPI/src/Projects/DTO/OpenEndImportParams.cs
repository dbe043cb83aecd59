/*
 * Import result with a Success flag and the source file name; OpenEndImportParamsDTO has the same
 * two members.
 */
using System.Runtime.Serialization;

namespace Evsano.API.Projects.DTO
{
    [DataContract]
    public class OpenEndImportParams
    {
        [DataMember]
        public bool Success { get; set; }

        [DataMember]
        public string SourceFileName { get; set; }
    }
}
