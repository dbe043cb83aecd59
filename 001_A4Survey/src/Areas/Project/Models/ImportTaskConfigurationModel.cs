/*
 * Builds the edit form for an import task from an ImportTaskConfigurationDTO and turns the posted
 * form back into one through Convert. The DTO constructor copies each setting, asks the project's
 * importation service in MultiModeContext for the last imported respondent and, for Access
 * sources, for the table names in the source file. It also works out PinOption from the PIN
 * settings. Mapping rows travel as JSON: the DTO constructor numbers the rows and serializes them
 * into ImportationDataMapJson, and Convert reads the rows back from that JSON rather than from
 * ImportationDataMap. The select-list properties at the end rebuild their items on every read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Evsano.API.Enums;
using Evsano.API.Projects;
using Evsano.API.Projects.DTO;
using A4Survey.ValidationAttributes;
using Evsano.Data;
using Newtonsoft.Json;
using Resources;

namespace A4Survey.Areas.Project.Models
{
    public class ImportTaskConfigurationModel
    {
        /// <summary>
        /// Defaults for a new task: no PIN, duplicate phone numbers ignored, the counters at zero
        /// and an empty mapping list. Both other constructors chain here, so ImportationDataMap is
        /// a list before the DTO constructor adds rows.
        /// </summary>
        public ImportTaskConfigurationModel()
        {
            ImportationDataMap = new List<ImportationDataMapModel>();
            DuplicatePhoneNumbersOption = DuplicatePhoneNumbersOptions.Ignore;
            StartNumberingRespondentAt = 0;
            NumberOfRecordsToImport = 0;
            AddValueToRecordNumber = 0;
            PinGenerationMask = "9999999999";
            AutoGeneratePin = false;
            UpdateResponsesOnly = false;
            PinOption = PinOptions.NoPin;
        }

        /// <summary>
        /// PNT (telephone system project) imports take every field and allow duplicate phone numbers.
        /// </summary>
        public ImportTaskConfigurationModel(DtsTypes dtsType) : this()
        {
            Adaptor = dtsType;
            // Any other type keeps the defaults from the parameterless constructor, where
            // ImportAllFields is false and duplicate phone numbers are ignored.
            if (dtsType == DtsTypes.Pnt)
            {
                ImportAllFields = true;
                DuplicatePhoneNumbersOption = DuplicatePhoneNumbersOptions.Allow;
            }
        }

        /// <summary>
        /// Copies the stored settings for display. It reads MultiModeContext.Current.Importation
        /// for dto.ProjectId twice when the adaptor is Access, for the tables and the last
        /// respondent, and once otherwise.
        /// </summary>
        public ImportTaskConfigurationModel(ImportTaskConfigurationDTO dto) : this()
        {
            TaskId = dto.TaskId;
            TaskName = dto.TaskName;
            UserId = dto.UserId;
            ProjectId = dto.ProjectId;
            ProjectName = dto.ProjectName;
            DuplicatePhoneNumbersOption = dto.DuplicatePhoneNumbersOption;
            DuplicateRecordNumbersOption = dto.DuplicateRecordNumbersOption;
            DuplicateRecordEnabled = dto.DuplicateRecordEnabled;
            NumberOfRecordsToImport = dto.NumberOfRecordsToImport;
            SkipFirstRecord = dto.SkipFirstRecord;
            ImportAsInactiveSample = dto.ImportAsInactiveSample;
            ImportBlankResponse = dto.ImportBlankResponse;
            IncludeRolesInfo = dto.IncludeRolesInfo;
            StartNumberingRespondentAt = dto.StartNumberingRespondentAt;
            AddValueToRecordNumber = dto.AddValueToRecordNumber;
            ValidateWithDoNotCallList = dto.ValidateWithDoNotCallList;
            ExtractTimeZoneFromAreaCode = dto.ExtractTimeZoneFromAreaCode;
            UpdateResponsesOnly = dto.UpdateResponsesOnly;
            UpdateResponsesBaseField = dto.UpdateResponsesBaseField;
            ImportCallHistory = dto.ImportCallHistory;
            ImportAllFields = dto.ImportAllFields;
            FieldDelimitor = dto.FieldDelimitor;
            SourceFilterDefinition = dto.SourceFilterDefinition != null
                ? new CaseFilterModel(dto.SourceFilterDefinition)
                : null;
            ImportTimeSlots = dto.ImportTimeSlots;
            ImportQuotas = dto.ImportQuotas;
            UpdateRespondentPriorityWithRulesAndFreshSample = dto.UpdateRespondentPriorityWithRulesAndFreshSample;
            ImportFieldOptions = dto.ImportFieldOptions;
            ImportRespondentNotes = dto.ImportRespondentNotes;
            AllowRenumbering = dto.AllowRenumbering;
            AccessTableToImport = dto.AccessTableToImport;
            // This reads dto.Adaptor because Adaptor on this model is only assigned further down.
            // The file name joins FileServerPath and SourceFile with a backslash, so \\srv\imports
            // and survey.mdb give \\srv\imports\survey.mdb.
            AccessTables = dto.Adaptor == DtsTypes.Access
                ? GetAccessTables(dto.ProjectId, string.Format("{0}\\{1}", dto.FileServerPath, dto.SourceFile))
                : new List<SelectListItem>();
            // A comma-joined list of the table names, such as Calls,Sample; it is empty when no
            // tables were found or the source is not Access.
            AccessTablesString = AccessTables.Any() ? string.Join(",", AccessTables.Select(x => x.Value)) : string.Empty;
            ImportCallBackSettings = dto.ImportCallBackSettings;
            SourceFile = dto.SourceFile;
            Adaptor = dto.Adaptor;
            // Looked up each time the model is built from a DTO; Convert sends "0" in place of a
            // null or empty value.
            MaxRespondentReached = MultiModeContext.Current.Importation[dto.ProjectId].GetLastImportedRespondent();
            SourceFilesNames = dto.SourceFilesNames;
            FileServerPath = dto.FileServerPath;
            AutoGeneratePin = dto.AutoGeneratePin;
            PinGenerationMask = dto.PinGenerationMask;
            PinQuestion = dto.PinQuestion;
            // AutoGeneratePin wins over PinQuestion. With AutoGeneratePin true and PinQuestion Q5
            // the option is Generate. With false and Q5 it is Import. With false and a blank
            // question it stays NoPin.
            PinOption = PinOptions.NoPin;
            if (AutoGeneratePin)
            {
                PinOption = PinOptions.Generate;
            }
            else if (!string.IsNullOrWhiteSpace(PinQuestion))
            {
                PinOption = PinOptions.Import;
            }

            if (dto.ImportationDataMap != null)
            {
                // Row ids are assigned here from 1 in DTO order, so three rows get 1, 2 and 3.
                int id = 1;
                foreach (ImportationDataMapDTO map in dto.ImportationDataMap)
                {
                    ImportationDataMap.Add(new ImportationDataMapModel(map, id++));
                }

                // When the DTO has no map, ImportationDataMapJson keeps its null default, so
                // HasMappingFields is false and Convert sends no rows.
                ImportationDataMapJson = JsonConvert.SerializeObject(ImportationDataMap);
            }
        }

        /// <summary>
        /// Returns a fresh row with the defaults of ImportationDataMapModel, such as Position 1 and
        /// InterviewerFieldName $I. Nothing is added to ImportationDataMap.
        /// </summary>
        public ImportationDataMapModel GetEmptyImportationDataMapTemplate()
        {
            return new ImportationDataMapModel();
        }

        /// <summary>
        /// Strips the first .mdb from fileName and asks the importation service for the tables of
        /// what remains, so \\srv\a\survey.mdb becomes \\srv\a\survey. The match is ordinal, so the
        /// case must agree. With no .mdb in the name, IndexOf gives -1 and Remove throws; that, and
        /// any error from the service, falls to the catch and gives an empty list.
        /// </summary>
        private List<SelectListItem> GetAccessTables(int projectId, string fileName)
        {
            IEnumerable<string> tables;
            try
            {
                tables = MultiModeContext.Current.Importation[projectId].GetAccessTables(fileName.Remove(fileName.IndexOf(".mdb", StringComparison.Ordinal), 4));
            }
            catch (Exception)
            {
                tables = Enumerable.Empty<string>();
            }

            // Each table name serves as both the text and the value of its select item.
            return tables.Select(s => new SelectListItem { Text = s, Value = s }).ToList();
        }

        /// <summary>
        /// Builds the DTO to save from the posted form. FileServerPath must not be null here, since
        /// Replace is called on it to drop double quotes.
        /// </summary>
        public ImportTaskConfigurationDTO Convert()
        {
            // AutoGeneratePin is taken from PinOption, not from the AutoGeneratePin property, so
            // PinOption Generate sends true even when the property is false. PinQuestion is sent
            // whatever the option.
            ImportTaskConfigurationDTO dto = new ImportTaskConfigurationDTO
            {
                TaskId = this.TaskId,
                TaskName = this.TaskName,
                UserId = this.UserId,
                ProjectId = this.ProjectId,
                ProjectName = this.ProjectName,
                DuplicatePhoneNumbersOption = this.DuplicatePhoneNumbersOption,
                DuplicateRecordNumbersOption = this.DuplicateRecordNumbersOption,
                DuplicateRecordEnabled = this.DuplicateRecordEnabled,
                NumberOfRecordsToImport = this.NumberOfRecordsToImport,
                SkipFirstRecord = this.SkipFirstRecord,
                ImportAsInactiveSample = this.ImportAsInactiveSample,
                ImportBlankResponse = this.ImportBlankResponse,
                IncludeRolesInfo = this.IncludeRolesInfo,
                StartNumberingRespondentAt = this.StartNumberingRespondentAt,
                AddValueToRecordNumber = this.AddValueToRecordNumber,
                ValidateWithDoNotCallList = this.ValidateWithDoNotCallList,
                ExtractTimeZoneFromAreaCode = this.ExtractTimeZoneFromAreaCode,
                UpdateResponsesOnly = this.UpdateResponsesOnly,
                UpdateResponsesBaseField = this.UpdateResponsesBaseField,
                ImportCallHistory = this.ImportCallHistory,
                ImportAllFields = this.ImportAllFields,
                FieldDelimitor = this.FieldDelimitor,
                SourceFilterDefinition = this.SourceFilterDefinition != null ? this.SourceFilterDefinition.Convert() : null,
                ImportTimeSlots = this.ImportTimeSlots,
                ImportQuotas = this.ImportQuotas,
                UpdateRespondentPriorityWithRulesAndFreshSample = this.UpdateRespondentPriorityWithRulesAndFreshSample,
                ImportFieldOptions = this.ImportFieldOptions,
                ImportRespondentNotes = this.ImportRespondentNotes,
                AllowRenumbering = this.AllowRenumbering,
                AccessTableToImport = this.AccessTableToImport,
                ImportCallBackSettings = this.ImportCallBackSettings,
                SourceFile = this.SourceFile,
                Adaptor = this.Adaptor,
                MaxRespondentReached = string.IsNullOrEmpty(this.MaxRespondentReached) ? "0" : this.MaxRespondentReached,
                SourceFilesNames = this.SourceFilesNames,
                FileServerPath = this.FileServerPath.Replace("\"", ""),
                AutoGeneratePin = this.PinOption == PinOptions.Generate,
                PinGenerationMask = this.PinGenerationMask,
                PinQuestion = this.PinQuestion,
            };

            // Rows come from the JSON, not from ImportationDataMap, and each kept row is converted
            // with this model's Adaptor. A blank JSON string leaves dto.ImportationDataMap as the
            // DTO created it.
            if (!string.IsNullOrWhiteSpace(this.ImportationDataMapJson))
            {
                IList<ImportationDataMapModel> maps = JsonConvert.DeserializeObject<IList<ImportationDataMapModel>>(this.ImportationDataMapJson);
                dto.ImportationDataMap = new List<ImportationDataMapDTO>();
                // Rows marked Deleted on the page are left out; any other state is converted.
                foreach (ImportationDataMapModel importationDataMapModel in maps.Where(importationDataMapModel => importationDataMapModel.ObjectState != ObjectState.Deleted))
                {
                    dto.ImportationDataMap.Add(importationDataMapModel.Convert(this.Adaptor));
                }
            }

            return dto;
        }

        public Guid TaskId { get; set; }

        public string TaskName { get; set; }

        public int UserId { get; set; }

        public int ProjectId { get; set; }

        public string ProjectName { get; set; }

        public DuplicatePhoneNumbersOptions DuplicatePhoneNumbersOption { get; set; }

        public DuplicateRecordNumbersOptions DuplicateRecordNumbersOption { get; set; }

        public bool DuplicateRecordEnabled { get; set; }

        /// <summary>
        /// The range allows zero, which is the value the constructor sets.
        /// </summary>
        [Required]
        [Range(0, int.MaxValue)]
        public int NumberOfRecordsToImport { get; set; }

        /// <summary>
        /// Not part of the DTO. The DTO constructor derives it, and Convert reads it back to set
        /// AutoGeneratePin.
        /// </summary>
        public PinOptions PinOption { get; set; }

        public bool AutoGeneratePin { get; set; }

        /// <summary>
        /// Starts as the ten-digit mask set in the constructor and is passed to the DTO unchanged.
        /// </summary>
        public string PinGenerationMask { get; set; }

        /// <summary>
        /// Required when PinOption is Import or Generate, per the RequiredWhen arguments.
        /// </summary>
        [RequiredWhen("PinOption", PinOptions.Import, PinOptions.Generate)]
        public string PinQuestion { get; set; }

        public bool SkipFirstRecord { get; set; }

        public bool ImportAsInactiveSample { get; set; }

        public bool ImportBlankResponse { get; set; }

        public bool IncludeRolesInfo { get; set; }

        /// <summary>
        /// A long, unlike the int counters around it, with a range starting at zero.
        /// </summary>
        [Required]
        [Range(0, long.MaxValue)]
        public long StartNumberingRespondentAt { get; set; }

        [Required]
        [Range(0, int.MaxValue)]
        public int AddValueToRecordNumber { get; set; }

        public bool ValidateWithDoNotCallList { get; set; }

        public bool ExtractTimeZoneFromAreaCode { get; set; }

        public bool UpdateResponsesOnly { get; set; }

        /// <summary>
        /// Required when UpdateResponsesOnly is true.
        /// </summary>
        [RequiredWhen("UpdateResponsesOnly", true)]
        public string UpdateResponsesBaseField { get; set; }

        public bool ImportCallHistory { get; set; }

        public bool ImportAllFields { get; set; }

        /// <summary>
        /// Required when Adaptor is Csv; it is sent as the DTO's FieldDelimitor.
        /// </summary>
        [RequiredWhen("Adaptor", DtsTypes.Csv)]
        public string FieldDelimitor { get; set; }

        public CaseFilterModel SourceFilterDefinition { get; set; }

        public bool ImportTimeSlots { get; set; }

        public bool ImportQuotas { get; set; }

        public bool UpdateRespondentPriorityWithRulesAndFreshSample { get; set; }

        public bool ImportFieldOptions { get; set; }

        public bool ImportRespondentNotes { get; set; }

        public bool AllowRenumbering { get; set; }

        /// <summary>
        /// Required when Adaptor is Access.
        /// </summary>
        [RequiredWhen("Adaptor", DtsTypes.Access)]
        public string AccessTableToImport { get; set; }

        public bool ImportCallBackSettings { get; set; }

        /// <summary>
        /// Filled only by the DTO constructor; Convert ignores it and reads ImportationDataMapJson.
        /// </summary>
        public IList<ImportationDataMapModel> ImportationDataMap { get; set; }

        public string ImportationDataMapJson { get; set; }

        public string SourceFile { get; set; }

        public DtsTypes Adaptor { get; set; }

        public string MaxRespondentReached { get; set; }

        public List<string> FileNames { get; set; }

        public string SourceFilesNames { get; set; }

        public string FileServerPath { get; set; }

        /// <summary>
        /// True when a JSON mapping is present, even one whose rows are all marked Deleted.
        /// </summary>
        public bool HasMappingFields => !string.IsNullOrWhiteSpace(this.ImportationDataMapJson);

        /// <summary>
        /// Set only by the DTO constructor, where it is an empty list for non-Access sources or
        /// when the table lookup fails.
        /// </summary>
        public List<SelectListItem> AccessTables { get; set; }

        public string AccessTablesString { get; set; }

        /// <summary>
        /// Builds a new list on each read with comma and semicolon, each shown as its label
        /// followed by the character in parentheses.
        /// </summary>
        public List<SelectListItem> FileDelimiterTypes => new List<SelectListItem>
        {
            new SelectListItem {Value = ",", Text = string.Format("{0} ({1})", Labels.Comma, ",")},
            new SelectListItem {Value = ";", Text = string.Format("{0} ({1})", Labels.SemiColon, ";")}
        };

        public SelectList DuplicateRecordNumbersOptionList
        {
            get
            {
                // Values are the enum numbers as strings, so a posted value binds back to the
                // enum. A new SelectList with no selected item is made on each read.
                var items = new[]
                {
                    // first item
                    new { Value = ((int)DuplicateRecordNumbersOptions.Abort).ToString(), Label = Labels.Abort },
                    // second item
                    new { Value = ((int)DuplicateRecordNumbersOptions.Update).ToString(), Label = Labels.Update },
                    // third and last item
                    new { Value = ((int)DuplicateRecordNumbersOptions.Ignore).ToString(), Label = Labels.Ignore },
                };
                return new SelectList(items, "Value", "Label");
            }
        }

        public SelectList DuplicatePhoneNumbersOptionList
        {
            get
            {
                // Same pattern as the record-number list, with the options in the order Allow,
                // Abort, Ignore.
                var items = new[]
                {
                    // first item
                    new { Value = ((int)DuplicatePhoneNumbersOptions.Allow).ToString(), Label = Labels.Allow },
                    // second item
                    new { Value = ((int)DuplicatePhoneNumbersOptions.Abort).ToString(), Label = Labels.Abort },
                    // third and last item
                    new { Value = ((int)DuplicatePhoneNumbersOptions.Ignore).ToString(), Label = Labels.Ignore },
                };
                return new SelectList(items, "Value", "Label");
            }
        }
    }
}
