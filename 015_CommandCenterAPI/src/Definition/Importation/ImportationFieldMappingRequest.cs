using System.Runtime.Serialization;
using CommandCenter.API.Enums;

namespace CommandCenter.API.Definition.Importation
{
    /// <summary>
    /// Request to build a field mapping from another project, a task or a file.
    /// </summary>
    [DataContract]
    public class ImportationFieldMappingRequest
    {
        /// <summary>
        /// This identifies where to put the survey structure defined by the source
        /// </summary>
        [DataMember]
        public int ProjectId { get; set; }
        /// <summary>
        /// This defined from where to get the Survey Structure from
        /// </summary>
        [DataMember]
        public int SourceProjectId { get; set; }
        /// <summary>
        /// This defined from where to get the Survey Structure from; must contain "TSK-"
        /// </summary>
        [DataMember]
        public string SourceTaskId { get; set; }
        /// <summary>
        /// The source from which to pull the data mapping details
        /// </summary>
        [DataMember]
        public string FilePath { get; set; }
        /// <summary>
        /// The type of source used for determining the type of mapping
        /// </summary>
        [DataMember]
        public DtsTypes DtsType { get; set; }
        /// <summary>
        /// This property defines whether the data source will be SPSS(value:1) , SavLocale(value:2) or STATA(value:1) for file drop (No DTS )
        /// </summary>
        [DataMember]
        public string SelectedSourceValue { get; set; }
        /// <summary>
        /// defines user inputed delimiter :this optional as only available from flat file scan
        /// </summary>
        [DataMember]
        public string Delimiter { get; set; }
    }
}
