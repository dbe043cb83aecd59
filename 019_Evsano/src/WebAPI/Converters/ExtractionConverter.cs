/*
 * Turns an API extraction request into a data-transfer export task. ConvertToExtractionTask fills
 * a DTSBaseExportTaskConfiguration from the request's options, adds parameters for the chosen
 * format, resolves the chosen variables, then stores the serialized configuration as a new task
 * and returns that task's id. GetEncodingValue and GetFiledDelimiterValue turn request enums into
 * the strings that the configuration parameters hold. The request object is changed in place,
 * because its name and description are replaced by sanitized text before the task is created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evsano.API.ServiceContracts.DataProcessing;
using Evsano.API.Enums;
using Evsano.API.WebAPI.Definition;
using Evsano.API.WebAPI.Results;
using Evsano.Data;
using Torrira.Business.DataProcessing;
using Torrira.Util;
using Torrira.Business.DataProcessing.Adaptor;
using Evsano.Framework.Utilities;

namespace Evsano.WebAPI.Converters
{
    public class ExtractionConverter
    {
        /// <summary>
        /// Builds the export configuration step by step and saves it through
        /// DataContext.Current.Task.CreateTask. The returned ExtractionResult echoes the new task
        /// id, the sanitized name and a Ready status that is set here rather than read back from
        /// storage.
        /// </summary>
        public ExtractionResult ConvertToExtractionTask(Extraction extract, int clientId, int userId, string userTimeZone)
        {
            var result = new ExtractionResult();

            var exportConfiguration = new DTSBaseExportTaskConfiguration();

            // Sanitizing writes back into extract, so the task name, the stored description and
            // result.Name all use the cleaned values, and the caller's object sees them as well.
            extract.Name = InputSanitizer.SanitizeRequestInput(extract.Name);
            extract.Description = InputSanitizer.SanitizeRequestInput(extract.Description);

            // Output zip path
            exportConfiguration.OutputFileName = extract.DestinationFileName;
            // Every extraction is tagged as the parallelized version, whatever the request
            // contains. DataFormat is the enum name of the requested format, and CreateTask also
            // receives it as the task's format.
            exportConfiguration.ExportationVersion = ExtractionVersion.ParallelizedExtract.ToString();
            exportConfiguration.DataFormat = extract.ExtractFormat.ToString();
            exportConfiguration.ProjectName = DataContext.Current.Survey.GetSurveyName(extract.SurveyId);
            exportConfiguration.UserId = userId;
            exportConfiguration.UserLanguage = extract.Language;
            exportConfiguration.UserTimeZone = userTimeZone;
            // The output is packed into an archive instead of being sent out. The label language
            // and the selected language both follow the request language.
            exportConfiguration.SetBoolParameter("SendOutFile", false);
            exportConfiguration.SetParameter("LabelLanguage", extract.Language);
            exportConfiguration.SetParameter("SelectedLanguage", extract.Language);
            exportConfiguration.SetBoolParameter("CreateArchive", true);

            // A filter is converted only when one is supplied. With no filter, DataFilter stays
            // null and ResponsesSubsetType keeps the configuration's default, so FilteredCases is
            // chosen only when a filter exists.
            exportConfiguration.DataFilter = extract.Filter != null ? CaseFilterConverter.ConvertToDataFilter(clientId, extract.SurveyId, extract.Filter) : null;
            if (exportConfiguration.DataFilter != null)
            {
                exportConfiguration.ResponsesSubsetType = ResponsesSubsetType.FilteredCases;
            }

            // Generic Extract settings
            exportConfiguration.SetBoolParameter("IncludeOpenEnds", extract.IncludeOpenEnds);
            exportConfiguration.SetBoolParameter("IncludeCallHistory", extract.IncludeConnectionHistory);
            exportConfiguration.SetBoolParameter("IncludeLabelAccess", extract.IncludeLabels);
            exportConfiguration.SetBoolParameter("StripHtml", extract.StripHtmlFromLabels);
            // The delimiter and the encoding go through the helpers below, so an enum value that
            // they do not list becomes an empty string parameter. Line endings are always CRLF.
            exportConfiguration.SetParameter("FieldDelimitor", GetFiledDelimiterValue(extract.FieldDelimiter));
            exportConfiguration.SetBoolParameter("AlwaysEncloseFields", extract.EncloseValuesInDoubleQuotes);
            exportConfiguration.SetBoolParameter("IncludeHeader", extract.IncludeHeader);
            exportConfiguration.SetBoolParameter("IncludeQuestionText", extract.IncludeQuestionText);
            exportConfiguration.SetParameter("Encoding", GetEncodingValue(extract.Encoding));
            exportConfiguration.SetBoolParameter("MergeMultipleOpenEnd", extract.MergeOpenEnds);
            exportConfiguration.SetBoolParameter("UseCodeLabels", extract.UseChoiceLabels);
            exportConfiguration.SetParameter("EOLDelimitor", "\r\n");
            exportConfiguration.SetBoolParameter("RemoveBracesOfSystemVariables", extract.RemoveBracesOfSystemVariables);
            exportConfiguration.SetBoolParameter("IncludeRespondentFiles", extract.IncludeRespondentFiles);
            // The structure enum is stored as its numeric value written as text, so a member with
            // value 2 is stored as "2".
            exportConfiguration.SetParameter("RespondentFileExtractionStructure",((int)extract.RespondentFileExtractionStructure).ToString());
            
            // Adds parameters that only some formats use. Formats not listed here get only the
            // generic settings above.
            switch (extract.ExtractFormat)
            {
                case ExtractionFormat.Access:
                    exportConfiguration.SetParameter("AccessFormat", "mdb");
                    break;

                case ExtractionFormat.SAT:
                    exportConfiguration.SetIntParameter("QuestionnaireId", extract.SurveyId);
                    exportConfiguration.SetParameter("QuestionnaireType", "SAT");
                    exportConfiguration.SetParameter("QuestionnaireLang", extract.Language);
                    break;
                case ExtractionFormat.Statistica:
                    exportConfiguration.SetBoolParameter("DichotomizedMultiple", extract.DichotomizedMultiple);
                    exportConfiguration.SetBoolParameter("DichotomizedEmptyIfNoAnswer", extract.DichotomizedEmptyWhenNoAnswer);
                    exportConfiguration.SetBoolParameter("ReplaceEmptyWithMinus9999And9998", extract.UseNegativeIntegersForEmptyAnswers);
                    exportConfiguration.SetBoolParameter("DapresyDataFormat", extract.DapresyDataFormat);
                    // Only Statistica receives DefaultFieldSize. Apart from that, SPSS25 gets the
                    // same four flags.
                    exportConfiguration.SetIntParameter("DefaultFieldSize", extract.DefaultFieldSize);                   
                    break;
                case ExtractionFormat.SPSS25:
                    exportConfiguration.SetBoolParameter("DichotomizedMultiple", extract.DichotomizedMultiple);
                    exportConfiguration.SetBoolParameter("DichotomizedEmptyIfNoAnswer", extract.DichotomizedEmptyWhenNoAnswer);
                    exportConfiguration.SetBoolParameter("ReplaceEmptyWithMinus9999And9998", extract.UseNegativeIntegersForEmptyAnswers);
                    exportConfiguration.SetBoolParameter("DapresyDataFormat", extract.DapresyDataFormat);
                    break;
                case ExtractionFormat.Excel:
                    
                    exportConfiguration.SetBoolParameter("DichotomizedMultiple", extract.DichotomizedMultiple);
                    exportConfiguration.SetBoolParameter("DichotomizedEmptyIfNoAnswer", extract.DichotomizedEmptyWhenNoAnswer);
                    exportConfiguration.SetBoolParameter("LoopsInQuestionnaireOrder", extract.LoopsInQuestionnaireOrder);
                    break;
                case ExtractionFormat.Tsv:
                    
                    // This overwrites the Encoding set from the request earlier, so a Tsv export
                    // always uses the Unicode enum name, whatever encoding the request asked for.
                    exportConfiguration.SetParameter("Encoding", EncodingType.Unicode.ToString());
                    exportConfiguration.SetBoolParameter("DichotomizedMultiple", extract.DichotomizedMultiple);
                    exportConfiguration.SetBoolParameter("DichotomizedEmptyIfNoAnswer", extract.DichotomizedEmptyWhenNoAnswer);
                    exportConfiguration.SetBoolParameter("LoopsInQuestionnaireOrder", extract.LoopsInQuestionnaireOrder);
                    break;
            }
            // Setup export variables

            if (extract.Variables != null && extract.Variables.Count > 0)
            {
                // Braces are removed only from names that start with "{". For example, "{Q1}"
                // becomes "Q1", while "Q{1}" is kept as it is. The positions are placeholders, and
                // the real ranks are assigned after the lookup.
                IEnumerable<DTSExportVariable> variables = extract.Variables.Select(name => new DTSExportVariable
                {
                    Name = name.StartsWith("{") ? name.Replace("{", "").Replace("}", "") : name,
                    PositionRank = 1,
                    PositionRecord = 1,
                    PositionColumn = 1
                });

                // The variables are resolved against the survey for this client, user and
                // language. The sequence this call returns, not the request names, is what gets
                // added to the configuration.
                variables = VariablesHelper.GetVariablesData(clientId, extract.SurveyId, userId, variables, extract.Language);

                // Rank and column move forward together, so three variables get 1, 2 and 3. For
                // SAT the counter never moves forward, so every variable keeps rank and column 1.
                int rank = 1;
                foreach (var variable in variables)
                {
                    
                    variable.PositionRank = rank;
                    variable.PositionColumn = rank;
                    exportConfiguration.ExportVariables.Add(variable);
                    if (extract.ExtractFormat != ExtractionFormat.SAT)
                    {
                        rank++;
                    }
                }
            }
            else
            {
                // When no variables are listed, all variables are exported. An empty list acts the
                // same as a null one.
                exportConfiguration.IncludeAllVariables = true;
            }

            // The task runs once, scheduled at the current UTC time, in Ready state under the
            // data-transfer application. The configuration is stored serialized together with its
            // type name so that it can be rebuilt later. No file is attached, which is why the
            // last argument is null.
            int taskId = DataContext.Current.Task.CreateTask(
                 userId,
                extract.SurveyId,
                extract.Name,
                extract.Description,
                ScheduleType.Once,
                DateTime.UtcNow,
                API.Enums.TaskStatus.Ready,
                Serializer.Serialize(exportConfiguration),
                exportConfiguration.GetType().ToString(),
                TaskApplication.DataTransferServices,
                exportConfiguration.DataFormat,
                null);

            result.ExtractionId = taskId;
            result.Name = extract.Name;
            result.Status = Evsano.API.Enums.TaskStatus.Ready;

            return result;
        }

        /// <summary>
        /// Maps an encoding enum to the name string stored in the export parameters; for example,
        /// UTF8 gives "UTF-8". Any value not listed returns an empty string.
        /// </summary>
        public static string GetEncodingValue(EncodingType encoding)
        {
            string defaultValue = string.Empty;
            switch (encoding)
            {
                case EncodingType.Windows1252:
                    defaultValue = "Windows-1252";
                    break;
                case EncodingType.Unicode:
                    defaultValue = "Unicode";
                    break;
                case EncodingType.UTF8:
                    defaultValue = "UTF-8";
                    break;
                case EncodingType.ASCII:
                    defaultValue = "ASCII";
                    break;
            }
            return defaultValue;
        }

        /// <summary>
        /// Maps a delimiter enum to its character; for example, Tab gives a tab character. Any
        /// other value returns an empty string.
        /// </summary>
        public static string GetFiledDelimiterValue(FieldDelimiterType delimiter)
        {
            string defaultValue = string.Empty;
            switch (delimiter)
            {
                case FieldDelimiterType.Comma:
                    defaultValue = ",";
                    break;
                case FieldDelimiterType.SemiColon:
                    defaultValue = ";";
                    break;
                case FieldDelimiterType.Tab:
                    defaultValue = "\t";
                    break;

            }
            return defaultValue;
        }
    }
}
