/*
 * Turns an API sample-import request into a sample-import task. ConvertToImportTask copies the
 * request's options into a DTSBaseImportTaskConfiguration and adds settings for the chosen format
 * and the column-to-variable mappings. It then creates the task and attaches the uploaded file
 * data under a name built from the sample name and a format extension. The returned result carries
 * the new task id and a Ready status.
 */
using System;
using System.Collections.Generic;
using Evsano.API.WebAPI.Definition;
using Evsano.API.Enums;
using Torrira.Business.DataProcessing;
using Evsano.API.WebAPI.Results;
using Evsano.Data;
using Torrira.Util;
using Evsano.Framework.Utilities;

namespace Evsano.WebAPI.Converters
{
    public class ImportSampleConverter
    {
        public ImportSampleResult ConvertToImportTask(ImportSample sampleDefinition, int clientId, int userId)
        {
            var result = new ImportSampleResult();

            var importTaskConfiguration = new DTSBaseImportTaskConfiguration();
            // The sanitized name is written back into the request. It is then used as the task
            // name and as the base of the stored file name.
            sampleDefinition.Name = InputSanitizer.SanitizeRequestInput(sampleDefinition.Name);
            importTaskConfiguration.DataFormat = sampleDefinition.ImportFormat.ToString();
            importTaskConfiguration.UserId = userId;
            importTaskConfiguration.ProjectName = DataContext.Current.Survey.GetSurveyName(sampleDefinition.SurveyId);
            importTaskConfiguration.UserLanguage = sampleDefinition.Language;
            importTaskConfiguration.AutoGeneratePIN = sampleDefinition.GeneratePIN;
            importTaskConfiguration.ImportationType = sampleDefinition.ImportationType;
            importTaskConfiguration.LinkPanelistType = sampleDefinition.LinkPanelistType;
            // UpdateResponsesBaseField is filled only when the importation type's numeric value
            // has the bit worth 2 set. A type valued 3 gives 3 & 2 = 2 and keeps the variable
            // name, while a type valued 1 gives 0 and an empty string.
            importTaskConfiguration.UpdateResponsesBaseField = ((int) importTaskConfiguration.ImportationType & 2) == 2 ? sampleDefinition.UpdateCasesUsingVariableName : string.Empty;            
            importTaskConfiguration.DuplicateEmailsOption = sampleDefinition.DuplicateEmailAction;
            importTaskConfiguration.SkipFirstRecord = sampleDefinition.HeaderRowIncluded;
            importTaskConfiguration.ImportAsInactiveSample = sampleDefinition.ImportAsInactive;
            // Tab and Comma map to their own characters, and every other delimiter value falls
            // back to ";".
            importTaskConfiguration.FieldDelimitor = sampleDefinition.FieldDelimiter == FieldDelimiterType.Tab ? "\t" : (sampleDefinition.FieldDelimiter == FieldDelimiterType.Comma ? "," : ";");
            importTaskConfiguration.AutoGenerateQuestions = sampleDefinition.GenerateQuestions;

            // When PIN generation is on, the mask comes from the request and generated PINs go to
            // the "$PIN" question. When it is off, neither is set.
            if (sampleDefinition.GeneratePIN)
            {
                importTaskConfiguration.PINGenerationMASK = sampleDefinition.PINGenerationMask;
                importTaskConfiguration.PINQuestion = "$PIN";
            }

            // A record limit applies only to this importation type and only when NbOfCases has a
            // value. Otherwise NumberOfRecordsToImport keeps its default.
            if (sampleDefinition.ImportationType == ImportationType.AddNewCasesFromADefinedNumberOfRecords)
            {
                if (sampleDefinition.NbOfCases != null)
                {
                    importTaskConfiguration.NumberOfRecordsToImport = (int) sampleDefinition.NbOfCases;
                }
            }

            // Formats not listed keep the "txt" extension. Sav files get "csv". Both SAT versions
            // get "xml", with quotas and call history turned off and all fields imported.
            string extension = "txt";
            switch (sampleDefinition.ImportFormat)
            {
                case ImportationFormat.CSV:
                    extension = "csv";
                    break;
                case ImportationFormat.Excel2003:
                    extension = "xls";
                    break;
                case ImportationFormat.SAT4:
                case ImportationFormat.SAT5:
                    importTaskConfiguration.ImportQuotas = false;
                    importTaskConfiguration.ImportCallHistory = false;
                    importTaskConfiguration.ImportAllFields = true;
                    extension = "xml";
                    break;
                case ImportationFormat.Access:
                    importTaskConfiguration.SetParameter("TableToImport", sampleDefinition.TableToImport);
                    extension = "mdb";
                    break;
                case ImportationFormat.Sav:
                    importTaskConfiguration.SetParameter("VariableName", sampleDefinition.UpdateCasesUsingVariableName);
                    importTaskConfiguration.SetIntParameter("QuestionnaireId", sampleDefinition.SurveyId);
                    importTaskConfiguration.SetParameter("QuestionnaireType", "SAT");
                    importTaskConfiguration.SetParameter("QuestionnaireLang", sampleDefinition.Language);
                    // For Sav, the duplicate-email option becomes a single flag, which is true
                    // only for Abort.
                    importTaskConfiguration.SetBoolParameter("AbortDuplicateCode", sampleDefinition.DuplicateEmailAction == DuplicateEmailsOptions.Abort);
                    extension = "csv";
                    break;
            }

            // Sav imports use no column mappings; the variable name is passed as a parameter
            // instead.
            if (sampleDefinition.ImportFormat != ImportationFormat.Sav)
            {
                var sampleVariables = new List<string> { };

                // Mappings are added in request order. A repeated variable name throws an
                // Exception whose message is that name. The mappings before it have already been
                // added, but the throw comes before CreateTask, so no task is created.
                foreach (var mapping in sampleDefinition.VariableMappings)
                {
                    if (!sampleVariables.Contains(mapping.VariableName))
                    {
                        sampleVariables.Add(mapping.VariableName);

                    }
                    else
                    {
                        throw new Exception(mapping.VariableName);
                    }

                    importTaskConfiguration.ImportationDataMap.Add(new DTSImportationDataMap(mapping.VariableName, mapping.Field) { SourceColumn = mapping.ColumnPosition });
                }
            }

            // For example, a sample named "panel" imported as CSV is stored as "panel.csv".
            string filename = string.Format("{0}.{1}", sampleDefinition.Name, extension);

            // Unlike an extraction task, this task records the file name. The file content is
            // stored separately right after, keyed by the new task id, so CreateTaskFile must
            // follow CreateTask.
            int taskId = DataContext.Current.Task.CreateTask(
                userId,
                sampleDefinition.SurveyId,
                sampleDefinition.Name,
                string.Empty,
                ScheduleType.Once,
                DateTime.UtcNow,
                API.Enums.TaskStatus.Ready,
                Serializer.Serialize(importTaskConfiguration),
                importTaskConfiguration.GetType().ToString(),
                TaskApplication.SampleImport,
                importTaskConfiguration.DataFormat,
                filename );
            
            DataContext.Current.Task.CreateTaskFile(taskId, filename, importTaskConfiguration.DataFormat, sampleDefinition.FileData);
            
            result.SampleId = taskId;
            result.Status = API.Enums.TaskStatus.Ready;
            return result;
        }





    }
}
