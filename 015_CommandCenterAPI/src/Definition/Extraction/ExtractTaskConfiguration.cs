/*
 * Carries the settings of a data extraction task as serializable data contracts.
 * ExtractTaskConfiguration holds the task identity, the target project and user, output format
 * switches and file locations, and it nests a CaseFilter and a list of SelectedQuestion entries.
 * QuestionsSelection has nearly the same per-question fields as SelectedQuestion, but it has no Id
 * and uses Records and Column where SelectedQuestion uses RecordPosition and ColumnPosition. None
 * of the types has logic. Every property carries DataMember without IsRequired, so any member
 * missing from incoming data keeps its default of 0, false or null.
 */
using global::System.Collections.Generic;
using System.Runtime.Serialization;
using CommandCenter.API.Definition.CasesFilter;

namespace CommandCenter.API.Definition.Extraction
{
    /// <summary>
    /// Under DataContract only members marked DataMember are serialized, so a new property added
    /// without that attribute would be dropped without error in transit.
    /// </summary>
    [DataContract]
    public class ExtractTaskConfiguration
    {
        /// <summary>
        /// The global:: prefix makes System resolve from the root namespace, so a nested namespace
        /// or type named System cannot hide Guid here.
        /// </summary>
        [DataMember]
        public global::System.Guid TaskId { get; set; }

        [DataMember]
        public string TaskName { get; set; }

        [DataMember]
        public int UserId { get; set; }

        [DataMember]
        public int ProjectId { get; set; }

        [DataMember]
        public string ProjectName { get; set; }

        /// <summary>
        /// Enums is found by searching outward from the enclosing namespaces, not through a using
        /// directive, so the type this resolves to depends on namespace layout.
        /// </summary>
        [DataMember]
        public Enums.DtsTypes Adaptor { get; set; }

        [DataMember]
        public string Language { get; set; }

        [DataMember]
        public bool IncludeOpenEnds { get; set; }

        [DataMember]
        public bool IncludeCallHistory { get; set; }

        [DataMember]
        public bool IncludeLabelAccess { get; set; }

        [DataMember]
        public bool ExtractAllFields { get; set; }

        [DataMember]
        public bool StripHtml { get; set; }

        [DataMember]
        public bool IncludeTimeSlots { get; set; }

        [DataMember]
        public bool IncludeTimeQuotas { get; set; }

        [DataMember]
        public bool IncludeCallBackSettings { get; set; }

        [DataMember]
        public bool IncludeFieldOptions { get; set; }

        [DataMember]
        public bool IncludeRolesInfo { get; set; }

        [DataMember]
        public bool UseStartNumberingRespondent { get; set; }

        /// <summary>
        /// A plain int with default 0; nothing in this class links it to
        /// UseStartNumberingRespondent or checks its range.
        /// </summary>
        [DataMember]
        public int StartNumberingRespondentAt { get; set; }

        [DataMember]
        public bool UseSEQSequentialNumbering { get; set; }

        [DataMember]
        public string FieldDelimitor { get; set; }

        [DataMember]
        public bool AlwaysEncloseFields { get; set; }

        [DataMember]
        public bool IncludeHeader { get; set; }

        [DataMember]
        public bool MergeMultipleOpenEnd { get; set; }

        [DataMember]
        public string Encoding { get; set; }

        [DataMember]
        public bool AllowRenumbering { get; set; }

        [DataMember]
        public bool DapresyDataFormat { get; set; }

        [DataMember]
        public bool DichotomizedMultiple { get; set; }

        [DataMember]
        public bool DichotomizedMultipleWithMissing { get; set; }
         
        [DataMember]
        public string DichotomizedHeaderChoice { get; set; }

        [DataMember]
        public string SpssVersion { get; set; }

        [DataMember]
        public int SpssOpenEndFieldSize { get; set; }

        [DataMember]
        public bool ReplaceEmptyWithMinus9999And9998 { get; set; }

        [DataMember]
        public string OpenEndDisposition { get; set; }

        [DataMember]
        public int OpenEndLenght { get; set; }

        [DataMember]
        public bool TripleS { get; set; }

        [DataMember]
        public bool TripleSXML { get; set; }

        [DataMember]
        public bool SPSS { get; set; }

        [DataMember]
        public bool SAS { get; set; }

        [DataMember]
        public bool COSI { get; set; }

        [DataMember]
        public bool QuantumAxix { get; set; }

        [DataMember]
        public bool StatXP { get; set; }

        [DataMember]
        public bool ADL { get; set; }

        [DataMember]
        public int MaxRecordWidth { get; set; }

        /// <summary>
        /// Nothing here initializes this, so it is null unless a caller sets it or the serialized
        /// data supplies it.
        /// </summary>
        [DataMember]
        public CaseFilter SourceFilterDefinition { get; set; }

        /// <summary>
        /// Also null unless set or deserialized, so code reading it must handle null as well as an
        /// empty list.
        /// </summary>
        [DataMember]
        public IList<SelectedQuestion> SelectedQuestions { get; set; }

        [DataMember]
        public string DestinationFile { get; set; }

        [DataMember]
        public string DestinationFileFormat { get; set; }

        [DataMember]
        public string FileServerPath { get; set; }

        [DataMember]
        public string ExportedFileNames { get; set; }
    }

    /// <summary>
    /// One chosen question with its placement in the output; Rank, RecordPosition, ColumnPosition
    /// and FieldLength are plain ints with no range checks.
    /// </summary>
    [DataContract]
    public class SelectedQuestion
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Alias { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string DisplayName { get; set; }

        [DataMember]
        public bool IsSystemVariable { get; set; }

        [DataMember]
        public int Rank { get; set; }

        [DataMember]
        public int RecordPosition { get; set; }

        [DataMember]
        public int ColumnPosition { get; set; }

        [DataMember]
        public bool IsOpenEnd { get; set; }
        
        [DataMember]
        public string Label { get; set; }

        [DataMember]
        public int FieldLength { get; set; }
    }

    [DataContract]
    public class QuestionsSelection
    {
        [DataMember]
        public string Alias { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string DisplayName { get; set; }

        [DataMember]
        public bool IsSystemVariable { get; set; }

        [DataMember]
        public int Rank { get; set; }

        [DataMember]
        public int Records { get; set; }

        [DataMember]
        public int Column { get; set; }

        [DataMember]
        public bool IsOpenEnd { get; set; }
        
        [DataMember]
        public string Label { get; set; }

        [DataMember]
        public int FieldLength { get; set; }
    }
}
