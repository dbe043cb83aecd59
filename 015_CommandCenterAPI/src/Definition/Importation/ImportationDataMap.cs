using System.Runtime.Serialization;
using CommandCenter.API.Enums;

namespace CommandCenter.API.Definition.Importation
{
    /// <summary>
    /// Maps one source column to a system field or question.
    /// </summary>
    [DataContract]
    public class ImportationDataMap
    {
        /// <summary>
        /// The name of the system field being mapped to the source
        /// </summary>
        [DataMember]
        public string InterviewerFieldName { get; set; }
        /// <summary>
        /// The record number of the source being used if > 1 no mapping performed
        /// </summary>
        [DataMember]
        public int SourceRecordNo { get; set; }
        /// <summary>
        /// The record column in the source being maped to the system
        /// </summary>
        [DataMember]
        public int SourceColumn { get; set; }
        /// <summary>
        /// Field name taken from teh source to map to the system field
        /// </summary>
        [DataMember]
        public string SourceFieldName { get; set; }
        /// <summary>
        /// Length of the source data
        /// </summary>
        [DataMember]
        public int SourceLength { get; set; }
        /// <summary>
        /// Flag to indicad the imported data can be used as a code
        /// </summary>
        [DataMember]
        public bool ImportAsCode { get; set; }
        /// <summary>
        /// Flag indicating if the value exists in the source then don't import
        /// </summary>
        [DataMember]
        public bool InterviewSkipIfPresent { get; set; }
        /// <summary>
        /// Flag indicating if the value doesn't exists in the source then don't import
        /// </summary>
        [DataMember]
        public bool InterviewSkipIfAbsent { get; set; }
        /// <summary>
        /// Flag to indicate if the mapping relates to a standard system data or a question
        /// </summary>
        [DataMember]
        public bool IsSystemInformation { get; set; }
        /// <summary>
        /// Flag to indicate if the mapping relates to a standard system data or a question
        /// </summary>
        [DataMember]
        public bool IsQuestion { get; set; }
        /// <summary>
        /// Base 1 index (based on the the record column)
        /// </summary>
        [DataMember]
        public int Position { 
            // SourceColumn is zero-based while Position is one-based, so column 0 becomes Position
            // 1 and column 4 becomes Position 5.
            get
            {
                return this.SourceColumn + 1;//Adding the ordinal position to the system chart
            }
        }
    }
}
