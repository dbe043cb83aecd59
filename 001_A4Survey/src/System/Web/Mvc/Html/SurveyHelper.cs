/*
 * Gathers survey status and change information, and runs the steps that follow publishing a
 * survey. RetrieveSurveyInfo loads a survey, converts its dates from UTC into the caller's time
 * zone, keeps the latest change date and marks which parts changed since the last publication.
 * DeploySurvey checks permission and publishes the questionnaire. It then queues quota
 * recalculation, a metadata export, response variable updates, sentiment analysis, a reporting
 * conversion task and two caches for the new version. The export methods create or reuse a single
 * scheduled task per survey for their application, replacing its serialized configuration.
 */
using Evsano.API.Enums;
using Evsano.API.Enums.Security;
using Evsano.API.Exceptions;
using Evsano.API.Logging;
using Evsano.API.SAT;
using Evsano.API.Survey;
using Evsano.Data;
using Evsano.Data.DTO;
using A4Survey.Areas.Project.Models;
using Torrira.Business.DataProcessing.Reporting;
using Torrira.SAT.BLL;
using static Torrira.SAT.BLL.ContextProvider;
using Torrira.SAT.BLL.DataServices;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement;
using Torrira.Util;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Torrira.Business.DataProcessing;
using Evsano.API.Entities;
using Evsano.Data.Respondent;
using TaskStatus = Evsano.API.Enums.TaskStatus;


namespace System.Web.Mvc.Html
{
    public static class SurveyHelper
    {
        public static SurveyDTO RetrieveSurveyInfo(int clientId, int surveyId, TimeZoneInfo timeZone)
        {
            var surveyFacade = DataContext.Get(clientId).Survey;

            var survey = surveyFacade.GetSurvey(surveyId);

            // Deploy info is loaded once and used by both the change-date step and the
            // modified-flags step.
            var deployData = (DeployInfoDTO)SurveyContext.GetDeployInfo(clientId, survey.Id, timeZone);

            ComputeLastChangesDate(survey, deployData, timeZone);
            SetDeployData(survey, deployData);

            // Only Stopped and Live surveys get status info; others keep SurveyStatusInfo as
            // returned.
            if (survey.StatusEnum == SurveyStatus.Stopped)
            {
                // SetStatusInfo writes into survey.SurveyStatusInfo, so a fresh object must be
                // assigned first.
                survey.SurveyStatusInfo = new SurveyStatusDTO();
                SetStatusInfo(surveyFacade.GetSurveyLastStopDate(survey.Id, survey.Name), survey, timeZone);
            }
            else if (survey.StatusEnum == SurveyStatus.Live)
            {
                survey.SurveyStatusInfo = new SurveyStatusDTO();
                SetStatusInfo(surveyFacade.GetSurveyLastStartDate(survey.Id, survey.Name), survey, timeZone);
            }
            return survey;
        }
        /// <summary>
        /// ModifiedOn ends as the latest of its converted value and the four deploy dates.
        /// </summary>
        private static void ComputeLastChangesDate(SurveyDTO survey, DeployInfoDTO deployData, TimeZoneInfo timeZone)
        {
            if (survey.ModifiedOn.HasValue)
            {
                // Only ModifiedOn is converted from UTC here; the deploy dates are compared as
                // GetDeployInfo returned them.
                survey.ModifiedOn = TimeZoneInfo.ConvertTimeFromUtc((DateTime)survey.ModifiedOn, timeZone);
            }

            if (deployData != null)
            {
                DateTime? dates = deployData.QuestionnaireLastModificationDate;
                // Comparisons of nullable dates are false when either side is null, so a null
                // deploy date never wins and a null ModifiedOn stays null. Example: ModifiedOn
                // 10:00, questionnaire 11:00 and theme 09:00 give 11:00 after the first check, and
                // the second check leaves it unchanged.
                var now = dates > survey.ModifiedOn;
                if (now) survey.ModifiedOn = deployData.QuestionnaireLastModificationDate;
                dates = deployData.ThemeLastModificationDate;
                now = dates > survey.ModifiedOn;
                if (now) survey.ModifiedOn = deployData.ThemeLastModificationDate;
                dates = deployData.SurveyLastModificationDate;
                now = dates > survey.ModifiedOn;
                if (now) survey.ModifiedOn = deployData.SurveyLastModificationDate;
                dates = deployData.QuotaLastModificationDate;
                now = dates > survey.ModifiedOn;
                if (now) survey.ModifiedOn = deployData.QuotaLastModificationDate;
            }
        }
        private static void SetDeployData(SurveyDTO survey, DeployInfoDTO deployData)
        {
            var lastPublicationDate = DateTime.MinValue;

            // Without deploy data or a publish date, the survey counts as never published and all
            // four parts are marked modified.
            if ((deployData == null) || (deployData.PublishedDate == null))
            {
                survey.QuestionnaireModified = true;
                survey.LookAndFeelModified = true;
                survey.SurveySettingsModified = true;
                survey.QuotasModified = true;
            }
            else
            {
                lastPublicationDate = (DateTime)deployData.PublishedDate;

                // Each part counts as modified only when its date exists and is strictly later
                // than the publish date; an equal timestamp is not a change.
                survey.QuestionnaireModified = deployData.QuestionnaireLastModificationDate != null && deployData.QuestionnaireLastModificationDate > lastPublicationDate;
                survey.LookAndFeelModified = deployData.ThemeLastModificationDate != null && deployData.ThemeLastModificationDate > lastPublicationDate;
                survey.SurveySettingsModified = deployData.SurveyLastModificationDate != null && deployData.SurveyLastModificationDate > lastPublicationDate;
                // Quotas also count as modified while any stratum is outdated, even with no newer
                // quota date. This lookup goes through DataContext.Current, not through the
                // context for clientId.
                survey.QuotasModified = (deployData.QuotaLastModificationDate != null && deployData.QuotaLastModificationDate > lastPublicationDate) || DataContext.Current.Quota[survey.Id].GetOutdatedStrataCount() != 0;
            }
        }

        private static void SetStatusInfo(SurveyStatusDTO statusDTO, SurveyDTO survey, TimeZoneInfo timeZone)
        {
            if (statusDTO != null)
            {
                // Dates are converted from UTC only when present; user ids and names are copied as
                // they come, nulls included.
                if (statusDTO.SurveyLastStopDate != null)
                {
                    survey.SurveyStatusInfo.SurveyLastStopDate = TimeZoneInfo.ConvertTimeFromUtc((DateTime)statusDTO.SurveyLastStopDate, timeZone);
                }

                survey.SurveyStatusInfo.SurveyLastStopUser = statusDTO.SurveyLastStopUser;
                survey.SurveyStatusInfo.SurveyLastStopUserName = statusDTO.SurveyLastStopUserName;

                if (statusDTO.SurveyLastStartDate != null)
                {
                    survey.SurveyStatusInfo.SurveyLastStartDate = TimeZoneInfo.ConvertTimeFromUtc((DateTime)statusDTO.SurveyLastStartDate, timeZone);
                }

                survey.SurveyStatusInfo.SurveyLastStartUser = statusDTO.SurveyLastStartUser;
                survey.SurveyStatusInfo.SurveyLastStartUserName = statusDTO.SurveyLastStartUserName;
            }
        }

        /// <summary>
        /// Does nothing without the deploy permission. Every exception except
        /// PublishQuestionnaireAlreadyInProgressException is logged and swallowed, so a failure at
        /// any step skips the steps after it and the caller sees no error.
        /// </summary>
        public static void DeploySurvey(int clientId, int userId, int surveyId, TimeZoneInfo timeZone)
        {
            try
            {
                if (DataContext.Get(clientId).Security.HasPermission(Permissions.DeploySurvey, surveyId, userId))
                {
                    // -1 marks no published version; the version-dependent steps below run only
                    // when publishing replaced it.
                    int version = -1;

                    using (var questionnaireManager = ContextProvider.GetQuestionnaireManagementContext(clientId, false))
                    {
                        version = questionnaireManager.PublishQuestionnaire(surveyId, userId).Version;
                    }

                    // Quota recalculation and the metadata export run before the version check, so
                    // they do not depend on the returned version.
                    RecalculateQuotas(clientId, surveyId, userId, timeZone);

                    UploadMarketSightMetadata(clientId, userId, surveyId);

                    if (version != -1)
                    {
                        // Responses are moved to the new questionnaire version first; the
                        // reporting and cache steps that follow all use the same version number.
                        DataContext.Current.Respondent[surveyId].UpdateResponsesVariables(version, true);
                        DataContext.Current.AdvancedAnalytics.RunSentimentAnalysis(surveyId, userId);

                        UpdateReportingDatabase(clientId, surveyId, userId, timeZone, version);
                        CacheSurveyJson(clientId, surveyId, version, userId);
                        CacheSurvey(surveyId, version, clientId);
                    }
                }
            }
            catch (PublishQuestionnaireAlreadyInProgressException)
            {
                throw;
            }
            catch(Exception ex)
            {                                    
                Torrira.Diagnostic.Logger.Error(ex, "Could not publish questionnaire");         
            }
        }

        private static void CacheSurvey(int surveyId,int version , int clientId)
        {
            // The request goes to the S2Url site with the survey id, version and client id in the
            // path and query; the PUT carries no body.
            var url = string.Format($"{Evsano.Data.SitesInfo.Current.S2Url}s/cacheSurvey/{surveyId}?surveyVersion={version}&clientId={clientId}");
            using (var httpClient = new HttpClient())
            {
                httpClient.PutAsync(url, null);
                Torrira.Diagnostic.Logger.Info($"Cached Survey id: {surveyId}, version: {version}, client id: {clientId}");
            }
        }

        private static void CacheSurveyJson(int clientId, int surveyId, int questionnaireVersion, int userId)
        {
            if(DataContext.Get(clientId).Survey.IsOfflineSurvey(surveyId))
            {
                // Only offline surveys get the compiled JSON cache. It is built on a thread-pool
                // task that DeploySurvey does not wait for, so its errors never reach
                // DeploySurvey's catch.
                Task.Run(() => new DataServiceCompiledQuestionnaireCache(new SurveyCompiler()).CacheJson(clientId, surveyId, questionnaireVersion, userId));
            }
        }

        private static void UpdateReportingDatabase(int clientId, int surveyId, int userId, TimeZoneInfo timeZone, int questionnaireVersion)
        {
            var transformationConfig = new QuestionnaireModelReportingTransformationConfig(surveyId, questionnaireVersion, userId);

            int taskId = 0;
            string name = $"Updating reporting database for user {userId}";
            string description = $"Updating reporting database for project Id {clientId}, User {surveyId}";

            // Keeps one reporting conversion task per survey and user. If none exists, one is
            // created to execute now; otherwise the first row's Id is reused and that task is
            // reset to Pending with the new config.
            var tasks = DataContext.Current.Task.GetTasksForApplication(surveyId, TaskApplication.ReportingQuestionnaireConvertion.ToString(), userId);

            if (tasks.Rows.Count == 0)
            {
                // The config is stored serialized together with its type name.
                taskId = DataContext.Current.Task.CreateTask(userId, surveyId, name, description, ScheduleType.ExecuteNow, DateTime.UtcNow, TaskStatus.Pending,
                                                                        Serializer.Serialize(transformationConfig), transformationConfig.GetType().ToString(), TaskApplication.ReportingQuestionnaireConvertion, filePath: "SATModelConvertion");
            }
            else
            {
                taskId = int.Parse(tasks.Rows[0]["Id"].ToString());
                DataContext.Current.Task.UpdateTask(userId, surveyId, taskId, name, description, ScheduleType.ExecuteNow, DateTime.UtcNow, TaskStatus.Pending,
                                                                        Serializer.Serialize(transformationConfig), transformationConfig.GetType().ToString(), TaskApplication.ReportingQuestionnaireConvertion);
            }
        }

        private static void RecalculateQuotas(int clientId, int surveyId, int userId, TimeZoneInfo timeZone)
        {
            var deployData = (DeployInfoDTO)SurveyContext.GetDeployInfo(clientId, surveyId, timeZone);

            // A quota calculation task is queued only when a quota date exists and the survey was
            // either never published or had its quotas changed after the last publish. Missing
            // deploy data or a null quota date queues nothing.
            if (deployData != null)
                if (deployData.QuotaLastModificationDate != null)
                    if (deployData.PublishedDate == null || deployData.QuotaLastModificationDate > deployData.PublishedDate)
                        DataContext.Current.Quota[surveyId].CreateTaskForQuotaCalculation(userId, new QuotasCalculationConfigDTO(true));
        }
        
        /// <summary>
        /// Queues a full dataset export for the survey. It returns without queuing when an
        /// extraction is already processing or pending, when the client has no id for the export
        /// service, or when the survey is not marked for publishing there.
        /// </summary>
        public static void ReplaceMarketSightDataset(int clientId, int userId, int surveyId , MarketSightCasesExtractionType casesExtractionType, MarketSightExtractionType extractionType)
        {
            Evsano.Model.EvsanoDatabase.Client client = DataContext.System.GetClient(clientId, true);
            DataContext dataContext = DataContext.Get(clientId);

            if (dataContext.MarketSight.HasProcessingOrPendingExtractions(surveyId, false))
            {
                Torrira.Diagnostic.Logger.Info(string.Format("Cannot replace dataset (ID: {0}), there is already a pending extration for this survey", surveyId));
                return;
            }

            SurveyDTO survey = dataContext.Survey.GetSurvey(surveyId);

            if (String.IsNullOrWhiteSpace(client.MarketSightId) || !survey.PublishInMarketSight)
            {
                return;
            }

            // Both export methods build the same configuration, apart from the extraction type and
            // the respondent filter.
            Torrira.Business.DataProcessing.DTSBaseExportTaskConfiguration config = new Torrira.Business.DataProcessing.DTSBaseExportTaskConfiguration() { DataFormat = "MarketSight" };
            config.UserId = userId;
            config.ProjectName = survey.Name;
            config.IncludeAllVariables = true;
            config.SetParameter("OutputFileDir", DataContext.Current.MarketSight.GetDatasetFilesDirectory());
            config.SetBoolParameter("DapresyDataFormat", true);
            config.SetBoolParameter("DichotomizedMultiple", true);
            config.SetBoolParameter("IncludeOpenEnds", true);
            config.SetBoolParameter("StripHtml", true);
            config.SetIntParameter("MarketSightExtractionType", (int)extractionType);

            // When dataset info already exists, the export gets a respondent filter for this
            // client, restricted to completed dispositions if CompletedOnly was chosen; otherwise
            // no filter is set.
            if (dataContext.MarketSight.GetDatasetInfo(surveyId, false) != null)
            {
                var filter = new RespondentFilter();
                filter.ClientId = clientId;

                if(casesExtractionType == MarketSightCasesExtractionType.CompletedOnly)                
                    filter.Dispositions = new List<string>() { DispositionCode.Completed.ToValueString() };
               

                config.DataFilter = filter;
            }

            // Replace the MS dataset with a full one
            string taskName = "MarketSight dataset exportation task";
            // A task id of 0 means no task exists yet for this survey and application, so one is
            // created; otherwise the existing task is reused.
            int taskId = dataContext.Task.GetTaskId(surveyId, TaskApplication.MarketSightExportation);

            if (taskId == 0)
            {
                dataContext.Task.CreateTask(
                    userId, surveyId, taskName, "",
                    ScheduleType.OneTimeOnly, DateTime.UtcNow, TaskStatus.Pending,
                    Serializer.Serialize(config), config.GetType().ToString(),
                    TaskApplication.MarketSightExportation, config.DataFormat);
            }
            else
            {
                Evsano.Model.ClientDatabase.Task task = dataContext.Task.GetTask(taskId);
                // An existing task that is Pending or Running is left alone and the method
                // returns; in any other status, it is overwritten with the new config and set to
                // Pending.
                if (task != null && (task.StatusEnum == TaskStatus.Pending || task.StatusEnum == TaskStatus.Running))
                {
                    Torrira.Diagnostic.Logger.Info(string.Format("Cannot replace dataset (ID: {0}), there is already a pending task (ID: {1}) for this survey", surveyId, taskId));
                    return;
                }

                dataContext.Task.UpdateTask(
                    userId, surveyId, taskId, taskName, "",
                    ScheduleType.OneTimeOnly, DateTime.UtcNow, TaskStatus.Pending,
                    Serializer.Serialize(config), config.GetType().ToString(),
                    TaskApplication.MarketSightExportation, config.DataFormat);
            }
        }

        /// <summary>
        /// Queues a metadata export with the AppendVariables extraction type. It makes the same
        /// client and survey checks as the dataset method, but does not check for pending
        /// extractions.
        /// </summary>
        public static void UploadMarketSightMetadata(int clientId, int userId, int surveyId)
        {
            Evsano.Model.EvsanoDatabase.Client client = DataContext.System.GetClient(clientId, true);
            DataContext dataContext = DataContext.Get(clientId);
            SurveyDTO survey = dataContext.Survey.GetSurvey(surveyId);

            if (String.IsNullOrWhiteSpace(client.MarketSightId) || !survey.PublishInMarketSight)
            {
                return;
            }

            Torrira.Business.DataProcessing.DTSBaseExportTaskConfiguration config = new Torrira.Business.DataProcessing.DTSBaseExportTaskConfiguration() { DataFormat = "MarketSight" };
            config.UserId = userId;
            config.ProjectName = survey.Name;
            config.IncludeAllVariables = true;
            config.SetParameter("OutputFileDir", DataContext.Current.MarketSight.GetDatasetFilesDirectory());
            config.SetBoolParameter("DapresyDataFormat", true);
            config.SetBoolParameter("DichotomizedMultiple", true);
            config.SetBoolParameter("IncludeOpenEnds", true);
            config.SetBoolParameter("StripHtml", true);
            config.SetIntParameter("MarketSightExtractionType", (int)MarketSightExtractionType.AppendVariables);

            // Replace the MS dataset with a simple metadata-only one
            string taskName = "MarketSight metadata exportation task";
            // Uses the same task id as the dataset export and updates that task whatever its
            // status, so it replaces whatever configuration that task held.
            int taskId = dataContext.Task.GetTaskId(surveyId, TaskApplication.MarketSightExportation);

            if (taskId == 0)
            {
                dataContext.Task.CreateTask(
                    userId, surveyId, taskName, "",
                    ScheduleType.OneTimeOnly, DateTime.UtcNow, TaskStatus.Pending,
                    Serializer.Serialize(config), config.GetType().ToString(),
                    TaskApplication.MarketSightExportation, config.DataFormat);
            }
            else
            {
                dataContext.Task.UpdateTask(
                    userId, surveyId, taskId, taskName, "",
                    ScheduleType.OneTimeOnly, DateTime.UtcNow, TaskStatus.Pending,
                    Serializer.Serialize(config), config.GetType().ToString(),
                    TaskApplication.MarketSightExportation, config.DataFormat);
            }
        }

        private static bool IsImageAreaEvaluatorInS2(IQuestionnaireContext context, IQuestionType questionType)
        {
            // True only for a non-null context with UseS2 set and a question type named exactly
            // ImageAreaEvaluator; a null context gives false.
            return (context != null && context.UseS2 && questionType.Name == "ImageAreaEvaluator");
        }

        /// <summary>
        /// Should render softprompt when Image Area Evaluator is not used (or S2 is not activated)
        /// </summary>
        public static bool ShouldRenderSoftPromptChoiceCode(IQuestionnaireContext context, IQuestion question)
        {
            // Renders unless the question's type is the image area evaluator under S2; a null
            // context always renders.
            return !IsImageAreaEvaluatorInS2(context, question.Type);
        }

        /// <summary>
        /// Same test as the soft-prompt check, but it takes the question type directly.
        /// </summary>
        public static bool ShouldRenderDefaultChoice(IQuestionnaireContext context, IQuestionType questionType)
        {
            return !IsImageAreaEvaluatorInS2(context, questionType);
        }
    }
}
