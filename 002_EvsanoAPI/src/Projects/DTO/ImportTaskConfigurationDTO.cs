/*
 * Describes one data import task as a serializable contract, together with types for field
 * mapping, copying a map between projects and import history. ImportTaskConfigurationDTO carries
 * task and project identity, PIN generation settings, duplicate handling options, renumbering
 * values and an ImportationDataMap list that maps source fields to interviewer fields.
 * CopyImportationDataMapDTO names a target project and an optional source, and
 * ImportationHistoryDTO records the results of a past import. None of these classes validates its
 * values.
 */
using Evsano.API.Enums;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evsano.API.Projects.DTO
{
    [DataContract]
    public class ImportTaskConfigurationDTO
    {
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
        // Basic Conf
        [DataMember]
        public bool AutoGeneratePin { get; set; }
        /// <summary>
        /// Duplicate handling is split across two enums and the DuplicateRecordEnabled flag; this
        /// class does not reconcile them.
        /// </summary>
        [DataMember]
        public DuplicatePhoneNumbersOptions DuplicatePhoneNumbersOption { get; set; }
        [DataMember]
        public DuplicateRecordNumbersOptions DuplicateRecordNumbersOption { get; set; }
        [DataMember]
        public bool DuplicateRecordEnabled { get; set; }
        /// <summary>
        /// Plain int count; zero or negative values are not rejected here.
        /// </summary>
        [DataMember]
        public int NumberOfRecordsToImport { get; set; }
        [DataMember]
        public string PinGenerationMask { get; set; }
        [DataMember]
        public string PinQuestion { get; set; }
        [DataMember]
        public bool SkipFirstRecord { get; set; }
        [DataMember]
        public bool ImportAsInactiveSample { get; set; }
        [DataMember]
        public bool ImportBlankResponse { get; set; }
        [DataMember]
        public bool IncludeRolesInfo { get; set; }
        /// <summary>
        /// A long here, wider than the int used for the same setting on the extract configuration,
        /// so values above int.MaxValue fit only on this side.
        /// </summary>
        [DataMember]
        public long StartNumberingRespondentAt { get; set; }
        /// <summary>
        /// Offset for record numbers held as a signed int, so its sign is unrestricted.
        /// </summary>
        [DataMember]
        public int AddValueToRecordNumber { get; set; }
        [DataMember]
        public bool ValidateWithDoNotCallList { get; set; }
        [DataMember]
        public bool ExtractTimeZoneFromAreaCode { get; set; }
        [DataMember]
        public bool UpdateResponsesOnly { get; set; }
        /// <summary>
        /// Used together with UpdateResponsesOnly, but the string may be null or empty whatever
        /// that flag holds.
        /// </summary>
        [DataMember]
        public string UpdateResponsesBaseField { get; set; }
        [DataMember]
        public bool ImportCallHistory { get; set; }
        [DataMember]
        public bool ImportAllFields { get; set; }
        [DataMember]
        public string FieldDelimitor { get; set; }
        [DataMember]
        public CaseFilterDTO SourceFilterDefinition { get; set; }
        [DataMember]
        public bool ImportTimeSlots { get; set; }
        [DataMember]
        public bool ImportQuotas { get; set; }
        [DataMember]
        public bool UpdateRespondentPriorityWithRulesAndFreshSample { get; set; }
        [DataMember]
        public bool ImportFieldOptions { get; set; }
        [DataMember]
        public bool ImportRespondentNotes { get; set; }
        [DataMember]
        public bool AllowRenumbering { get; set; }
        [DataMember]
        public string AccessTableToImport { get; set; }
        [DataMember]
        public bool ImportCallBackSettings { get; set; }
        /// <summary>
        /// Field mappings, one ImportationDataMapDTO per entry; the list may be null.
        /// </summary>
        [DataMember]
        public IList<ImportationDataMapDTO> ImportationDataMap { get; set; }
        [DataMember]
        public string SourceFile { get; set; }
        [DataMember]
        public DtsTypes Adaptor { get; set; }
        /// <summary>
        /// Held as a string rather than as a number or a flag.
        /// </summary>
        [DataMember]
        public string MaxRespondentReached { get; set; }
        /// <summary>
        /// A single string, kept apart from SourceFile; any separator between names is up to the
        /// code that fills it.
        /// </summary>
        [DataMember]
        public string SourceFilesNames { get; set; }

        [DataMember]
        public string FileServerPath { get; set; }
    }

    /// <summary>
    /// One mapping from a source location (record number, column and length, or a field name) to an
    /// interviewer field, with Position as a separate int.
    /// </summary>
    [DataContract]
    public class ImportationDataMapDTO
    {
        [DataMember]
        public string InterviewerFieldName { get; set; }
        [DataMember]
        public int SourceRecordNo { get; set; }
        [DataMember]
        public int SourceColumn { get; set; }
        [DataMember]
        public string SourceFieldName { get; set; }
        [DataMember]
        public int SourceLength { get; set; }
        [DataMember]
        public bool ImportAsCode { get; set; }
        [DataMember]
        public bool InterviewSkipIfPresent { get; set; }
        [DataMember]
        public bool InterviewSkipIfAbsent { get; set; }
        [DataMember]
        public bool IsSystemInformation { get; set; }
        [DataMember]
        public bool IsQuestion { get; set; }
        [DataMember]
        public int Position { get; set; }
    }

    [DataContract]
    public class CopyImportationDataMapDTO
    {
        [DataMember]
        public int ProjectId { get; set; }

        /// <summary>
        /// Nullable, so a request can leave the source project out.
        /// </summary>
        [DataMember]
        public int? SourceId { get; set; }
    }

    [DataContract]
    public class ImportationHistoryDTO
    {
        [DataMember]
        public int ActionId { get; set; }
        [DataMember]
        public string DataSourceName { get; set; }
        /// <summary>
        /// The count is a long, while FirstCase, LastCase and ModifiedBy are plain strings.
        /// </summary>
        [DataMember]
        public long CaseCount { get; set; }
        [DataMember]
        public string FirstCase { get; set; }
        [DataMember]
        public string LastCase { get; set; }
        [DataMember]
        public DateTime Modified { get; set; }
        [DataMember]
        public string ModifiedBy { get; set; }
    }

}
