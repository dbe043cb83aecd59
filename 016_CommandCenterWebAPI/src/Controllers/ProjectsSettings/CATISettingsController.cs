/*
 * Saves a project's CATI settings. The call delay, idle timeout and connection limit are written
 * to the project's CATI mode settings and saved first. Monitoring goals are then written to the
 * interviewer field's database, but only when they are sent and the user holds the
 * monitoring-goals permission. The goals are a config record plus a list of counted question
 * aliases. Both are loaded, changed and registered with one PersistenceManager, which writes them
 * in a single Persist call.
 */
using Evsano.Framework.Security;
using CommandCenter.API.Definition.Settings;
using CommandCenter.WebAPI.Converters;
using CommandCenter.WebAPI.Filters;
using DirectoryServer.ProjectManagement;
using CATISettings = CommandCenter.API.Definition.Settings.CATISettings;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using Torrira.CommandCenter.Data;
using Torrira.Data;
using Torrira.Service;

namespace CommandCenter.WebAPI.Controllers.ProjectsSettings
{
    /// <summary>
    /// This controller manages retrieval and update of CATI settings for a project.
    /// </summary>
    public class CATISettingsController : BaseApiController
    {
        /// <summary>
        /// Save the CATI settings
        /// </summary>
        /// <param name="projectId"></param>
        /// <param name="settings"></param>
        [AuthorizeSecurityRole(SecurityRole.Client)]
        [AuthorizeObject("projectId", "MODIFY")]
        public HttpResponseMessage Put(int projectId, [FromBody] CATISettings settings)
        {
            ProjectContainer project = new ProjectContainer(CurrentIdentity.DirectoryServerClient, (uint)projectId);
            // A project whose interviewer project ID is 0 gets 404 NOT FOUND, and nothing is
            // saved.
            if (project == null || project.InterviewerProjectId == 0)
            {
                return Request.CreateResponse(HttpStatusCode.NotFound);
            }
            project.CatiProjects.Settings.CatiSettings.DelayBetweenCalls = settings.CallDelay;
            project.CatiProjects.Settings.CommonSettings.MinutesBeforeSessionTimeOut = settings.IdleTimeout;
            project.CatiProjects.Settings.CommonSettings.MaximumConcurrentConnection = settings.SimultaneousConnections;
            // The three assignments above are saved here, before any monitoring change, so the
            // mode settings are already stored if the monitoring update later throws.
            project.CatiProjects.SaveProjectModeSettings();

            // If the goals are absent, or the user lacks USE_MON_GOALS on the project, they are
            // skipped without error and the response is still 200 OK.
            if (settings.MonitoringGoals != null && SecurityHelper.HasUSMPermissionOnObject(CurrentIdentity, projectId, "USE_MON_GOALS"))
            {
                UpdateMonitoringGoals(projectId, settings.MonitoringGoals);
            }

            return Request.CreateResponse(HttpStatusCode.OK);
        }

        /// <summary>
        /// Returns the first monitoring config row for the interviewer field. When there is none,
        /// it builds one with defaults (1 interview to monitor, minimum session duration 10, the
        /// other numbers 0) and adds it to the loaded collection for the caller to register and
        /// persist.
        /// </summary>
        private MonitoringCfgInfo GetMonitoringConfigInfo(int interviewerFieldId)
        {
            MonitoringCfgInfos infos = new MonitoringCfgInfos();
            infos.GetByProjectID(interviewerFieldId);
            MonitoringCfgInfo info;
            if (infos.Count == 0)
            {
                // insert default
                info = new MonitoringCfgInfo();
                info.ProjectID = interviewerFieldId;
                info.NbrInterviewsToMonitor = 1;
                info.MonitoringType = 0;
                info.NbrQuestionToCompletInterview = 0;
                info.MinSessionDuration = 10;
                info.MaxInterviewsPerDay = 0;

                infos.Add(info);
            }
            else
            {
                info = (MonitoringCfgInfo)infos[0];
            }

            return info;
        }

        private MonitoringGoals GetMonitoringGoals(int projectId)
        {
            var ifield = CurrentIdentity.DirectoryServerClient.GetInterviewerField((uint)projectId);
            ProviderFactory.Instance.SetProjectContext((int)ifield.ID, ifield.SQLServer);
            MonitoringGoals res = MonitoringGoalsConverter.Convert(GetMonitoringConfigInfo((int)ifield.ID));

            MonitoringCfgQuestionsThatCountInfos questionThatCountInfos = new MonitoringCfgQuestionsThatCountInfos();
            questionThatCountInfos.GetByProjectID((int)ifield.ID);
            res.QuestionsThatCount = questionThatCountInfos.Cast<MonitoringCfgQuestionsThatCountInfo>().Select(q => q.QuestionAlias).ToArray();

            RecordedSessionInfos infos = new RecordedSessionInfos();
            infos.GetCompletedByProjectID((int)ifield.ID, CurrentIdentity.TimeZone, CurrentIdentity.USMContextId);
            res.CompletedToDate = infos.Count;

            infos.Clear();
            infos.GetCompletedByDate((int)ifield.ID, System.DateTime.Now.ToUniversalTime(), CurrentIdentity.TimeZone, CurrentIdentity.USMContextId);
            res.CompletedToday = infos.Count;

            return res;
        }

        private void UpdateMonitoringGoals(int projectId, MonitoringGoals monitoringGoals)
        {
            var ifield = CurrentIdentity.DirectoryServerClient.GetInterviewerField((uint)projectId);
            // The project context is set for this interviewer field and its SQL server before the
            // connection below is fetched and before the config and question rows are loaded.
            ProviderFactory.Instance.SetProjectContext((int)ifield.ID, ifield.SQLServer);
            System.Data.IDbConnection connection = ProviderFactory.Instance.GetProjectConnection((int)ifield.ID);

            PersistenceManager manager = new PersistenceManager();
            // Changes registered with this manager are written over the project connection only
            // when Persist is called at the end of the method.
            manager.Connection = connection;

            MonitoringCfgInfo info = GetMonitoringConfigInfo((int)ifield.ID);
            // The incoming goal values overwrite the loaded or default config, and several are
            // cast to int to fit the record's fields.
            info.MonitoringType = (int)monitoringGoals.MonitoringType;
            info.MaxInterviewsPerDay = (int)monitoringGoals.MaxInterviewsPerDay;
            info.MinSessionDuration = monitoringGoals.MinSessionDuration;
            info.NbrQuestionToCompletInterview = (int)monitoringGoals.QuestionsToCompleteInterview;
            info.NbrInterviewsToMonitor = monitoringGoals.InterviewsToMonitor;
            manager.addReference(info);

            MonitoringCfgQuestionsThatCountInfos questionThatCountInfos = new MonitoringCfgQuestionsThatCountInfos();
            questionThatCountInfos.GetByProjectID((int)ifield.ID);

            // remove old or missing
            foreach (MonitoringCfgQuestionsThatCountInfo questionInfo in questionThatCountInfos)
            {
                // Stored aliases missing from the posted list are marked deleted, and a null list
                // marks them all. With Q1 and Q2 stored and Q2 and Q3 posted, Q1 is marked deleted
                // here, Q3 is added below, and Q2 is left unchanged.
                if (monitoringGoals.QuestionsThatCount == null || !monitoringGoals.QuestionsThatCount.Any(x => x == questionInfo.QuestionAlias))
                {
                    questionInfo.MarkDeleted();
                }
            }

            // add new
            if (monitoringGoals.QuestionsThatCount != null)
            {
                foreach (string question in monitoringGoals.QuestionsThatCount)
                {
                    // The check runs against the collection as it grows, so an alias posted twice
                    // is added only once.
                    if (!questionThatCountInfos.OfType<MonitoringCfgQuestionsThatCountInfo>().Any(x => x.QuestionAlias == question))
                    {
                        questionThatCountInfos.Add(new MonitoringCfgQuestionsThatCountInfo { ProjectID = (int)ifield.ID, QuestionAlias = question });
                    }
                }
            }

            manager.addReference(questionThatCountInfos);
            // A single Persist writes both the config record and the question additions and
            // deletions.
            manager.Persist();
        }
    }
}
