/*
 * Web API controllers that list a project's modules from the directory server and start work on
 * them. Most GET actions fill an ItemKind filter array (a kind plus its allowed item types), call
 * GetObjectsAdvanced under a project or company id with a state list, and hand the resulting
 * DataTable to a converter. Where paging parameters exist, DataTableHelper applies offset, limit,
 * sort, search and filter in the caller's language. The PUT actions pass saving to ModulesHelper,
 * except questionnaire synchronization. That action appends to a JSON history kept on the module's
 * item page between StartModification and StopModification, then queues an integration task.
 */
using CommandCenter.API;
using CommandCenter.API.Definition.AgentAssignments;
using CommandCenter.API.Definition.Projects;
using CommandCenter.API.Definition.System;
using CommandCenter.WebAPI.App_Start;
using CommandCenter.WebAPI.Converters;
using CommandCenter.WebAPI.Filters;
using DirectoryServer;
using DirectoryServer.ProjectManagement;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Evsano.Framework.Security;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using System.Web.Http.ModelBinding;
using Vx_Common;
using Torrira.Common.Collections;
using Torrira.Service.IntegrationService;
using Torrira.Service.IntegrationService.Data;
using Torrira.Service.IntegrationService.Proxies;
using Torrira.Service.IntegrationService.Tasks;
using Torrira.Resources.ResourceManager;

namespace CommandCenter.WebAPI.Controllers.Modules
{
    /// <summary>
    /// Lists the modules of a project, or the company's folders and projects, depending on the
    /// requested module type.
    /// </summary>
    public class ProjectModulesAssignmentController : BaseApiController
    {

        #region GET

        /// <summary>
        /// Branches on moduletype: "none", "pronto" (with a system-module variant), "cati", and
        /// anything else. The project READ check runs only after the "none" branch has returned, so
        /// it applies to the other three paths.
        /// </summary>
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Get(int projectId, string moduletype = "none", bool IsSystemModule = false, int? offset = null, int? limit = null, string sort = null, string search = null, string filter = null)
        {
            // Company-level listing: projectId is not used here, and results come from the working
            // company's group.
            if (moduletype == "none")
            {
                IEnumerable<WorkflowProject> retVal = Enumerable.Empty<WorkflowProject>();
                var companyId = CurrentIdentity.DirectoryServerClient.GetTopGroupWithKindForWorkingCompany(ItemKind.Company);
                uint headQuarterId = 0;

                // headQuarterId keeps its value of 0 unless exactly one Project-kind group exists
                // under the company. Zero rows or two or more rows both pass 0 to the converter.
                var result = CurrentIdentity.DirectoryServerClient.GetGroups((uint)companyId, ItemKind.Project, false);
                if (result.RowCount() == 1)
                {
                    headQuarterId = result.GetDataTable().Rows[0].Field<uint>("ID");
                }

                var temp = new DirectoryServerClient.ItemKind[2];
                uint[] states = { (uint)ItemState.Operational };

                // Two filter entries, folders and projects, each with an empty type list. Only
                // Operational items are requested.
                temp = new DirectoryServerClient.ItemKind[2];
                temp[0]._kind = (uint)ItemKind.Folder;
                temp[0]._types = new uint[] { };
                temp[1]._kind = (uint)ItemKind.Project;
                temp[1]._types = new uint[] { };
                result = CurrentIdentity.DirectoryServerClient.GetObjectsAdvanced((uint)companyId, states, temp, new uint[] { }, String.Empty, String.Empty, true);
                retVal = ProjectsConverter.ConvertWorkflowProject(result.GetDataTable(), CurrentIdentity.DirectoryServerClient, headQuarterId);

                // Converted rows are paged, sorted, searched and filtered here rather than by the
                // directory server query.
                return Request.CreateResponse(DataTableHelper.GetDataTableResult(retVal, CurrentIdentity.Language, offset, limit, sort, search, filter));
            }
            // Every module branch below needs USM READ permission on the project; without it the
            // response is 403 with no body.
            if (!SecurityHelper.HasUSMPermissionOnObject(CurrentIdentity, projectId, "READ"))
            {
                return Request.CreateResponse(HttpStatusCode.Forbidden);
            }



            if (moduletype == "pronto")
            {
                IEnumerable<WorkflowProntoModules> retVal = Enumerable.Empty<WorkflowProntoModules>();
                // Regular Pronto modules need two queries whose results are merged; system modules
                // need only one.
                if (!IsSystemModule)
                {
                    var temp = new DirectoryServerClient.ItemKind[2];
                    uint[] states = { (uint)ItemState.PendingModificationAllowed };

                    temp = new DirectoryServerClient.ItemKind[2];
                    // The first query takes survey pages of the three application types together
                    // with workflow surveys of the CATI questionnaire type, in the
                    // PendingModificationAllowed state.
                    temp[0]._kind = (uint)ItemKind.SurveyPage;
                    temp[0]._types = new uint[] { (uint)ItemType.SurveyApplication, (uint)ItemType.SurveyApplicationModule, (uint)ItemType.SpecialSurveyApplication };
                    temp[1]._kind = (uint)ItemKind.WorkflowSurvey;
                    temp[1]._types = new uint[] { (uint)ItemType.CatiQuestionnaire };
                    IVoxDataList result1 = CurrentIdentity.DirectoryServerClient.GetObjectsAdvanced((uint)projectId, states, temp, new uint[] { }, String.Empty, String.Empty, false);

                    temp = new DirectoryServerClient.ItemKind[1];
                    temp[0]._kind = (uint)ItemKind.SurveyPage;
                    temp[0]._types = new uint[] { (uint)ItemType.SurveyAccess };
                    // The second query takes only SurveyAccess pages. These are enriched below and
                    // passed to the converter as a separate table.
                    var result2 = CurrentIdentity.DirectoryServerClient.GetObjectsAdvanced((uint)projectId, states, temp, new uint[] { }, String.Empty, String.Empty, false);

                    // The column must exist before the loop, because each row is assigned into it
                    // by name.
                    result2.Datatable.Columns.Add("CatiModuleId", typeof(uint));

                    foreach (DataRow dr in result2.Datatable.Rows)
                    {
                        var projectdepId = (uint)dr["Id"];
                        // One directory server call per access row. Its cost grows with the number
                        // of SurveyAccess pages in the project.
                        var CatiModuleId = CurrentIdentity.DirectoryServerClient.GetLongItemPageField(projectdepId, 1001, "CatiProjectId");
                        dr["CatiModuleId"] = CatiModuleId;
                    }
                    // The converter receives both tables and the client, so it can join
                    // application rows with their access rows.
                    retVal = ModuleAssignmentConverter.Convert(result1.GetDataTable(), result2.GetDataTable(), CurrentIdentity.DirectoryServerClient).ToList();
                }
                else
                {
                    // System modules are SurveyPage items of the SystemSurveyModule type. No
                    // access table exists, so null goes as the second table.
                    var temp = new DirectoryServerClient.ItemKind[1];
                    uint[] states = { (uint)ItemState.PendingModificationAllowed };


                    temp = new DirectoryServerClient.ItemKind[1];
                    temp[0]._kind = (uint)ItemKind.SurveyPage;
                    temp[0]._types = new uint[] { (uint)ItemType.SystemSurveyModule };
                    IVoxDataList result1 = CurrentIdentity.DirectoryServerClient.GetObjectsAdvanced((uint)projectId, states, temp, new uint[] { }, String.Empty, String.Empty, false);
                    retVal = ModuleAssignmentConverter.Convert(result1.GetDataTable(), null, CurrentIdentity.DirectoryServerClient).ToList();
                }

                return Request.CreateResponse(DataTableHelper.GetDataTableResult(retVal, CurrentIdentity.Language, offset, limit, sort, search, filter));
            }
            else if (moduletype == "cati")
            {
                // CATI modules are CatiProject items of the CatiSurveyModule type under the
                // project, converted with the single-table overload.
                IEnumerable<WorkflowCatiModules> retVal = Enumerable.Empty<WorkflowCatiModules>();
                var temp = new DirectoryServerClient.ItemKind[1];
                uint[] states = { (uint)ItemState.PendingModificationAllowed };

                temp = new DirectoryServerClient.ItemKind[1];
                temp[0]._kind = (uint)ItemKind.CatiProject;
                temp[0]._types = new uint[] { (uint)ItemType.CatiSurveyModule };
                IVoxDataList result1 = CurrentIdentity.DirectoryServerClient.GetObjectsAdvanced((uint)projectId, states, temp, new uint[] { }, String.Empty, String.Empty, false);

                retVal = ModuleAssignmentConverter.Convert(result1.GetDataTable(), CurrentIdentity.DirectoryServerClient).ToList();

                return Request.CreateResponse(DataTableHelper.GetDataTableResult(retVal, CurrentIdentity.Language, offset, limit, sort, search, filter));
            }
            else
            {
                // An unrecognised moduletype still returns the same paged result shape, built over
                // an empty list.
                IEnumerable<WorkflowProntoModules> retVal = Enumerable.Empty<WorkflowProntoModules>();
                return Request.CreateResponse(DataTableHelper.GetDataTableResult(retVal, CurrentIdentity.Language, offset, limit, sort, search, filter));
            }
        }


        #endregion

    }
    [ApiExplorerSettings(IgnoreApi = true)]

    public class ProjectLinkedToA4Controller : BaseApiController
    {
        #region GET

        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Get(int moduleId, int surveyId)
        {
            // The working company id is cast to int for the helper. The returned project id is
            // sent back as-is with 200.
            var projectId = ModulesHelper.GetProjectLinkedToSurvey((int)CurrentIdentity.DirectoryServerClient.WorkingCompanyId, surveyId, moduleId);
            return Request.CreateResponse(HttpStatusCode.OK, projectId);
        }
        #endregion
    }

    /// <summary>
    /// Builds a readable text report from the import and extract results stored on a module's
    /// WorkflowSurvey page.
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
    public class ProjectModuleSynchronizationReportController : BaseApiController
    {
        #region GET
        /// <summary>
        /// Retrieves the synchronizer status logs
        /// </summary>
        /// <param name="projectId">The project Id.</param>
        /// <param name="moduleId">The module Id.</param>
        /// <returns>The synchronizer status logs</returns>
        [HttpResponseContentType(typeof(IEnumerable<IntegrationTaskDTO>))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        [AuthorizeObject("projectId", "READ")]
        public HttpResponseMessage Get(int projectId, int moduleId)
        {
            ResourceManager resourceManager = Torrira.Service.InternationalService.Instance.RessourceManagerInstance;

            // The module id is read as a WorkflowSurvey item. Its properties are indexed by field
            // name through SortedListEx.
            var item = CurrentIdentity.DirectoryServerClient.GetItemPageProperties((uint)moduleId, ItemKind.WorkflowSurvey);


            StringBuilder sb = new StringBuilder();

            // The stored value has the form "key:arg1,arg2". The key is translated into a format
            // string, and the comma-separated part becomes its arguments. For example,
            // "ImportDone:3,5" gives the translation of ImportDone with {0}=3 and {1}=5, because
            // the string[] is passed as the params array.
            var importResult = (string)((SortedListEx)item)["QuestionnaireImportResult"] ?? string.Empty;
            if (!string.IsNullOrEmpty(importResult))
            {
                var importresultsplit = importResult.Split(':');
                sb.AppendLine(string.Format(resourceManager.GetStringTranslated(importresultsplit[0], CurrentIdentity.Language), importresultsplit[1].Split(',')));
            }

            // An empty or missing field skips this section, and the report then holds only the
            // import line.
            var exportresult = (string)((SortedListEx)item)["QuestionnaireExtractResult"] ?? string.Empty;
            if (!string.IsNullOrEmpty(exportresult))
            {

                sb.AppendLine();
                // Extract results hold several "key:args" entries separated by "<br>". Each entry
                // becomes its own line, prefixed with "- ", after a blank line.
                var entries = System.Text.RegularExpressions.Regex.Split(exportresult, "<br>");
                foreach (var ent in entries) {
                    var exportresultsplit = ent.Split(':');
                    sb.AppendLine(string.Format("- " + resourceManager.GetStringTranslated(exportresultsplit[0], CurrentIdentity.Language), exportresultsplit[1].Split(',')));
                }

            }
            // The report is returned as one string with line breaks, not as a list.
            return Request.CreateResponse(HttpStatusCode.OK, sb.ToString());
        }
        #endregion
    }

    /// <summary>
    /// Returns a module's synchronization history, newest first, in the same paged shape as the
    /// other list endpoints.
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
    public class ProjectModuleSynchronizationHistoryController : BaseApiController
    {
        #region GET
        /// <summary>
        /// Retrieves the synchronizer status logs
        /// </summary>
        /// <param name="projectId">The project Id.</param>
        /// <param name="moduleId">The module Id.</param>
        /// <returns>The synchronizer status logs</returns>
        [HttpResponseContentType(typeof(IEnumerable<IntegrationTaskDTO>))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        [AuthorizeObject("projectId", "READ")]
        public HttpResponseMessage Get(int projectId, int moduleId, int type = 0, int? offset = null, int? limit = null, string sort = null, string search = null, string filter = null)
        {
            ProjectContainer project = new ProjectContainer(CurrentIdentity.DirectoryServerClient, (uint)projectId);
            var deployment = (ProjectDeploymentA4S)((ProjectMode)project.A4SProjects).GetDeployment((uint)moduleId);

            // The history is a JSON array of SyncItemHistory stored in the SyncHistoryJSON field
            // of the module's WorkflowSurvey page. A missing field falls back to an empty list.
            var a4sSynchronizationHistory = CurrentIdentity.DirectoryServerClient.GetItemPageProperties((uint)moduleId, ItemKind.WorkflowSurvey);
            //Converting Json String to List<SyncHistory>.
            var res = Newtonsoft.Json.JsonConvert.DeserializeObject<List<SyncItemHistory>>((string)((SortedListEx)a4sSynchronizationHistory)["SyncHistoryJSON"] ?? string.Empty) ?? new List<SyncItemHistory>();
            ResourceManager resourceManager = Torrira.Service.InternationalService.Instance.RessourceManagerInstance;

            // Mode is stored as a resource key, such as the one the synchronize action writes. It
            // is replaced by its translation before sorting and paging.
            foreach (var item in res)
            {
                item.Mode = resourceManager.GetStringTranslated(item.Mode, CurrentIdentity.Language);
            }
            // Sorting by Date descending happens before DataTableHelper, so the default order puts
            // the latest sync first.
            return Request.CreateResponse(DataTableHelper.GetDataTableResult(res.OrderByDescending(item => item.Date), CurrentIdentity.Language, offset, limit, sort, search, filter));
        }
        #endregion
    }

    /// <summary>
    /// Queues a variable synchronization between the questionnaire linked to a module and its
    /// destination survey.
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
    public class ProjectModuleSynchronizeQuestionnaireController : BaseApiController
    {
        #region PUT

        /// <summary>
        /// Synchronizes variables between the questionnaires linked to the module.
        /// </summary>
        /// <param name="projectId"></param>
        /// <param name="moduleId"></param>
        /// <param name="syncParams"></param>
        [AuthorizeSecurityRole(SecurityRole.Client)]
        [AuthorizeObject("projectId", "MODIFY")]
        public HttpResponseMessage Put(int projectId, int moduleId, [FromBody] QuestionnaireSynchronizationParams syncParams)
        {
            // At most one VariableSynchronization task per project can be New or InProgress. If
            // one exists, nothing is written or queued, and the response is still 200.
            var integrationTasksMgr = new IntegrationServiceDataManager();
            if (!integrationTasksMgr.GetIntegrationTasks(projectId).Any(x => x.Type == TaskType.VariableSynchronization && (x.Status == TaskStatus.New || x.Status == TaskStatus.InProgress)))
            {
                ProjectContainer project = new ProjectContainer(CurrentIdentity.DirectoryServerClient, (uint)projectId);
                var deployment = (ProjectDeploymentA4S)((ProjectMode)project.A4SProjects).GetDeployment((uint)moduleId);

                // The history update and the task creation happen only when StartModification
                // returns 0. Any other result leads to a plain 200 with no change.
                if (CurrentIdentity.DirectoryServerClient.StartModification((uint)moduleId) == 0)
                {
                    // The finally block releases the modification lock on the module even if
                    // reading, parsing or writing the history throws.
                    try
                    {
                        //Adding entry to A4S synchronization history.
                        var a4sSynchronizationHistory = CurrentIdentity.DirectoryServerClient.GetItemPageProperties((uint)moduleId, ItemKind.WorkflowSurvey);
                        //Converting Json String to List<SyncHistory>.
                        var res = Newtonsoft.Json.JsonConvert.DeserializeObject<List<SyncItemHistory>>((((SortedListEx)a4sSynchronizationHistory)["SyncHistoryJSON"] ?? string.Empty).ToString().Replace("&#34", "\"")) ?? new List<SyncItemHistory>();
                        //Adding new sync with New questions.
                        res.Add(new SyncItemHistory());
                        // lastSyncDone is the entry just added. Its Mode is a resource key that
                        // the history endpoint translates when reading.
                        var lastSyncDone = res.Last();
                        lastSyncDone.Mode = "##Labels_SynchronizationMode_SynchronizeNew##";
                        // Selected question identifiers are stored comma-joined. A null list is
                        // stored as an empty string.
                        lastSyncDone.Questions = syncParams.Questions != null ? String.Join(",", syncParams.Questions) : String.Empty;
                        // The whole list, including all earlier entries, is serialized and written
                        // back over the field.
                        CurrentIdentity.DirectoryServerClient.SetStringItemPageField((uint)moduleId, ItemKind.WorkflowSurvey, "SyncHistoryJSON", Newtonsoft.Json.JsonConvert.SerializeObject(res));
                    }
                    finally
                    {
                        CurrentIdentity.DirectoryServerClient.StopModification((uint)moduleId);
                    }

                    // The source survey is the deployment's QuestionnaireId when it is positive,
                    // otherwise the project's QuestionnaireId. For example, a deployment value of
                    // 0 and a project value of 42 gives 42.
                    var settings = new SurveySynchronizationSettings()
                    {
                        ModuleId = moduleId,
                        // For historical reason, we should consider the QuestionnaireId property first.
                        SourceSurveyId = (int)(deployment.DeploymentSettings.QuestionnaireId > 0 ? (uint)deployment.DeploymentSettings.QuestionnaireId : project.QuestionnaireId),
                        DestinationSurveyId = deployment.DeploymentSettings.SurveyId,
                        Language = CurrentIdentity.Language,
                        SelectedQuestions = syncParams.Questions?.ToArray(),
                        ImportType = syncParams.ImportType
                    };

                    // The settings travel as a JSON string in Parameters. The task is created as
                    // New, which is the status the check above looks for, so a second request is
                    // ignored until this task leaves New and InProgress.
                    var integrationTask = new IntegrationTaskDTO()
                    {
                        Type = TaskType.VariableSynchronization,
                        ProxyType = ProxyType.CommandCenter,
                        Status = TaskStatus.New,
                        ProjectId = projectId,
                        Parameters = Newtonsoft.Json.JsonConvert.SerializeObject(settings),
                        CreatedBy = CurrentIdentity.DSUserId
                    };
                    integrationTasksMgr.CreateTask(integrationTask);
                }
            }
            // The same 200 is returned whether a task was queued or skipped. Callers cannot tell
            // the two apart from the status.
            return Request.CreateResponse(HttpStatusCode.OK);
        }

        #endregion
    }


    /// <summary>
    /// Returns the distinct user or group ids assigned to a project's CATI modules, or to one of
    /// them.
    /// </summary>
    public class ProjectModuleUsersController : BaseApiController
    {
        #region GET
        [HttpResponseContentType(typeof(List<int>))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        [AuthorizeObject("projectId", "READ")]
        public HttpResponseMessage Get(int projectId, int moduleId)
        {
            // The project container is built once and used for deployment lookups inside the loop.
            ProjectContainer project = new ProjectContainer(CurrentIdentity.DirectoryServerClient, (uint)projectId);

            List<int> retVal = new List<int>();
            var catiModules = GetCatiModules(projectId);

            // A moduleId of 0 means all CATI modules. Any other value narrows the list to that
            // module, which can leave it empty.
            if (moduleId != 0)
            {
                catiModules = catiModules.Where(x => x.Id.Equals(moduleId)).ToList();
            }

            foreach (var module in catiModules)
            {
                // The deployment is looked up among CATI projects first; if that lookup yields
                // null, it falls back to CAWI projects.
                var deb = ModulesConverter.Convert(project.CatiProjects.GetDeployment((uint)module.Id) ?? project.CawiProjects.GetDeployment((uint)module.Id));
                retVal.AddRange(deb.CATIProperties.UsersOrGroups);
            }

            // Distinct drops ids assigned to several modules. For example, [5,7] and [7,9] give 5,
            // 7, 9.
            return Request.CreateResponse(HttpStatusCode.OK, retVal.Distinct());
        }
        #endregion

        #region PRIVATE METHODS
        /// <summary>
        /// Reads the project's CatiSurveyModule items in the PendingModificationAllowed state and
        /// converts them to Module objects.
        /// </summary>
        private IEnumerable<Module> GetCatiModules(int projectId)
        {
            var temp = new DirectoryServerClient.ItemKind[0];

            temp = new DirectoryServerClient.ItemKind[1];
            temp[0]._kind = (uint)ItemKind.CatiProject;
            temp[0]._types = new uint[] { (uint)ItemType.CatiSurveyModule };
            return ModulesConverter.Convert(CurrentIdentity.DirectoryServerClient.GetObjectsAdvanced((uint)projectId, new uint[] { (uint)ItemState.PendingModificationAllowed }, temp, new uint[] { }, String.Empty, String.Empty, false).GetDataTable(), CurrentIdentity.DirectoryServerClient);
        }
        #endregion
    }

    /// <summary>
    /// Lists the transfer line groups that can be chosen for a module, taken from the Pronto server
    /// that matches prontoId.
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
    public class ProjectModuleAdvancedTransferLinesController : BaseApiController
    {
        #region GET

        /// <summary>
        /// Gets the Transfer lines available for the users to choose on the TransferLinesEditor
        /// It is looking for the Line Groups in the Prontomanager based on the prontoId
        /// </summary>
        /// <param name="projectId"></param>
        /// <param name="moduleId"></param>
        /// <param name="prontoId"></param>
        [HttpResponseContentType(typeof(IEnumerable<AdvancedTransferLines>))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Get(int projectId, int moduleId, int prontoId)
        {
            // The Pronto server is reached through the system directory server, not the caller's
            // client. prontoId is first mapped through ModulesHelper.GetProntoId.
            var lines = Torrira.Service.DirectoryServerService.Instance.GetSystemDirectoryServer(uint.MaxValue).GetProntoServer(ModulesHelper.GetProntoId(prontoId)).LineGroupName;
            // The converter receives the line group names, the caller's client and moduleId, so it
            // can relate the lines to that module.
            return Request.CreateResponse(HttpStatusCode.OK, AdvancedTransferLinesConverter.Convert(lines, CurrentIdentity.DirectoryServerClient, moduleId));
        }
        #endregion
    }

    /// <summary>
    /// Saves interviewer assignments for a system module, with MODIFY permission checked on the
    /// module id.
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
    public class SystemModuleInterviewersController : BaseApiController
    {
        #region PUT

        /// <summary>
        /// Save Pronto Assignment changes
        /// </summary>
        /// <param name="moduleId"></param>
        /// <param name="module"></param>
        [AuthorizeSecurityRole(SecurityRole.Client)]
        [AuthorizeObject("moduleId", "MODIFY")]
        public HttpResponseMessage Put(int moduleId, [FromBody] ProntoModuleInterviewers module)
        {
            // moduleId is used only by the authorization attribute. The helper works from the body
            // and the caller's user id.
            ModulesHelper.SaveSystemModulesInterviewersChanges(CurrentIdentity.DSUserId, CurrentIdentity.DirectoryServerClient, module);
            return Request.CreateResponse(HttpStatusCode.OK);
        }
        #endregion
    }

    /// <summary>
    /// Lists Pronto-related modules across the working company instead of under a single project.
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
    [IgnoreNullsJsonFormatter]
    public class ProjectProntoModulesController : BaseApiController
    {
        #region GET
        /// <summary>
        /// Gets the Pronto Modules from the HeadQuarter project
        /// </summary>
        /// <param name="allState"></param>
        /// <returns></returns>
        [HttpResponseContentType(typeof(IEnumerable<Module>))]
        [AuthorizeSecurityRole(SecurityRole.System, SecurityRole.Client)]
        public HttpResponseMessage Get(bool allState = false)
        {
            // All queries here run against the top Company group, so results can span every
            // project of the company.
            uint companyId = CurrentIdentity.DirectoryServerClient.GetTopGroupWithKind(CurrentIdentity.DirectoryServerClient.WorkingCompanyId, ItemKind.Company);
            uint[] stateexp;
            // When allState is true, an empty array goes as the fourth query argument, as in the
            // other queries of this file. Otherwise that argument lists PendingModificationAllowed
            // and Operational.
            if (allState)
                stateexp = new uint[] { };
            else
                stateexp = new uint[] { (uint)ItemState.PendingModificationAllowed, (uint)ItemState.Operational };

            // Survey pages of five types, including SurveyAccess and ADOConnectionString, plus
            // CATI questionnaire workflow surveys.
            var temp = new DirectoryServerClient.ItemKind[2];
            temp[0]._kind = (uint)ItemKind.SurveyPage;
            temp[1]._kind = (uint)ItemKind.WorkflowSurvey;

            temp[0]._types = new uint[] { (uint)ItemType.SurveyApplication, (uint)ItemType.SurveyApplicationModule, (uint)ItemType.SurveyAccess, (uint)ItemType.SpecialSurveyApplication, (uint)ItemType.ADOConnectionString };
            temp[1]._types = new uint[] { (uint)ItemType.CatiQuestionnaire };

            // This overload of the converter takes only the table, with no directory server
            // client.
            IEnumerable<DashBoardModule> retVal = ModulesConverter.Convert(
                CurrentIdentity.DirectoryServerClient
                .GetObjectsAdvanced(companyId, new uint[] { (uint)ItemState.PendingModificationAllowed }, temp, stateexp, String.Empty, String.Empty, true)
                .GetDataTable()
            );

            return Request.CreateResponse(HttpStatusCode.OK, retVal);
        }

        #endregion GET
    }

    /// <summary>
    /// Saves the interviewers assigned to a Pronto module of a project.
    /// </summary>
    public class ProjectModuleInterviewersController : BaseApiController
    {
        #region PUT

        /// <summary>
        /// Saves the interviewers assigned to the Pronto module.
        /// </summary>
        /// <param name="projectId"></param>
        /// <param name="moduleId"></param>
        /// <param name="module"></param>
        [AuthorizeSecurityRole(SecurityRole.Client)]
        [AuthorizeObject("moduleId", "MODIFY")]
        public HttpResponseMessage Put(int projectId, int moduleId, [FromBody] ProntoModuleInterviewers module)
        {
            // projectId goes to the helper together with the caller's user id and client. MODIFY
            // is checked on the module, not on the project.
            ModulesHelper.SaveProntoInterviewersChanges(projectId, CurrentIdentity.DSUserId, CurrentIdentity.DirectoryServerClient, module);
            return Request.CreateResponse(HttpStatusCode.OK);
        }
        #endregion
    }

    /// <summary>
    /// Saves a Pronto module's advanced settings, with MODIFY permission checked on the project.
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
    public class ProjectModuleAdvancedController : BaseApiController
    {
        #region PUT

        /// <summary>
        /// Save Pronto Advanced Features changes
        /// </summary>
        /// <param name="projectId"></param>
        /// <param name="moduleId"></param>
        /// <param name="module"></param>
        [AuthorizeSecurityRole(SecurityRole.Client)]
        [AuthorizeObject("projectId", "MODIFY")]
        public HttpResponseMessage Put(int projectId, int moduleId, [FromBody] ProntoModuleAdvanced module)
        {
            // moduleId is not passed on here. The helper receives the project id, the user id, the
            // client and the body.
            ModulesHelper.SaveProntoAdvancedChanges(projectId, CurrentIdentity.DSUserId, CurrentIdentity.DirectoryServerClient, module);
            return Request.CreateResponse(HttpStatusCode.OK);
        }
        #endregion
    }
}
