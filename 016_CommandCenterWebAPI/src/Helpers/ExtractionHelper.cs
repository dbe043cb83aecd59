/*
 * Helpers for extraction tasks run through the DTS service. They build and default output file
 * names, map adaptor types to file format strings, and decide whether a user may see a saved
 * export that could hold personally identifiable data. They also start a MarketSight dataset
 * export. That path checks the project's publishing setting, builds a respondent filter, counts
 * the matching cases, and only then hands a configuration to DtsServiceHelper.
 */
using Evsano.Framework.Security;
using CommandCenter.API.Enums;
using System;
using System.Linq;
using System.Web.Hosting;
using Torrira.Business;
using Torrira.Business.Enums;
using Torrira.Common.DataAccessLayer;
using Torrira.Common.DateAndTime;
using Torrira.Common.FilterLib;
using Torrira.Data.ReportGenerator.ProjectReport;
using Torrira.DTS.Adaptor;
using Torrira.Parser;
using DirectoryServer = Vx_DirSrvClientX.Proxy;

namespace CommandCenter.WebAPI.Helpers
{
    public class ExtractionHelper
    {
        /// <summary>
        /// Blank input returns an empty string without calling the task configuration. Otherwise,
        /// file name variables are replaced in the context of the named project and the result is
        /// trimmed.
        /// </summary>
        public static string GetDestinationFileName(string sourceFileName, string projectName)
        {
            var fileFullName = string.Empty;
            if (!string.IsNullOrWhiteSpace(sourceFileName))
            {
                var taskConfiguration = new DTSTaskConfiguration(projectName);
                fileFullName = taskConfiguration.ReplaceFileNameVariables(sourceFileName).Trim();
            }

            return fileFullName;
        }

        /// <summary>
        /// Only a blank name is replaced. The replacement is the trimmed task title, an underscore
        /// and the current UTC time as 14 digits in yyyyMMddHHmmss form. Any other name is returned
        /// untouched.
        /// </summary>
        public static string ValidateDestinationFileName(string sourceFileName, string taskTitle)
        {
            var fileFullName = sourceFileName;
            if (string.IsNullOrWhiteSpace(fileFullName))
            {
                fileFullName = taskTitle.Trim() + "_" + DateTime.UtcNow.ToString("yyyyMMddHHmmss");
            }

            return fileFullName;
        }

        /// <summary>
        /// Case matters in these strings: SPSS gives "SAV" but SPSS2 gives "sav",
        /// RespondentCannotEdit gives an empty string, and any type not listed falls back to "XML".
        /// </summary>
        public static string GetFileFormat(DtsTypes adaptorType)
        {
            string fileFormat;
            switch (adaptorType)
            {
                case DtsTypes.MicrosoftAccess: fileFormat = "mdb"; break;
                case DtsTypes.OpenData: fileFormat = "xml"; break;
                case DtsTypes.CSV: fileFormat = "CSV"; break;
                case DtsTypes.CSVEx: fileFormat = "CSVeX"; break;
                case DtsTypes.MS_SQL: fileFormat = "InterviewerSQL"; break;
                case DtsTypes.OpenCSV: fileFormat = "OPEN.CSV"; break;
                case DtsTypes.Pronto: fileFormat = "PNT"; break;
                case DtsTypes.RespondentCannotEdit: fileFormat = ""; break;
                case DtsTypes.SPSS: fileFormat = "SAV"; break;
                case DtsTypes.SPSS2: fileFormat = "sav"; break;
                case DtsTypes.SequenceCSV: fileFormat = "SEQ"; break;
                case DtsTypes.Tab: fileFormat = "TXT"; break;
                case DtsTypes.XML: fileFormat = "XML"; break;
                default: fileFormat = "XML"; break;
            }
            return fileFormat;
        }

        /// <summary>
        /// Returns true when there is no task id or when the user may read PII. Otherwise the
        /// forbidden set is the project's private variables plus the PII system variables. A task
        /// id that is not a GUID string makes new Guid throw FormatException.
        /// </summary>
        public static bool CanAccessExportationResult(AuthenticatedIdentity currentIdentity, int projectId, string taskId)
        {
            var result = true;
            if (string.IsNullOrEmpty(taskId))
            {
                return true;
            }
            if (!SecurityHelper.CanReadPII(currentIdentity))
            {
                var privateQuestions = ProjectHelper.GetPrivateVariablesFromProject(projectId, currentIdentity.DSUserId).Union(QuestionsHelper.GetPIISystemVariables(QuestionSelectorType.Both)).ToList();
                var savedExportedTaskXml = DtsServiceHelper.Instance.GetSavedExportedTaskXml(new Guid(taskId));
                // Extracting all fields is refused as soon as any forbidden variable exists.
                // Otherwise, selected questions Q1 and Email with Email forbidden give false, and
                // a task with no selected question list stays allowed.
                if (savedExportedTaskXml.ExtractAllFields && privateQuestions.Count > 0)
                {
                    result = false;
                }
                else if (savedExportedTaskXml.SelectedQuestions != null)
                {
                    result = savedExportedTaskXml.SelectedQuestions.FirstOrDefault(q => privateQuestions.Contains(q.Name)) == null;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the number of cases the filter matched. This is 0 when the project is missing or
        /// unnamed, or when its parent's page 12000 lacks PublishInMarketSight (absent counts as
        /// false). It is also 0 for a data dictionary only export, even though that export still
        /// starts.
        /// </summary>
        public static int CreateMarketSightExtraction(DirectoryServer.DirectoryServerClient dsc, DirectoryServer.VxUser user, uint projectDatabaseId, CommandCenter.API.Definition.System.MarketSightDatasetUpdateInfo updateInfo)
        {
            var project = dsc.GetProject(projectDatabaseId);
            int expectedCasesCount = 0;
            if (project != null && !string.IsNullOrWhiteSpace(project.Name))
            {
                bool publishInMarketSight = Convert.ToBoolean(dsc.GetItemPageProperties(project.ParentID, 12000u)["PublishInMarketSight", bool.FalseString]);
                if (publishInMarketSight)
                {
                    var dataFilter = new FilterDefinition { ProjectID = (int)project.ID };

                    // Cases are counted, through TestFilter on a SQL generator built from the
                    // filter, only for exports that include data.
                    if (updateInfo.ExtractionType != MarketSightExtractionType.DataDictionaryOnly)
                    {
                        if (updateInfo.CasesExtractionType == MarketSightCasesExtractionType.OnlyCompleteCases)
                        {
                            dataFilter.RespondentCase = RespondentFilterParameters.CaseEnumeration.Complete;
                        }
                        // A last modification time becomes a date and time range starting at that
                        // value, set as the filter's completed date and time.
                        if (updateInfo.LastModificationDateTime.HasValue)
                        {
                            var modifiedRange = new DateTimeRange();
                            modifiedRange.SetStartDate(updateInfo.LastModificationDateTime.Value);
                            modifiedRange.SetStartTime(updateInfo.LastModificationDateTime.Value);
                            dataFilter.CompletedDateTime = modifiedRange;
                            dataFilter.UserTimeZone = 76;
                        }
                        expectedCasesCount = new RespondentSqlStatementGeneratorFromFilter((int)project.ID, dataFilter, 76, 0, false).TestFilter();
                    }

                    // An export that includes data but matches no case starts nothing, so no file
                    // is produced for it.
                    if (updateInfo.ExtractionType == MarketSightExtractionType.DataDictionaryOnly || expectedCasesCount > 0)
                    {
                        // Each export gets a fresh GUID as its file name and is written as SPSS
                        // "sav" under the project's exportedFilesDir path.
                        var outputFileName = Guid.NewGuid().ToString();
                        var xmlDtsConfig = new DTSBaseExportTaskConfiguration
                        {
                            UserId = (int)user.ID,
                            ProjectId = (int)project.ID,
                            ProjectName = project.Name,
                            UserTimeZone = 76,
                            DataFilter = dataFilter,
                            OutputFileName = outputFileName,
                            OutputFileFormat = GetFileFormat(DtsTypes.SPSS2),
                            FileServerPath = FileHelper.GetPathFiles((int)project.ID, "exportedFilesDir"),
                            ExportAllFields = true,
                            ExportType = updateInfo.ExtractionType,
                            DatasetMetaData = updateInfo.MetaData,
                            // XML expected to be generated for all dataset updates, while only dataset definition from App component change
                            IsExportXmlPivotFileRequired = updateInfo.ExtractionType != MarketSightExtractionType.DataDictionaryOnly,
                        };

                        xmlDtsConfig.SetBoolParameter("IsExportNoteRequired", false);
                        xmlDtsConfig.SetBoolParameter("ExtractAllFields", true);
                        xmlDtsConfig.SetBoolParameter("IncludeOpenEnds", true);
                        xmlDtsConfig.SetBoolParameter("StripHtml", true);

                        DtsServiceHelper.Instance.Export("Torrira.DTS.Adaptor.MarketSight", xmlDtsConfig, true);
                    }
                }
            }
            return expectedCasesCount;
        }
    }
}
