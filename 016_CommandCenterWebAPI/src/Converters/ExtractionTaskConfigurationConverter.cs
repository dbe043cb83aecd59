/*
 * Translates export-task settings between three shapes: the API's ExtractTaskConfiguration, the
 * WebAPI's ExtractionTaskConfigurationDTO, and the DTS engine's DTSBaseExportTaskConfiguration.
 * The two forward Convert overloads copy a few typed properties and store most options as named
 * string, bool and int parameters. They also read two project settings through the
 * DirectoryServerClient, so they need a working client. The reverse Convert reads those same
 * parameter keys back, with defaults. Selected questions become export variables, and system
 * variables are matched against the catalog from DTSExportVariables. GetXMLConfigTask chains the
 * reverse conversion, ConvertForXml and a save for a stored task.
 */
using CommandCenter.API.Definition.Extraction;
using CommandCenter.API.Enums;
using CommandCenter.Resources;
using CommandCenter.WebAPI.Converters.CaseFilter;
using DirectoryServer;
using DirectoryServer.ProjectManagement;
using System;
using System.Collections.Generic;
using System.Linq;
using Torrira.Common.Collections;
using Torrira.DTS;
using Torrira.DTS.Adaptor;

namespace CommandCenter.WebAPI.Converters
{
    #region Converter on API side
    /// <summary>
    /// Holds only static methods and no fields, so calls share no state. The two overloads that
    /// take a DirectoryServerClient are the only ones that contact the directory server.
    /// </summary>
    public class ExtractionTaskConfigurationConverter
    {
        /// <summary>
        /// Builds a DTS export configuration from an API-side task configuration. First it sets the
        /// identity, filter and output fields. Then it writes every option as a keyed parameter,
        /// reads two project-level settings from the directory server, applies the Tabular
        /// override, and last adds one export variable per selected question.
        /// </summary>
        public static DTSBaseExportTaskConfiguration Convert(ExtractTaskConfiguration extractTaskConfiguration, int timeZoneId, DirectoryServerClient dsc)
        {
            // DataFilter stays null when no source filter is given. When DestinationFile is null
            // or empty, the file name is the task name plus "_" and the current UTC time as 14
            // digits (year, month, day, hour, minute, second), so "Weekly" becomes "Weekly_"
            // followed by those digits.
            var config = new DTSBaseExportTaskConfiguration{
                UserId = extractTaskConfiguration.UserId,
                ProjectId = extractTaskConfiguration.ProjectId,
                ProjectName = extractTaskConfiguration.ProjectName,
                UserTimeZone = timeZoneId,
                DataFilter = extractTaskConfiguration.SourceFilterDefinition == null ? null : CaseFilterConverter.Convert(extractTaskConfiguration.ProjectId, extractTaskConfiguration.UserId, timeZoneId, extractTaskConfiguration.SourceFilterDefinition),
                OutputFileName = !String.IsNullOrEmpty(extractTaskConfiguration.DestinationFile) ? extractTaskConfiguration.DestinationFile : (extractTaskConfiguration.TaskName + "_" + DateTime.UtcNow.ToString("yyyyMMddHHmmss")),//Uniqueness in taskName must be ensure
                OutputFileFormat = extractTaskConfiguration.DestinationFileFormat,
                FileServerPath = extractTaskConfiguration.FileServerPath,
            };
            // Parameters are stored under string keys, and the reverse Convert reads them back
            // with the same literal keys. A key renamed here must be renamed there too, or the
            // reverse read silently falls back to its default.
            config.SetParameter("FieldDelimitor", extractTaskConfiguration.FieldDelimitor);
            config.SetBoolParameter("AlwaysEncloseFields", extractTaskConfiguration.AlwaysEncloseFields);
            config.SetBoolParameter("IncludeHeader", extractTaskConfiguration.IncludeHeader);
            config.SetBoolParameter("MergeMultipleOpenEnd", extractTaskConfiguration.MergeMultipleOpenEnd);
            config.SetBoolParameter("IncludeOpenEnds", extractTaskConfiguration.IncludeOpenEnds);
            config.SetParameter("Encoding", extractTaskConfiguration.Encoding);
            config.SetBoolParameter("IncludeCallHistory", extractTaskConfiguration.IncludeCallHistory);
            config.SetBoolParameter("ExtractAllFields", extractTaskConfiguration.ExtractAllFields); // Always in sync with the selectedVars flag
            // The line ending is fixed at CRLF whatever the input says, and the reverse Convert
            // does not read it back.
            config.SetParameter("EOLDelimitor", "\r\n");
            config.SetBoolParameter("StripHtml", extractTaskConfiguration.StripHtml);
            // Code labels are switched on exactly when a language is given: a null or empty
            // Language gives false, and "en" gives true. The same Language value also fills
            // LabelLanguage and SelectedLanguage below.
            config.SetBoolParameter("UseCodeLabels", !string.IsNullOrEmpty(extractTaskConfiguration.Language));
            config.SetParameter("LabelLanguage", extractTaskConfiguration.Language);
            // Respondent notes are always written as false here, whatever the input holds.
            config.SetBoolParameter("IncludeRespondentNotes", false);
            config.SetBoolParameter("DichotomizedMultiple", extractTaskConfiguration.DichotomizedMultiple);
            // Prevent blank variables in merged file
            config.SetBoolParameter("DichotomizedMultipleWithMissing", extractTaskConfiguration.DichotomizedMultipleWithMissing);
            config.SetParameter("SelectedLanguage", extractTaskConfiguration.Language);
            config.SetParameter("SpssVersion", extractTaskConfiguration.SpssVersion);
            // A zero size is replaced by 255, so 0 becomes 255 while 100 stays 100. The reverse
            // Convert also uses 255 as its default for this key.
            config.SetIntParameter("SpssOpenEndFieldSize", extractTaskConfiguration.SpssOpenEndFieldSize == 0 ? 255 : extractTaskConfiguration.SpssOpenEndFieldSize);
            config.SetBoolParameter("ReplaceEmptyWithMinus9999And9998", extractTaskConfiguration.ReplaceEmptyWithMinus9999And9998);
            config.SetBoolParameter("DapresyDataFormat", extractTaskConfiguration.DapresyDataFormat);
            config.SetParameter("DichotomizedHeaderChoice", extractTaskConfiguration.DichotomizedHeaderChoice);
            config.SetParameter("OpenEndDisposition", extractTaskConfiguration.OpenEndDisposition);
            config.SetIntParameter("OpenEndLenght", extractTaskConfiguration.OpenEndLenght);
            config.SetBoolParameter("TripleS", extractTaskConfiguration.TripleS);
            config.SetBoolParameter("TripleSXML", extractTaskConfiguration.TripleSXML);
            config.SetBoolParameter("SPSS", extractTaskConfiguration.SPSS);
            config.SetBoolParameter("SAS", extractTaskConfiguration.SAS);
            config.SetBoolParameter("COSI", extractTaskConfiguration.COSI);
            config.SetBoolParameter("QuantumAxix", extractTaskConfiguration.QuantumAxix);
            config.SetBoolParameter("StatXP", extractTaskConfiguration.StatXP);
            config.SetBoolParameter("ADL", extractTaskConfiguration.ADL);
            config.SetBoolParameter("ReducedQuestionnaireNumber", false); //Not used, in original implementation as well
            config.SetIntParameter("MaxRecordWidth", extractTaskConfiguration.MaxRecordWidth);

            config.SetBoolParameter("IncludeTimeSlots", extractTaskConfiguration.IncludeTimeSlots);
            config.SetBoolParameter("IncludeTimeQuotas", extractTaskConfiguration.IncludeTimeQuotas);
            config.SetBoolParameter("IncludeCallBackSettings", extractTaskConfiguration.IncludeCallBackSettings);
            config.SetBoolParameter("AllowRenumbering", extractTaskConfiguration.AllowRenumbering);
            config.SetBoolParameter("IncludeFieldOptions", extractTaskConfiguration.IncludeFieldOptions);
            config.SetBoolParameter("IncludeRolesInfo", extractTaskConfiguration.IncludeRolesInfo);
            config.SetBoolParameter("IncludeLabelAccess", extractTaskConfiguration.IncludeLabelAccess);
            // ProjectId is cast from int to uint. In the default unchecked context a negative id
            // wraps around, so -1 becomes 4294967295.
            ProjectContainer projectContainer = new ProjectContainer(dsc, (uint)extractTaskConfiguration.ProjectId);
            config.SetParameter("SampleAssignmentMode", projectContainer.SampleAssignmentMode);
            // The "as" cast gives null when the returned object is not a SortedListEx. The next
            // line then turns a null into false.
            SortedListEx projectSpecificSettings = dsc.GetItemPageProperties((uint)extractTaskConfiguration.ProjectId, 12000u) as SortedListEx;
            // Three cases: no settings object gives false; a lookup that yields null falls back to
            // "TRUE" and gives true; a stored "False" gives false. Convert.ToBoolean throws
            // FormatException for a string other than true or false in any letter case.
            config.SetBoolParameter("EnforceStrataStateInInterview", projectSpecificSettings != null && System.Convert.ToBoolean(projectSpecificSettings["EnforceStrataStateInInterview"] ?? "TRUE"));

            // For the Tabular adaptor, open ends are forced on. This must stay after the
            // IncludeOpenEnds parameter is set from the input, or that earlier call would
            // overwrite the forced value.
            if (extractTaskConfiguration.Adaptor == CommandCenter.API.Enums.DtsTypes.Tabular)
            {
                config.SetBoolParameter("IncludeOpenEnds", true);
            }
            config.UseSEQSequentialNumbering = extractTaskConfiguration.UseSEQSequentialNumbering;
            config.UseStartNumberingRespondent = extractTaskConfiguration.UseStartNumberingRespondent;
            // The int is stored as text, so 1000 becomes "1000". The reverse Convert parses it
            // back with Convert.ToInt32.
            config.StartNumberingRespondentAt = extractTaskConfiguration.StartNumberingRespondentAt.ToString();
            // The ExportAllFields property mirrors the ExtractAllFields parameter set above from
            // the same input flag.
            config.ExportAllFields = extractTaskConfiguration.ExtractAllFields;
            // A null or empty selection adds no variables, and ExportVariables is left as the
            // configuration created it.
            if (extractTaskConfiguration.SelectedQuestions != null && extractTaskConfiguration.SelectedQuestions.Any())
            {
                // The catalog of predefined export variables is built once per call and shared by
                // every question in the loop.
                var dtsVariabes = new DTSExportVariables().GetExportVariablesList();
                foreach (var question in extractTaskConfiguration.SelectedQuestions)
                {
                    config.ExportVariables.AddVariable(ConvertToDTSExportVariable(question, dtsVariabes));
                }
            }

            return config;
        }
        /// <summary>
        /// Turns one API-side selected question into a DTS export variable. System variables reuse
        /// the matching catalog entry, and every other question gets a new plain variable. Position
        /// and display fields are then copied onto whichever instance was chosen.
        /// </summary>
        private static DTSExportVariable ConvertToDTSExportVariable(SelectedQuestion question, List<DTSExportVariable> dtsExportVariables)
        {
            DTSExportVariable variable = null;
            if (question.IsSystemVariable)
                variable = dtsExportVariables.Where(x => x.Alias == question.Name || x.Alias == question.Alias).DefaultIfEmpty(null).FirstOrDefault();
            if (variable == null)
                variable = new DTSExportVariable { Alias = question.Name, FieldLength = question.FieldLength, Name = question.Name };

            // A catalog project-name variable always gets a field length of 10, whatever length it
            // came with.
            if (variable is DTSExportVariableProjectName) variable.FieldLength = 10; // override default project name columns length

            // These assignments change the catalog instance itself when one was matched. That is
            // why the catalog list is rebuilt for each Convert call rather than kept between
            // calls.
            variable.DisplayName = question.DisplayName;
            variable.PositionColumn = question.ColumnPosition;
            variable.PositionRank = question.Rank;
            variable.PositionRecord = question.RecordPosition;
            return variable;
        }
        #endregion

        #region Converter on WebAPI side
        /// <summary>
        /// The WebAPI overload does the same parameter mapping from a DTO. It differs in two ways:
        /// the filter goes through two CaseFilterConverter steps, and the Tabular check uses the
        /// Torrira.DTS.Adaptor DtsTypes enum.
        /// </summary>
        public static DTSBaseExportTaskConfiguration Convert(ExtractionTaskConfigurationDTO extractionTaskConfiguration, int timeZoneId, DirectoryServerClient dsc)
        {
            // The DTO filter is first converted to the API filter shape using the project id. That
            // result is then converted to the DTS filter using the project, user and time zone. A
            // null filter skips both steps.
            var config = new DTSBaseExportTaskConfiguration{
                UserId = extractionTaskConfiguration.UserId,
                ProjectId = extractionTaskConfiguration.ProjectId,
                ProjectName = extractionTaskConfiguration.ProjectName,
                UserTimeZone = timeZoneId,
                DataFilter = extractionTaskConfiguration.SourceFilterDefinition == null ? null : CaseFilterConverter.Convert(extractionTaskConfiguration.ProjectId, extractionTaskConfiguration.UserId, timeZoneId, CaseFilterConverter.Convert(extractionTaskConfiguration.ProjectId, extractionTaskConfiguration.SourceFilterDefinition)),
                OutputFileName = !String.IsNullOrEmpty(extractionTaskConfiguration.DestinationFile) ? extractionTaskConfiguration.DestinationFile : extractionTaskConfiguration.TaskName + "_" + DateTime.UtcNow.ToString("yyyyMMddHHmmss"),//Uniqueness in taskName must be ensure
                OutputFileFormat = extractionTaskConfiguration.DestinationFileFormat,
                FileServerPath = extractionTaskConfiguration.FileServerPath
            };
            config.SetParameter("FieldDelimitor", extractionTaskConfiguration.FieldDelimitor);
            config.SetBoolParameter("AlwaysEncloseFields", extractionTaskConfiguration.AlwaysEncloseFields);
            config.SetBoolParameter("IncludeHeader", extractionTaskConfiguration.IncludeHeader);
            config.SetBoolParameter("MergeMultipleOpenEnd", extractionTaskConfiguration.MergeMultipleOpenEnd);
            config.SetBoolParameter("IncludeOpenEnds", extractionTaskConfiguration.IncludeOpenEnds);
            config.SetParameter("Encoding", extractionTaskConfiguration.Encoding);
            config.SetBoolParameter("IncludeCallHistory", extractionTaskConfiguration.IncludeCallHistory);
            config.SetBoolParameter("ExtractAllFields", extractionTaskConfiguration.ExtractAllFields); // Always in sync with the selectedVars flag
            config.SetParameter("EOLDelimitor", "\r\n");
            config.SetBoolParameter("StripHtml", extractionTaskConfiguration.StripHtml);
            // As in the API overload, an empty or null Language turns code labels off and still
            // writes the empty value into the two language parameters.
            config.SetBoolParameter("UseCodeLabels", !String.IsNullOrEmpty(extractionTaskConfiguration.Language));
            config.SetParameter("LabelLanguage", extractionTaskConfiguration.Language);
            config.SetBoolParameter("IncludeRespondentNotes", false);
            config.SetBoolParameter("DichotomizedMultiple", extractionTaskConfiguration.DichotomizedMultiple);
            // Prevent blank variables in merged file
            config.SetBoolParameter("DichotomizedMultipleWithMissing", extractionTaskConfiguration.DichotomizedMultipleWithMissing);
            config.SetParameter("SelectedLanguage", extractionTaskConfiguration.Language);
            config.SetParameter("SpssVersion", extractionTaskConfiguration.SpssVersion);
            // A zero size becomes 255 here too.
            config.SetIntParameter("SpssOpenEndFieldSize", extractionTaskConfiguration.SpssOpenEndFieldSize == 0 ? 255 : extractionTaskConfiguration.SpssOpenEndFieldSize);
            config.SetBoolParameter("ReplaceEmptyWithMinus9999And9998", extractionTaskConfiguration.ReplaceEmptyWithMinus9999And9998);
            config.SetBoolParameter("DapresyDataFormat", extractionTaskConfiguration.DapresyDataFormat);
            config.SetParameter("DichotomizedHeaderChoice", extractionTaskConfiguration.DichotomizedHeaderChoice);
            config.SetParameter("OpenEndDisposition", extractionTaskConfiguration.OpenEndDisposition);
            config.SetIntParameter("OpenEndLenght", extractionTaskConfiguration.OpenEndLenght);
            config.SetBoolParameter("TripleS", extractionTaskConfiguration.TripleS);
            config.SetBoolParameter("TripleSXML", extractionTaskConfiguration.TripleSXML);
            config.SetBoolParameter("SPSS", extractionTaskConfiguration.SPSS);
            config.SetBoolParameter("SAS", extractionTaskConfiguration.SAS);
            config.SetBoolParameter("COSI", extractionTaskConfiguration.COSI);
            config.SetBoolParameter("QuantumAxix", extractionTaskConfiguration.QuantumAxix);
            config.SetBoolParameter("StatXP", extractionTaskConfiguration.StatXP);
            config.SetBoolParameter("ADL", extractionTaskConfiguration.ADL);
            config.SetBoolParameter("ReducedQuestionnaireNumber", false); //Not used, in original implementation as well
            config.SetIntParameter("MaxRecordWidth", extractionTaskConfiguration.MaxRecordWidth);

            config.SetBoolParameter("IncludeTimeSlots", extractionTaskConfiguration.IncludeTimeSlots);
            config.SetBoolParameter("IncludeTimeQuotas", extractionTaskConfiguration.IncludeTimeQuotas);
            config.SetBoolParameter("IncludeCallBackSettings", extractionTaskConfiguration.IncludeCallBackSettings);
            config.SetBoolParameter("AllowRenumbering", extractionTaskConfiguration.AllowRenumbering);
            config.SetBoolParameter("IncludeFieldOptions", extractionTaskConfiguration.IncludeFieldOptions);
            config.SetBoolParameter("IncludeRolesInfo", extractionTaskConfiguration.IncludeRolesInfo);
            config.SetBoolParameter("IncludeLabelAccess", extractionTaskConfiguration.IncludeLabelAccess);
            // Each call queries the directory server for the project container and its item-page
            // properties, so every conversion costs a round trip.
            ProjectContainer projectContainer = new ProjectContainer(dsc, (uint)extractionTaskConfiguration.ProjectId);
            config.SetParameter("SampleAssignmentMode", projectContainer.SampleAssignmentMode);
            SortedListEx projectSpecificSettings = dsc.GetItemPageProperties((uint)extractionTaskConfiguration.ProjectId, 12000u) as SortedListEx;
            config.SetBoolParameter("EnforceStrataStateInInterview", projectSpecificSettings != null && System.Convert.ToBoolean(projectSpecificSettings["EnforceStrataStateInInterview"] ?? "TRUE"));
            // This override must come after the IncludeOpenEnds parameter is set from the DTO,
            // just as in the API overload.
            if (extractionTaskConfiguration.Adaptor == Torrira.DTS.Adaptor.DtsTypes.Tabular)
            {
                config.SetBoolParameter("IncludeOpenEnds", true);
            }
            config.UseSEQSequentialNumbering = extractionTaskConfiguration.UseSEQSequentialNumbering;
            config.UseStartNumberingRespondent = extractionTaskConfiguration.UseStartNumberingRespondent;
            config.StartNumberingRespondentAt = extractionTaskConfiguration.StartNumberingRespondentAt.ToString();
            config.ExportAllFields = extractionTaskConfiguration.ExtractAllFields;
            // A null or empty question list adds no export variables.
            if (extractionTaskConfiguration.SelectedQuestions != null && extractionTaskConfiguration.SelectedQuestions.Any())
            {
                var dtsVariabes = new DTSExportVariables().GetExportVariablesList();
                foreach (var question in extractionTaskConfiguration.SelectedQuestions)
                {
                    config.ExportVariables.AddVariable(ConvertToDTSExportVariable(question, dtsVariabes));
                }
            }

            return config;
        }
        /// <summary>
        /// Turns one DTO question into a DTS export variable using the same catalog lookup. Here
        /// the fallback variable takes its Alias from the question's Alias, the positions come from
        /// Column and Records, and no project-name length override is applied.
        /// </summary>
        private static DTSExportVariable ConvertToDTSExportVariable(SelectedQuestionDTO question, List<DTSExportVariable> dtsExportVariables)
        {
            DTSExportVariable variable = null;
            if (question.IsSystemVariable)
                variable = dtsExportVariables.Where(x => x.Alias == question.Name || x.Alias == question.Alias).DefaultIfEmpty(null).FirstOrDefault();
            if (variable == null)
                variable = new DTSExportVariable { Alias = question.Alias, FieldLength = question.FieldLength, Name = question.Name };

            // A matched catalog instance is changed in place, just as in the API-side helper.
            variable.DisplayName = question.DisplayName;
            variable.PositionColumn = question.Column;
            variable.PositionRank = question.Rank;
            variable.PositionRecord = question.Records;

            return variable;
        }
        /// <summary>
        /// Copies a WebAPI DTO into an API-side task configuration field by field, without
        /// contacting the directory server. TaskId is not set here, and questions are copied as
        /// data without any catalog lookup.
        /// </summary>
        public static ExtractTaskConfiguration Convert(ExtractionTaskConfigurationDTO extractionTaskConfigurationDto)
        {
            var config = new ExtractTaskConfiguration {
                UserId = extractionTaskConfigurationDto.UserId,
                ProjectId = extractionTaskConfigurationDto.ProjectId,
                ProjectName = extractionTaskConfigurationDto.ProjectName,
                SourceFilterDefinition = extractionTaskConfigurationDto.SourceFilterDefinition == null ? null : CaseFilterConverter.Convert(extractionTaskConfigurationDto.ProjectId, extractionTaskConfigurationDto.SourceFilterDefinition),
                FileServerPath = extractionTaskConfigurationDto.FileServerPath,
                Adaptor = extractionTaskConfigurationDto.Adaptor,
                TaskName = extractionTaskConfigurationDto.TaskName,
                Language = extractionTaskConfigurationDto.Language,
                IncludeOpenEnds = extractionTaskConfigurationDto.IncludeOpenEnds,
                IncludeCallHistory = extractionTaskConfigurationDto.IncludeCallHistory,
                IncludeLabelAccess = extractionTaskConfigurationDto.IncludeLabelAccess,
                ExtractAllFields = extractionTaskConfigurationDto.ExtractAllFields,
                StripHtml = extractionTaskConfigurationDto.StripHtml,
                IncludeTimeSlots = extractionTaskConfigurationDto.IncludeTimeSlots,
                IncludeTimeQuotas = extractionTaskConfigurationDto.IncludeTimeQuotas,
                IncludeCallBackSettings = extractionTaskConfigurationDto.IncludeCallBackSettings,
                IncludeFieldOptions = extractionTaskConfigurationDto.IncludeFieldOptions,
                IncludeRolesInfo = extractionTaskConfigurationDto.IncludeRolesInfo,
                UseStartNumberingRespondent = extractionTaskConfigurationDto.UseStartNumberingRespondent,
                StartNumberingRespondentAt = extractionTaskConfigurationDto.StartNumberingRespondentAt,
                UseSEQSequentialNumbering = extractionTaskConfigurationDto.UseSEQSequentialNumbering,
                FieldDelimitor = extractionTaskConfigurationDto.FieldDelimitor,
                AlwaysEncloseFields = extractionTaskConfigurationDto.AlwaysEncloseFields,
                IncludeHeader = extractionTaskConfigurationDto.IncludeHeader,
                MergeMultipleOpenEnd = extractionTaskConfigurationDto.MergeMultipleOpenEnd,
                Encoding = extractionTaskConfigurationDto.Encoding,
                AllowRenumbering = extractionTaskConfigurationDto.AllowRenumbering,
                DapresyDataFormat = extractionTaskConfigurationDto.DapresyDataFormat,
                DichotomizedMultiple = extractionTaskConfigurationDto.DichotomizedMultiple,
                DichotomizedMultipleWithMissing = extractionTaskConfigurationDto.DichotomizedMultipleWithMissing,
                DichotomizedHeaderChoice = extractionTaskConfigurationDto.DichotomizedHeaderChoice,
                SpssVersion = extractionTaskConfigurationDto.SpssVersion,
                SpssOpenEndFieldSize = extractionTaskConfigurationDto.SpssOpenEndFieldSize,
                ReplaceEmptyWithMinus9999And9998 = extractionTaskConfigurationDto.ReplaceEmptyWithMinus9999And9998,
                OpenEndDisposition = extractionTaskConfigurationDto.OpenEndDisposition,
                OpenEndLenght = extractionTaskConfigurationDto.OpenEndLenght,
                TripleS = extractionTaskConfigurationDto.TripleS,
                TripleSXML = extractionTaskConfigurationDto.TripleSXML,
                SPSS = extractionTaskConfigurationDto.SPSS,
                SAS = extractionTaskConfigurationDto.SAS,
                COSI = extractionTaskConfigurationDto.COSI,
                QuantumAxix = extractionTaskConfigurationDto.QuantumAxix,
                StatXP = extractionTaskConfigurationDto.StatXP,
                ADL = extractionTaskConfigurationDto.ADL,
                MaxRecordWidth = extractionTaskConfigurationDto.MaxRecordWidth,
                DestinationFile = extractionTaskConfigurationDto.DestinationFile,
                DestinationFileFormat = extractionTaskConfigurationDto.DestinationFileFormat,
                ExportedFileNames = extractionTaskConfigurationDto.ExportedFileNames
            };
            // A null or empty DTO selection leaves SelectedQuestions unset rather than an empty
            // list.
            if (extractionTaskConfigurationDto.SelectedQuestions != null && extractionTaskConfigurationDto.SelectedQuestions.Any())
            {
                config.SelectedQuestions = new List<SelectedQuestion>();
                // Ids are numbered from zero in input order, so three questions get ids 0, 1 and
                // 2.
                var id = 0;
                foreach (var item in extractionTaskConfigurationDto.SelectedQuestions)
                {
                    config.SelectedQuestions.Add(new SelectedQuestion {
                        Alias = item.Alias,
                        DisplayName = item.DisplayName,
                        Name = item.Alias,
                        FieldLength = item.FieldLength,
                        ColumnPosition = item.Column,
                        Rank = item.Rank,
                        RecordPosition = item.Records,
                        IsSystemVariable = item.IsSystemVariable,
                        Id = id++
                    });
                }
            }
            return config;
        }
        /// <summary>
        /// Builds a DTO from an API-side configuration for XML storage. Scalar fields are copied
        /// one to one. System-variable questions are then checked against the export-variable
        /// catalog so the stored alias, name and length match the catalog entry.
        /// </summary>
        public static ExtractionTaskConfigurationDTO ConvertForXml(ExtractTaskConfiguration extractTaskConfiguration)
        {
            var config = new ExtractionTaskConfigurationDTO {
                UserId = extractTaskConfiguration.UserId,
                ProjectId = extractTaskConfiguration.ProjectId,
                ProjectName = extractTaskConfiguration.ProjectName,
                SourceFilterDefinition = extractTaskConfiguration.SourceFilterDefinition == null ? null : CaseFilterConverter.Convert(extractTaskConfiguration.ProjectId, extractTaskConfiguration.SourceFilterDefinition),
                FileServerPath = extractTaskConfiguration.FileServerPath,
                Adaptor = extractTaskConfiguration.Adaptor,
                TaskName = extractTaskConfiguration.TaskName,
                Language = extractTaskConfiguration.Language,
                IncludeOpenEnds = extractTaskConfiguration.IncludeOpenEnds,
                IncludeCallHistory = extractTaskConfiguration.IncludeCallHistory,
                IncludeLabelAccess = extractTaskConfiguration.IncludeLabelAccess,
                ExtractAllFields = extractTaskConfiguration.ExtractAllFields,
                StripHtml = extractTaskConfiguration.StripHtml,
                IncludeTimeSlots = extractTaskConfiguration.IncludeTimeSlots,
                IncludeTimeQuotas = extractTaskConfiguration.IncludeTimeQuotas,
                IncludeCallBackSettings = extractTaskConfiguration.IncludeCallBackSettings,
                IncludeFieldOptions = extractTaskConfiguration.IncludeFieldOptions,
                IncludeRolesInfo = extractTaskConfiguration.IncludeRolesInfo,
                UseStartNumberingRespondent = extractTaskConfiguration.UseStartNumberingRespondent,
                StartNumberingRespondentAt = extractTaskConfiguration.StartNumberingRespondentAt,
                UseSEQSequentialNumbering = extractTaskConfiguration.UseSEQSequentialNumbering,
                FieldDelimitor = extractTaskConfiguration.FieldDelimitor,
                AlwaysEncloseFields = extractTaskConfiguration.AlwaysEncloseFields,
                IncludeHeader = extractTaskConfiguration.IncludeHeader,
                MergeMultipleOpenEnd = extractTaskConfiguration.MergeMultipleOpenEnd,
                Encoding = extractTaskConfiguration.Encoding,
                AllowRenumbering = extractTaskConfiguration.AllowRenumbering,
                DapresyDataFormat = extractTaskConfiguration.DapresyDataFormat,
                DichotomizedMultiple = extractTaskConfiguration.DichotomizedMultiple,
                DichotomizedMultipleWithMissing = extractTaskConfiguration.DichotomizedMultipleWithMissing,
                DichotomizedHeaderChoice = extractTaskConfiguration.DichotomizedHeaderChoice,
                SpssVersion = extractTaskConfiguration.SpssVersion,
                SpssOpenEndFieldSize = extractTaskConfiguration.SpssOpenEndFieldSize,
                ReplaceEmptyWithMinus9999And9998 = extractTaskConfiguration.ReplaceEmptyWithMinus9999And9998,
                OpenEndDisposition = extractTaskConfiguration.OpenEndDisposition,
                OpenEndLenght = extractTaskConfiguration.OpenEndLenght,
                TripleS = extractTaskConfiguration.TripleS,
                TripleSXML = extractTaskConfiguration.TripleSXML,
                SPSS = extractTaskConfiguration.SPSS,
                SAS = extractTaskConfiguration.SAS,
                COSI = extractTaskConfiguration.COSI,
                QuantumAxix = extractTaskConfiguration.QuantumAxix,
                StatXP = extractTaskConfiguration.StatXP,
                ADL = extractTaskConfiguration.ADL,
                MaxRecordWidth = extractTaskConfiguration.MaxRecordWidth,
                DestinationFile = extractTaskConfiguration.DestinationFile,
                DestinationFileFormat = extractTaskConfiguration.DestinationFileFormat,
                ExportedFileNames = extractTaskConfiguration.ExportedFileNames
            };
            // A null or empty selection leaves the DTO's SelectedQuestions unset.
            if (extractTaskConfiguration.SelectedQuestions != null && extractTaskConfiguration.SelectedQuestions.Any())
            {
                config.SelectedQuestions = new List<SelectedQuestionDTO>();
                // The catalog is built once and only read here; its entries are not changed.
                var dtsVariabes = new DTSExportVariables().GetExportVariablesList();
                foreach (var question in extractTaskConfiguration.SelectedQuestions)
                {
                    // Defaults come from the API question, with Name used for both Alias and Name.
                    // IsSystemVariable keeps its initial value unless a catalog match is found
                    // below.
                    var q = new SelectedQuestionDTO {
                        Alias = question.Name,
                        DisplayName = question.DisplayName,
                        Name = question.Name,
                        FieldLength = question.FieldLength,
                        Column = question.ColumnPosition,
                        Rank = question.Rank,
                        Records = question.RecordPosition
                    };
                    if (question.IsSystemVariable)
                    {
                        // The first entry whose Alias equals the question's Name or Alias wins. A
                        // system question with no match is stored as a plain question.
                        var variable = dtsVariabes.Where(x => x.Alias == question.Name || x.Alias == question.Alias).DefaultIfEmpty(null).FirstOrDefault();
                        if (variable != null)
                        {
                            // On a match the DTO takes the catalog's alias, name and field length
                            // in place of the question's own.
                            q.IsSystemVariable = true;
                            q.Alias = variable.Alias;
                            q.Name = variable.Name;
                            q.FieldLength = variable.FieldLength;
                            // A matched project-name variable is stored with length 10 instead of
                            // its catalog length.
                            if (variable is DTSExportVariableProjectName) q.FieldLength = 10; // override default project name columns length
                        }
                    }
                    config.SelectedQuestions.Add(q);
                }
            }
            return config;
        }
        /// <summary>
        /// Rebuilds an API-side configuration from a stored DTS configuration by reading each
        /// parameter back with a default for absent keys. Adaptor, TaskName and TaskId are not set
        /// here; GetXMLConfigTask fills them in afterwards.
        /// </summary>
        public static ExtractTaskConfiguration Convert(DTSBaseExportTaskConfiguration config)
        {
            var extractTaskConfiguration = new ExtractTaskConfiguration {
                UserId = config.UserId,
                ProjectId = config.ProjectId,
                ProjectName = config.ProjectName,
                DestinationFile = config.OutputFileName,
                DestinationFileFormat = config.OutputFileFormat,
                FileServerPath = config.FileServerPath,
                SourceFilterDefinition = config.DataFilter == null ? null : CaseFilterConverter.Convert(config.ProjectId, config.DataFilter),
                Language = config.GetStringParameter("LabelLanguage", ""),
                IncludeOpenEnds = config.GetBoolParameter("IncludeOpenEnds", false),
                IncludeCallHistory = config.GetBoolParameter("IncludeCallHistory", false),
                IncludeLabelAccess = config.GetBoolParameter("IncludeLabelAccess", false),
                ExtractAllFields = config.GetBoolParameter("ExtractAllFields", false),
                StripHtml = config.GetBoolParameter("StripHtml", false),
                IncludeTimeSlots = config.GetBoolParameter("IncludeTimeSlots", false),
                IncludeTimeQuotas = config.GetBoolParameter("IncludeTimeQuotas", false),
                IncludeCallBackSettings = config.GetBoolParameter("IncludeCallBackSettings", false),
                IncludeFieldOptions = config.GetBoolParameter("IncludeFieldOptions", false),
                IncludeRolesInfo = config.GetBoolParameter("IncludeRolesInfo", false),
                UseStartNumberingRespondent = config.GetBoolParameter("UseStartNumberingRespondent", false),
                StartNumberingRespondentAt = System.Convert.ToInt32(String.IsNullOrEmpty(config.StartNumberingRespondentAt) ? "0" : config.StartNumberingRespondentAt),
                UseSEQSequentialNumbering = config.UseSEQSequentialNumbering,
                FieldDelimitor = config.GetStringParameter("FieldDelimitor", ""),
                AlwaysEncloseFields = config.GetBoolParameter("AlwaysEncloseFields", false),
                IncludeHeader = config.GetBoolParameter("IncludeHeader", false),
                MergeMultipleOpenEnd = config.GetBoolParameter("MergeMultipleOpenEnd", false),
                Encoding = config.GetStringParameter("Encoding", ""),
                AllowRenumbering = config.GetBoolParameter("AllowRenumbering", false),
                DapresyDataFormat = config.GetBoolParameter("DapresyDataFormat", false),
                DichotomizedMultiple = config.GetBoolParameter("DichotomizedMultiple", false),
                DichotomizedMultipleWithMissing = config.GetBoolParameter("DichotomizedMultipleWithMissing", false),
                DichotomizedHeaderChoice = config.GetStringParameter("DichotomizedHeaderChoice", ""),
                SpssVersion = config.GetStringParameter("SpssVersion", ""),
                SpssOpenEndFieldSize = config.GetIntParameter("SpssOpenEndFieldSize", 255),
                ReplaceEmptyWithMinus9999And9998 = config.GetBoolParameter("ReplaceEmptyWithMinus9999And9998", false),
                OpenEndDisposition = config.GetStringParameter("OpenEndDisposition", ""),
                OpenEndLenght = config.GetIntParameter("OpenEndLenght", 500),
                TripleS = config.GetBoolParameter("TripleS", false),
                TripleSXML = config.GetBoolParameter("TripleSXML", false),
                SPSS = config.GetBoolParameter("SPSS", false),
                SAS = config.GetBoolParameter("SAS", false),
                COSI = config.GetBoolParameter("COSI", false),
                QuantumAxix = config.GetBoolParameter("QuantumAxix", false),
                StatXP = config.GetBoolParameter("StatXP", false),
                ADL = config.GetBoolParameter("ADL", false),
                MaxRecordWidth = config.GetIntParameter("MaxRecordWidth", 0),
            };
            // A non-null but empty ExportVariables collection gives an empty list, while a null
            // collection leaves SelectedQuestions unset.
            if (config.ExportVariables != null)
            {
                extractTaskConfiguration.SelectedQuestions = new List<SelectedQuestion>();
                foreach (DTSExportVariable question in config.ExportVariables)
                {
                    extractTaskConfiguration.SelectedQuestions.Add(new SelectedQuestion {
                        Alias = question.Alias ?? question.Name,
                        DisplayName = question.DisplayName,
                        Name = question.Alias ?? question.Name,
                        FieldLength = question.FieldLength,
                        ColumnPosition = question.PositionColumn,
                        Rank = question.PositionRank,
                        RecordPosition = question.PositionRecord,
                        IsSystemVariable = question is DTSExportSystemInformationVariable,
                    });
                }
            }
            return extractTaskConfiguration;
        }
        /// <summary>
        /// Loads a saved export task, rebuilds its settings as a DTO, saves the task again with
        /// that DTO, and returns it. The configuration's file server path is reset to the project's
        /// exported-files directory before anything is converted.
        /// </summary>
        public static ExtractionTaskConfigurationDTO GetXMLConfigTask(Guid taskId, int projectId)
        {
            // The stored task and its Config are cast directly, so a task of another type throws
            // InvalidCastException.
            var task = (DTSRemoteExportTask)DtsServiceHelper.Instance.GetSavedTask(taskId);
            var config = (DTSBaseExportTaskConfiguration)task.Config;
            // The path is set on the loaded configuration before conversion, so the new path is
            // carried into both the DTO and the configuration that is saved back.
            config.FileServerPath = FileHelper.GetPathFiles(projectId, "exportedFilesDir");
            ExtractTaskConfiguration etc = Convert(config);
            // The task's adaptor name is upper-cased and then matched to a DtsTypes value by its
            // description.
            etc.Adaptor = EnumExtension.GetEnumValueFromDescription<CommandCenter.API.Enums.DtsTypes>(task.AdaptorName.ToUpper());
            etc.TaskName = task.Name;
            etc.TaskId = taskId;
            // Name, id and adaptor are set before this call because ConvertForXml copies them from
            // the API configuration into the DTO.
            ExtractionTaskConfigurationDTO etcDTO = ConvertForXml(etc);
            // The same configuration object, now holding the reset path, is saved back under the
            // task's existing name and adaptor, together with the DTO just built.
            DtsServiceHelper.Instance.SaveExportTask(
                task.Name,
                task.AdaptorName,
                config,
                etcDTO,
                true);
            // The returned DTO is the same instance that was passed to the save call.
            return etcDTO;
        }
        #endregion
    }
}
