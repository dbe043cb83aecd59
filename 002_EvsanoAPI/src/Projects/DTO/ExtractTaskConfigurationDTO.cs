/*
 * Holds the full set of options for one data extraction task as a serializable contract, along
 * with two helper types describing questions. ExtractTaskConfigurationDTO identifies the task,
 * user and project, then carries output flags, format choices, sizes and a SelectedQuestions list
 * of SelectedQuestionDTO entries. QuestionsSelectionDTO is a separate shape of a question entry
 * that none of the other classes here references. The classes have no logic and every member is a
 * plain property, so none of the rules between options is enforced here.
 */
using Evsano.API.Enums;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;

namespace Evsano.API.Projects.DTO
{
    [DataContract]
    public class ExtractTaskConfigurationDTO
    {
        /// <summary>
        /// Guid identifier for the task, kept separate from the integer UserId and ProjectId that
        /// follow.
        /// </summary>
        [DataMember]
        public Guid TaskId { get; set; }
        [DataMember]
        public string TaskName { get; set; }
        [DataMember]
        public int UserId { get; set; }
        [DataMember]
        public int ProjectId { get; set; }
        [DataMember]
        public string ProjectName { get; set; }
        /// <summary>
        /// Selects the DtsTypes value for the extraction; no other member here is checked against
        /// it.
        /// </summary>
        [DataMember]
        public DtsTypes Adaptor { get; set; }
        [DataMember]
        public string Language { get; set; }
        #region Basic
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
        /// An int here, while the import configuration uses a long for the same setting; nothing in
        /// this class ties it to UseStartNumberingRespondent, so both values are sent as given.
        /// </summary>
        [DataMember]
        public int StartNumberingRespondentAt { get; set; }
        [DataMember]
        public bool UseSEQSequentialNumbering { get; set; }
        /// <summary>
        /// A string rather than a char, so it can hold several characters or be null.
        /// </summary>
        [DataMember]
        public string FieldDelimitor { get; set; }
        [DataMember]
        public bool AlwaysEncloseFields { get; set; }
        [DataMember]
        public bool IncludeHeader { get; set; }
        [DataMember]
        public bool IncludeQuestionText { get; set; }
        [DataMember]
        public bool MergeMultipleOpenEnd { get; set; }
        [DataMember]
        public string Encoding { get; set; }
        #endregion
        [DataMember]
        public bool AllowRenumbering { get; set; }
        #region Advanced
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
        /// <summary>
        /// Integer length used alongside OpenEndDisposition; no range is enforced, so zero or
        /// negative values pass through.
        /// </summary>
        [DataMember]
        public int OpenEndLenght { get; set; }
        [DataMember]
        public bool TripleS { get; set; }
        [DataMember]
        public bool TripleSXML { get; set; }
        #endregion
        /// <summary>
        /// Output formats are independent booleans, so several can be true at once; no member picks
        /// a single format.
        /// </summary>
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
        /// <summary>
        /// Plain int with no bounds check in this class.
        /// </summary>
        [DataMember]
        public int MaxRecordWidth { get; set; }

        #region File Source
        /// <summary>
        /// Source rows can be described twice, as a structured CaseFilterDTO and as a raw
        /// CaseFilter string; either or both may be null.
        /// </summary>
        [DataMember]
        public CaseFilterDTO SourceFilterDefinition { get; set; }
        [DataMember]
        public string CaseFilter { get; set; }
        /// <summary>
        /// Ordered list of chosen questions; it is null unless a caller or serializer sets it, so
        /// readers check before iterating.
        /// </summary>
        [DataMember]
        public IList<SelectedQuestionDTO> SelectedQuestions { get; set; }
        #endregion

        #region File Destination
        [DataMember]
        public string DestinationFile { get; set; }
        [DataMember]
        public string DestinationFileFormat { get; set; }
        #endregion
        [DataMember]
        public string FileServerPath { get; set; }
    }

    /// <summary>
    /// One chosen question; RecordPosition and ColumnPosition are nullable so a missing position
    /// differs from zero, while Rank and FieldLength default to zero.
    /// </summary>
    [DataContract]
    public class SelectedQuestionDTO
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string DisplayName { get; set; }
        [DataMember]
        public bool IsSystemVariable { get; set; }
        [DataMember]
        public bool IsOpenEnd { get; set; }
        [DataMember]
        public int? RecordPosition { get; set; }
        [DataMember]
        public int? ColumnPosition { get; set; }
        [DataMember]
        public int Rank { get; set; }
        [DataMember]
        public int FieldLength { get; set; }
    }
    /// <summary>
    /// A similar question entry with non-nullable Records and Column plus Alias and Label, so it
    /// cannot represent an absent position.
    /// </summary>
    [DataContract]
    public class QuestionsSelectionDTO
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
