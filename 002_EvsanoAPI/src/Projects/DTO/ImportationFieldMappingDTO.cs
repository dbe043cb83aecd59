using System.Runtime.Serialization;
using System.Web;

namespace Evsano.API.Projects.DTO
{
    /// <summary>
    /// Describes the source used to build a field mapping for a project: another project, a task,
    /// or a file path with its delimiter.
    /// </summary>
    [DataContract]
    public class ImportationFieldMappingDTO
    {
        [DataMember]
        public int ProjectId { get; set; }

        [DataMember]
        public int SourceProjectId { get; set; }

        [DataMember]
        public string SourceTaskId { get; set; }

        [DataMember]
        public string FilePath { get; set; }

        /// <summary>
        /// DTS type of the source; it is not nullable here, so it always serializes, even when left
        /// at its default.
        /// </summary>
        [DataMember]
        public DtsTypes DtsType { get; set; }

        [DataMember]
        public string SelectedSourceValue { get; set; } // This is the input dataset question that will be coded to the one in the destination dataset question in the field

        [DataMember]
        public string Delimiter { get; set; }
    }
}
