/*
 * Translates import-task settings in both directions between three types: the API model
 * (ImportTaskConfiguration), the project DTO (ImportTaskConfigurationDTO) and the DTS adaptor type
 * (DTSBaseImportTaskConfiguration). Each method copies the scalar options field by field and hands
 * a non-null source filter to CaseFilterConverter. Each method converts the field-mapping list
 * entry by entry through ImportationDataMapConverter, whose Convert overloads are chosen by the
 * static type of the argument. All members are static and build a fresh target object, so calls
 * share no state and can be made in any order. The DTO-to-DTS path passes both the filter and each
 * data map through their API model form rather than converting them directly.
 */
using System;
using System.Collections.Generic;
using System.Web;
using CommandCenter.API.Definition.Importation;
using CommandCenter.WebAPI.Converters.CaseFilter;
using Torrira.DTS.Adaptor;
using Evsano.API.Projects.DTO;

namespace CommandCenter.WebAPI.Converters
{
    /// <summary>
    /// Stateless holder of static conversions; it is never instantiated by the code shown, and
    /// every overload named Convert is distinguished only by its parameter types.
    /// </summary>
    public  class ImportTaskConfigurationConverter
    {
        #region P1

        /// <summary>
        /// Converts ImportTaskConfiguration to DTSBaseImportTaskConfiguration
        /// </summary>
        /// <param name="importTaskConfiguration"></param>
        /// <param name="timeZoneId"></param>
        /// <returns></returns>
        public static DTSBaseImportTaskConfiguration Convert(ImportTaskConfiguration importTaskConfiguration,int timeZoneId)
        {

            // The object initializer copies each option one to one, with only the casing of the
            // PIN properties differing between the two types. The filter is the one member that is
            // transformed: it is converted with the project, user and time zone only when present,
            // and a null filter stays null.
            var dtsBaseImportTaskConfiguration = new DTSBaseImportTaskConfiguration
            {
                UserId = importTaskConfiguration.UserId,
                ProjectId = importTaskConfiguration.ProjectId,
                ProjectName = importTaskConfiguration.ProjectName,
                AutoGeneratePIN = importTaskConfiguration.AutoGeneratePin,
                DuplicatePhoneNumbersOption = importTaskConfiguration.DuplicatePhoneNumbersOption,
                DuplicateRecordNumbersOption = importTaskConfiguration.DuplicateRecordNumbersOption,
                DuplicateRecordEnabled = importTaskConfiguration.DuplicateRecordEnabled,
                NumberOfRecordsToImport = importTaskConfiguration.NumberOfRecordsToImport,
                PINGenerationMASK = importTaskConfiguration.PinGenerationMask,
                PINQuestion = importTaskConfiguration.PinQuestion,
                SkipFirstRecord = importTaskConfiguration.SkipFirstRecord,
                ImportAsInactiveSample = importTaskConfiguration.ImportAsInactiveSample,
                ImportBlankResponse = importTaskConfiguration.ImportBlankResponse,
                IncludeRolesInfo = importTaskConfiguration.IncludeRolesInfo,
                StartNumberingRespondentAt = importTaskConfiguration.StartNumberingRespondentAt,
                AddValueToRecordNumber = importTaskConfiguration.AddValueToRecordNumber,
                ValidateWithDoNotCallList = importTaskConfiguration.ValidateWithDoNotCallList,
                ExtractTimeZoneFromAreaCode = importTaskConfiguration.ExtractTimeZoneFromAreaCode,
                UpdateResponsesOnly = importTaskConfiguration.UpdateResponsesOnly,
                UpdateResponsesBaseField = importTaskConfiguration.UpdateResponsesBaseField,
                ImportCallHistory = importTaskConfiguration.ImportCallHistory,
                ImportAllFields = importTaskConfiguration.ImportAllFields,
                FieldDelimitor = importTaskConfiguration.FieldDelimitor,
                FreshSamplePriority = importTaskConfiguration.FreshSamplePriority,
                ImportTimeSlots = importTaskConfiguration.ImportTimeSlots,
                ImportQuotas = importTaskConfiguration.ImportQuotas,
                UpdateRespondentPriorityWithRulesAndFreshSample = importTaskConfiguration.UpdateRespondentPriorityWithRulesAndFreshSample,
                ImportFieldOptions = importTaskConfiguration.ImportFieldOptions,
                ImportRespondentNotes = importTaskConfiguration.ImportRespondentNotes,
                AllowRenumbering = importTaskConfiguration.AllowRenumbering,
                AccessTableToImport = importTaskConfiguration.AccessTableToImport,
                ImportCallBackSettings = importTaskConfiguration.ImportCallBackSettings,
                SourceFilterDefinition = importTaskConfiguration.SourceFilterDefinition == null
                    ? null
                    : CaseFilterConverter.Convert(importTaskConfiguration.ProjectId, importTaskConfiguration.UserId, timeZoneId,importTaskConfiguration.SourceFilterDefinition)
            };

            // A null mapping list is skipped, which leaves the target's own ImportationDataMap
            // collection exactly as the DTS constructor produced it; the loop adds to that
            // collection and never replaces it.
            if(importTaskConfiguration.ImportationDataMap != null)
            {
                foreach (var item in importTaskConfiguration.ImportationDataMap)
                {
                    // The overload taking an API ImportationDataMap is resolved here, so each
                    // entry becomes a DTSImportationDataMap in source order.
                    dtsBaseImportTaskConfiguration.ImportationDataMap.Add(ImportationDataMapConverter
                        .Convert(item));
                }
            }

        return dtsBaseImportTaskConfiguration;
        }

        #endregion

        #region P2


        /// <summary>
        /// Converts ImportTaskConfigurationDTO to DTSBaseImportTaskConfiguration
        /// </summary>
        /// <param name="importTaskConfiguration"></param>
        /// <param name="timeZoneId"></param>
        /// <returns></returns>
        public static DTSBaseImportTaskConfiguration Convert(ImportTaskConfigurationDTO importTaskConfiguration, int timeZoneId)
        {

            // This initializer mirrors the API-model overload above, and FileServerPath is also
            // carried over from the DTO. The filter is converted in two steps: first the DTO
            // filter becomes the API form using only the project id, then that result is converted
            // to the DTS form with project, user and time zone.
            var dtsBaseImportTaskConfiguration = new DTSBaseImportTaskConfiguration
            {
                UserId = importTaskConfiguration.UserId,
                ProjectId = importTaskConfiguration.ProjectId,
                ProjectName = importTaskConfiguration.ProjectName,
                AutoGeneratePIN = importTaskConfiguration.AutoGeneratePin,
                DuplicatePhoneNumbersOption = importTaskConfiguration.DuplicatePhoneNumbersOption,
                DuplicateRecordNumbersOption = importTaskConfiguration.DuplicateRecordNumbersOption,
                DuplicateRecordEnabled = importTaskConfiguration.DuplicateRecordEnabled,
                NumberOfRecordsToImport = importTaskConfiguration.NumberOfRecordsToImport,
                PINGenerationMASK = importTaskConfiguration.PinGenerationMask,
                PINQuestion = importTaskConfiguration.PinQuestion,
                SkipFirstRecord = importTaskConfiguration.SkipFirstRecord,
                ImportAsInactiveSample = importTaskConfiguration.ImportAsInactiveSample,
                IncludeRolesInfo = importTaskConfiguration.IncludeRolesInfo,
                StartNumberingRespondentAt = importTaskConfiguration.StartNumberingRespondentAt,
                AddValueToRecordNumber = importTaskConfiguration.AddValueToRecordNumber,
                ValidateWithDoNotCallList = importTaskConfiguration.ValidateWithDoNotCallList,
                ExtractTimeZoneFromAreaCode = importTaskConfiguration.ExtractTimeZoneFromAreaCode,
                UpdateResponsesOnly = importTaskConfiguration.UpdateResponsesOnly,
                UpdateResponsesBaseField = importTaskConfiguration.UpdateResponsesBaseField,
                ImportCallHistory = importTaskConfiguration.ImportCallHistory,
                ImportAllFields = importTaskConfiguration.ImportAllFields,
                FieldDelimitor = importTaskConfiguration.FieldDelimitor,
                FreshSamplePriority = importTaskConfiguration.FreshSamplePriority,
                ImportTimeSlots = importTaskConfiguration.ImportTimeSlots,
                ImportQuotas = importTaskConfiguration.ImportQuotas,
                UpdateRespondentPriorityWithRulesAndFreshSample = importTaskConfiguration.UpdateRespondentPriorityWithRulesAndFreshSample,
                ImportFieldOptions = importTaskConfiguration.ImportFieldOptions,
                ImportRespondentNotes = importTaskConfiguration.ImportRespondentNotes,
                AllowRenumbering = importTaskConfiguration.AllowRenumbering,
                AccessTableToImport = importTaskConfiguration.AccessTableToImport,
                ImportCallBackSettings = importTaskConfiguration.ImportCallBackSettings,
                ImportBlankResponse = importTaskConfiguration.ImportBlankResponse,
                FileServerPath = importTaskConfiguration.FileServerPath,
                SourceFilterDefinition = importTaskConfiguration.SourceFilterDefinition == null
                    ? null : CaseFilterConverter.Convert(importTaskConfiguration.ProjectId, importTaskConfiguration.UserId, timeZoneId,CaseFilterConverter.Convert(importTaskConfiguration.ProjectId, importTaskConfiguration.SourceFilterDefinition))
            };

            // As in the API-model overload, a null list leaves the target collection untouched and
            // entries are appended to it.
            if (importTaskConfiguration.ImportationDataMap != null)
            {
                foreach (var item in importTaskConfiguration.ImportationDataMap)
                {
                    // The inner call turns the ImportationDataMapDTO into an API
                    // ImportationDataMap, and the outer call turns that into a
                    // DTSImportationDataMap. Any field the intermediate type does not carry is
                    // therefore lost on this path.
                    dtsBaseImportTaskConfiguration.ImportationDataMap.Add(ImportationDataMapConverter
                            .Convert(ImportationDataMapConverter
                            .Convert(item)));
                }
            }

            return dtsBaseImportTaskConfiguration;
        }

        /// <summary>
        /// Converts ImportTaskConfigurationDTO to ImportTaskConfiguration
        /// </summary>
        /// <returns></returns>
        public static ImportTaskConfiguration Convert(ImportTaskConfigurationDTO importTaskConfigurationDto)
        {
            // Produces the API model from the DTO, including the source file names, file server
            // path and adaptor that the DTS conversions do not set. The filter is converted with
            // the project id alone, because no user or time zone is involved at this level.
            var importTaskConfiguration = new ImportTaskConfiguration
            {
                UserId = importTaskConfigurationDto.UserId,
                ProjectId = importTaskConfigurationDto.ProjectId,
                ProjectName = importTaskConfigurationDto.ProjectName,
                AutoGeneratePin = importTaskConfigurationDto.AutoGeneratePin,
                DuplicatePhoneNumbersOption = importTaskConfigurationDto.DuplicatePhoneNumbersOption,
                DuplicateRecordNumbersOption = importTaskConfigurationDto.DuplicateRecordNumbersOption,
                DuplicateRecordEnabled = importTaskConfigurationDto.DuplicateRecordEnabled,
                NumberOfRecordsToImport = importTaskConfigurationDto.NumberOfRecordsToImport,
                PinGenerationMask = importTaskConfigurationDto.PinGenerationMask,
                PinQuestion = importTaskConfigurationDto.PinQuestion,
                SkipFirstRecord = importTaskConfigurationDto.SkipFirstRecord,
                ImportAsInactiveSample = importTaskConfigurationDto.ImportAsInactiveSample,
                ImportBlankResponse = importTaskConfigurationDto.ImportBlankResponse,
                IncludeRolesInfo = importTaskConfigurationDto.IncludeRolesInfo,
                StartNumberingRespondentAt = importTaskConfigurationDto.StartNumberingRespondentAt,
                AddValueToRecordNumber = importTaskConfigurationDto.AddValueToRecordNumber,
                ValidateWithDoNotCallList = importTaskConfigurationDto.ValidateWithDoNotCallList,
                ExtractTimeZoneFromAreaCode = importTaskConfigurationDto.ExtractTimeZoneFromAreaCode,
                UpdateResponsesOnly = importTaskConfigurationDto.UpdateResponsesOnly,
                UpdateResponsesBaseField = importTaskConfigurationDto.UpdateResponsesBaseField,
                ImportCallHistory = importTaskConfigurationDto.ImportCallHistory,
                ImportAllFields = importTaskConfigurationDto.ImportAllFields,
                FieldDelimitor = importTaskConfigurationDto.FieldDelimitor,
                FreshSamplePriority = importTaskConfigurationDto.FreshSamplePriority,
                ImportTimeSlots = importTaskConfigurationDto.ImportTimeSlots,
                ImportQuotas = importTaskConfigurationDto.ImportQuotas,
                UpdateRespondentPriorityWithRulesAndFreshSample = importTaskConfigurationDto.UpdateRespondentPriorityWithRulesAndFreshSample,
                ImportFieldOptions = importTaskConfigurationDto.ImportFieldOptions,
                ImportRespondentNotes = importTaskConfigurationDto.ImportRespondentNotes,
                AllowRenumbering = importTaskConfigurationDto.AllowRenumbering,
                ImportCallBackSettings = importTaskConfigurationDto.ImportCallBackSettings,
                SourceFilterDefinition = importTaskConfigurationDto.SourceFilterDefinition == null ? null : CaseFilterConverter.Convert(importTaskConfigurationDto.ProjectId, importTaskConfigurationDto.SourceFilterDefinition),
                SourceFile = importTaskConfigurationDto.SourceFile,
                SourceFilesNames = importTaskConfigurationDto.SourceFilesNames,
                FileServerPath = importTaskConfigurationDto.FileServerPath,
                Adaptor = importTaskConfigurationDto.Adaptor,
                AccessTableToImport = importTaskConfigurationDto.AccessTableToImport
            };

            // Only a non-null DTO list replaces the model's ImportationDataMap, so a null list
            // keeps whatever default the ImportTaskConfiguration constructor gives.
            if(importTaskConfigurationDto.ImportationDataMap != null)
            {
                importTaskConfiguration.ImportationDataMap =
                    ConvertDataMapList(importTaskConfigurationDto.ImportationDataMap);
            }

            return importTaskConfiguration;
        }

        /// <summary>
        /// Convert XML file to be viewed in IMportation Contril
        /// </summary>
        /// <param name="importationDataMapDTO"></param>
        /// <returns></returns>
        public static List<ImportationDataMap> ConvertDataMapList(IList<ImportationDataMapDTO> importationDataMapDTO)
        {
            // The result list is created before the null check, so a null input yields an empty
            // list and the caller never receives null.
            var itemsMapped = new List<ImportationDataMap>();

            if (importationDataMapDTO != null)
            {
                // Entries are converted one by one in input order; for example, three DTOs give
                // three ImportationDataMap items in the same positions.
                foreach(var item in importationDataMapDTO)
                {
                    itemsMapped.Add(ImportationDataMapConverter.Convert(item));
                }
            }

            return itemsMapped;
        }

        #endregion

        #region ToBeDeleted

        public static ImportTaskConfigurationDTO ConvertForXml(ImportTaskConfiguration importTaskConfiguration,int timeZoneId)
        {
            // Builds the DTO form of an API model so it can be serialized. It copies the same
            // options, adaptor and file fields as the reverse DTO-to-model conversion, and
            // converts the filter with the project id only.
            var dtsBaseImportTaskConfiguration = new ImportTaskConfigurationDTO
            {
                UserId = importTaskConfiguration.UserId,
                ProjectId = importTaskConfiguration.ProjectId,
                ProjectName = importTaskConfiguration.ProjectName,
                AutoGeneratePin = importTaskConfiguration.AutoGeneratePin,
                DuplicatePhoneNumbersOption = importTaskConfiguration.DuplicatePhoneNumbersOption,
                DuplicateRecordNumbersOption = importTaskConfiguration.DuplicateRecordNumbersOption,
                DuplicateRecordEnabled = importTaskConfiguration.DuplicateRecordEnabled,
                NumberOfRecordsToImport = importTaskConfiguration.NumberOfRecordsToImport,
                PinGenerationMask = importTaskConfiguration.PinGenerationMask,
                PinQuestion = importTaskConfiguration.PinQuestion,
                SkipFirstRecord = importTaskConfiguration.SkipFirstRecord,
                ImportAsInactiveSample = importTaskConfiguration.ImportAsInactiveSample,
                ImportBlankResponse = importTaskConfiguration.ImportBlankResponse,
                IncludeRolesInfo = importTaskConfiguration.IncludeRolesInfo,
                StartNumberingRespondentAt = importTaskConfiguration.StartNumberingRespondentAt,
                AddValueToRecordNumber = importTaskConfiguration.AddValueToRecordNumber,
                ValidateWithDoNotCallList = importTaskConfiguration.ValidateWithDoNotCallList,
                ExtractTimeZoneFromAreaCode = importTaskConfiguration.ExtractTimeZoneFromAreaCode,
                UpdateResponsesOnly = importTaskConfiguration.UpdateResponsesOnly,
                UpdateResponsesBaseField = importTaskConfiguration.UpdateResponsesBaseField,
                ImportCallHistory = importTaskConfiguration.ImportCallHistory,
                ImportAllFields = importTaskConfiguration.ImportAllFields,
                FieldDelimitor = importTaskConfiguration.FieldDelimitor,
                FreshSamplePriority = importTaskConfiguration.FreshSamplePriority,
                ImportTimeSlots = importTaskConfiguration.ImportTimeSlots,
                ImportQuotas = importTaskConfiguration.ImportQuotas,
                UpdateRespondentPriorityWithRulesAndFreshSample = importTaskConfiguration.UpdateRespondentPriorityWithRulesAndFreshSample,
                ImportFieldOptions = importTaskConfiguration.ImportFieldOptions,
                ImportRespondentNotes = importTaskConfiguration.ImportRespondentNotes,
                AllowRenumbering = importTaskConfiguration.AllowRenumbering,
                ImportCallBackSettings = importTaskConfiguration.ImportCallBackSettings,
                SourceFilterDefinition = importTaskConfiguration.SourceFilterDefinition == null ? null :CaseFilterConverter.Convert(importTaskConfiguration.ProjectId, importTaskConfiguration.SourceFilterDefinition),
                Adaptor = importTaskConfiguration.Adaptor,
                SourceFilesNames = importTaskConfiguration.SourceFilesNames,
                SourceFile = importTaskConfiguration.SourceFile,
                FileServerPath = importTaskConfiguration.FileServerPath,
                AccessTableToImport = importTaskConfiguration.AccessTableToImport
            };

            // A fresh DTO list is created only when the model has mappings, so a null model list
            // leaves the DTO's default value in place rather than an empty list.
            if (importTaskConfiguration.ImportationDataMap != null)
            {
                dtsBaseImportTaskConfiguration.ImportationDataMap = new List<ImportationDataMapDTO>();
                foreach (var item in importTaskConfiguration.ImportationDataMap)
                {
                    // ConvertForXml copies each mapping field by field into an
                    // ImportationDataMapDTO.
                    dtsBaseImportTaskConfiguration.ImportationDataMap.Add(ImportationDataMapConverter
                        .ConvertForXml(item));
                }
            }

            return dtsBaseImportTaskConfiguration;
        }

        public static List<ImportationDataMapDTO> ConvertImportationDataMapForXml(DTSImportationDataMapCollection importationDataMap)
        {
            List<ImportationDataMapDTO> set = null;

            // Unlike ConvertDtsToImportationDataMap and ConvertDataMapList, this method returns
            // null rather than an empty list when the collection is null or holds no entries, so
            // callers must check for null.
            if (importationDataMap == null || importationDataMap.Count <= 0)
                return set;

            set = new List<ImportationDataMapDTO>();
            foreach (var item in importationDataMap)
            {
                // Each DTS entry is copied straight into a DTO, without passing through the API
                // model.
                set.Add(ImportationDataMapConverter.ConvertDtsForXml(item));
            }
            
            return set;
        }

        public static List<ImportationDataMap> ConvertDtsToImportationDataMap(DTSImportationDataMapCollection importationDataMap)
        {
            // The list is created up front, so a null or empty DTS collection gives an empty list,
            // not null.
            List<ImportationDataMap> set = new List<ImportationDataMap>();

            if (importationDataMap != null && importationDataMap.Count > 0)
            {
                foreach (var item in importationDataMap)
                {
                    // The overload taking a DTSImportationDataMap is chosen here, which copies
                    // IsSystemInformation from the DTS entry.
                    set.Add(ImportationDataMapConverter
                        .Convert(item));
                }
            }
        
            return set;
        }

        public static ImportTaskConfiguration Convert(DTSBaseImportTaskConfiguration config)
        {
            // A null config falls through and returns null, so callers get null rather than an
            // exception.
            ImportTaskConfiguration set = null;
            if (config != null)
            {
                // Besides copying the options, this initializer does extra work. It looks up the
                // highest respondent for the project on every conversion and stores that number as
                // a string. It also fills FileServerPath from the config only when that value has
                // non-whitespace text. Otherwise it asks FileHelper for the project's
                // "importedFilesDir" location; a value of "   " or "" therefore triggers the
                // fallback.
                set = new ImportTaskConfiguration
                {
                    UserId = config.UserId,
                    ProjectId = config.ProjectId,
                    ProjectName = config.ProjectName,
                    AutoGeneratePin = config.AutoGeneratePIN,
                    DuplicatePhoneNumbersOption = config.DuplicatePhoneNumbersOption,
                    DuplicateRecordNumbersOption = config.DuplicateRecordNumbersOption,
                    DuplicateRecordEnabled = config.DuplicateRecordEnabled,
                    NumberOfRecordsToImport = config.NumberOfRecordsToImport,
                    PinGenerationMask = config.PINGenerationMASK,
                    PinQuestion = config.PINQuestion,
                    SkipFirstRecord = config.SkipFirstRecord,
                    ImportAsInactiveSample = config.ImportAsInactiveSample,
                    ImportBlankResponse = config.ImportBlankResponse,
                    IncludeRolesInfo = config.IncludeRolesInfo,
                    StartNumberingRespondentAt = config.StartNumberingRespondentAt,
                    AddValueToRecordNumber = config.AddValueToRecordNumber,
                    ValidateWithDoNotCallList = config.ValidateWithDoNotCallList,
                    ExtractTimeZoneFromAreaCode = config.ExtractTimeZoneFromAreaCode,
                    UpdateResponsesOnly = config.UpdateResponsesOnly,
                    UpdateResponsesBaseField = config.UpdateResponsesBaseField,
                    ImportCallHistory = config.ImportCallHistory,
                    ImportAllFields = config.ImportAllFields,
                    FieldDelimitor = config.FieldDelimitor,
                    FreshSamplePriority = config.FreshSamplePriority,
                    ImportTimeSlots = config.ImportTimeSlots,
                    ImportQuotas = config.ImportQuotas,
                    UpdateRespondentPriorityWithRulesAndFreshSample =
                        config.UpdateRespondentPriorityWithRulesAndFreshSample,
                    ImportFieldOptions = config.ImportFieldOptions,
                    ImportRespondentNotes = config.ImportRespondentNotes,
                    AllowRenumbering = config.AllowRenumbering,
                    AccessTableToImport = config.AccessTableToImport,
                    ImportCallBackSettings = config.ImportCallBackSettings,
                    SourceFilterDefinition = config.SourceFilterDefinition == null
                        ? null
                        : CaseFilterConverter.Convert(config.ProjectId, config.SourceFilterDefinition),
                    MaxRespondentReached = Torrira.Data.Respondents.GetHighestResRespondent(config.ProjectId).ToString(),
                    FileServerPath = !string.IsNullOrWhiteSpace(config.FileServerPath)
                        ? config.FileServerPath
                        : FileHelper.GetPathFiles(config.ProjectId, "importedFilesDir")
                };

                // Mappings are copied only when the DTS collection has at least one entry; an
                // empty one leaves the model's list at its constructor default.
                if (config.ImportationDataMap != null && config.ImportationDataMap.Count > 0)
                {
                    // The list is created here only if the model's constructor left it null, so
                    // existing entries in a pre-built list would be kept and appended to.
                    if (set.ImportationDataMap == null)
                    {
                        set.ImportationDataMap = new List<ImportationDataMap>();
                    }
                    foreach (var item in config.ImportationDataMap)
                    {
                        set.ImportationDataMap.Add(ImportationDataMapConverter
                                .Convert(item));
                    }

                }
            }
            // Returns null only when config was null; otherwise it returns a fully populated
            // model.
            return set;
        }

        #endregion
    }
}
