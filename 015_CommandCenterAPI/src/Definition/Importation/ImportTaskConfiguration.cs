/*
 * Carries every setting of one import task as a data contract. The settings cover the Guid task
 * id, the user and project, duplicate handling, PIN generation, record numbering and source
 * format, and which related data to bring in. Every property is a plain auto-property marked
 * DataMember, so all of them serialize and none has a default beyond its type's own. The nested
 * CaseFilter and the ImportationDataMap list are null until set.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using CommandCenter.API.Definition.CasesFilter;
using CommandCenter.API.Enums;

namespace CommandCenter.API.Definition.Importation
{
    [DataContract]
    public class ImportTaskConfiguration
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

        [DataMember]
        public bool AutoGeneratePin { get; set; }

        /// <summary>
        /// Duplicate phone numbers and duplicate record numbers each get their own enum option, and
        /// DuplicateRecordEnabled is a separate bool. Nothing in this class ties the three
        /// together.
        /// </summary>
        [DataMember]
        public DuplicatePhoneNumbersOptions DuplicatePhoneNumbersOption { get; set; }

        [DataMember]
        public DuplicateRecordNumbersOptions DuplicateRecordNumbersOption { get; set; }

        [DataMember]
        public bool DuplicateRecordEnabled { get; set; }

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
        /// This is held as a string, unlike the int AddValueToRecordNumber, so it can carry text
        /// that is not a number; nothing here checks its format.
        /// </summary>
        [DataMember]
        public string StartNumberingRespondentAt { get; set; }

        [DataMember]
        public int AddValueToRecordNumber { get; set; }

        [DataMember]
        public bool ValidateWithDoNotCallList { get; set; }

        [DataMember]
        public bool ExtractTimeZoneFromAreaCode { get; set; }

        [DataMember]
        public bool UpdateResponsesOnly { get; set; }

        [DataMember]
        public string UpdateResponsesBaseField { get; set; }

        [DataMember]
        public bool ImportCallHistory { get; set; }
        [DataMember]
        public bool ImportAllFields { get; set; }
        [DataMember]
        public string FieldDelimitor { get; set; }

        [DataMember]
        public int FreshSamplePriority { get; set; }
        /// <summary>
        /// It uses the same CaseFilter type as OpenEndParams.CaseFilter.
        /// </summary>
        [DataMember]
        public CaseFilter SourceFilterDefinition { get; set; }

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
        //for pop up display in task grid
        [DataMember]
        public IList<ImportationDataMap> ImportationDataMap { get; set; }
        [DataMember]
        public string SourceFile { get; set; }
        /// <summary>
        /// It is typed with the DtsTypes enum that ImportationFieldMappingRequest.DtsType also
        /// uses, so the two values compare directly.
        /// </summary>
        [DataMember]
        public DtsTypes Adaptor { get; set; }
        /// <summary>
        /// Unlike the int NumberOfRecordsToImport, this is a string, and nothing here parses or
        /// validates it.
        /// </summary>
        [DataMember]
        public string MaxRespondentReached { get; set; }
        [DataMember]
        public string SourceFilesNames { get; set; }
        [DataMember]
        public string FileServerPath { get; set; }
    }
}
