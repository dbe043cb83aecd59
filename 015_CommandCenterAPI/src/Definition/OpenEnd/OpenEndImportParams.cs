/*
 * Result of an open-end import, holding a success flag and the source file name.
 */
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.OpenEnd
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
