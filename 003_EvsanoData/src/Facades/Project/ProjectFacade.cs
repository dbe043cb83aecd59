/*
 * Exposes folder, project, language, interviewer, task, data view, statistics, question and
 * audio-recording operations as REST calls through CommandCenterProxy, each authenticated with the
 * inherited Token. Read methods deserialize the returned JSON with Json.NET. When the response is
 * null or empty they substitute an empty sequence, a new DTO, zero or null, so callers must know
 * which fallback each method uses. Some results are adjusted locally after the call: folders get
 * permission objects from the current security context, project lists are filtered in memory, and
 * a single project's A4S flag is masked by the application mode. Deleting a project also clears
 * its MarketSight dataset information through the client's data context.
 */
using Evsano.API.DTO;
using Evsano.API.MultiMode;
using Evsano.API.MultiMode.DTO;
using Evsano.API.Projects;
using Evsano.API.Projects.DTO;
using Evsano.Data;
using Evsano.Framework;
using Evsano.Framework.Configuration;
using Evsano.Framework.Security;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Evsano.Data.Facades.Project
{
    public class ProjectFacade : MultiModeFacade, IProjectFacade
    {
        public ProjectFacade(MultiModeContext context) : base(context) { }

        #region Folders

        public IEnumerable<FolderDTO> GetFolders()
        {
            string apiResult = CommandCenterProxy.ExecuteGetRequest("projects/folders/", Token, false);

            // An empty or null response yields an empty sequence, so the permission loop below
            // does nothing.
            var folders = string.IsNullOrEmpty(apiResult) ? Enumerable.Empty<FolderDTO>() : JsonConvert.DeserializeObject<IEnumerable<FolderDTO>>(apiResult);

            // Each folder's permissions come from the current multi-mode security context, looked
            // up with the folder id as a Folder object and Project as the second object type.
            foreach (var folder in folders)
            {
                folder.Permissions = MultiModeContext.Current.Security.GetUserPermissionsObject(folder.Id, ObjectType.Folder, ObjectType.Project);
            }
            return folders;
        }

        public FolderDTO GetFolder(int id)
        {
            string apiResult = CommandCenterProxy.ExecuteGetRequest($"projects/folders/{id}", Token, false);
            // Unlike the data view methods, an empty response gives a fresh FolderDTO instead of
            // null.
            return string.IsNullOrEmpty(apiResult) ? new FolderDTO() : JsonConvert.DeserializeObject<FolderDTO>(apiResult);
        }

        public void CreateFolder(string name, int parentFolderId)
        {
            // The parent id is sent both in the query string and in the anonymous body object.
            CommandCenterProxy.ExecutePostRequest($"projects/folders?parentId={parentFolderId}", Token, new { Name = name, ParentFolderId = parentFolderId }, false);
        }

        public void UpdateFolder(int folderId, string name, int parentFolderId)
        {
            CommandCenterProxy.ExecutePutRequest($"projects/folders/{folderId}", Token, new { Name = name, ParentFolderId = parentFolderId });
        }

        public void DeleteFolder(int folderId)
        {
            CommandCenterProxy.ExecuteDeleteRequest($"projects/folders/{folderId}", Token);
        }

        public void StartFolder(int folderId, bool applyProjectInsideFolder)
        {
            // The boolean is written into the query string as True or False by string
            // interpolation.
            CommandCenterProxy.ExecutePutRequest($"projects/folders/{folderId}/start?applyProjectInsideFolder={applyProjectInsideFolder}", Token);
        }

        public void StopFolder(int folderId)
        {
            CommandCenterProxy.ExecutePutRequest($"projects/folders/{folderId}/stop", Token);
        }

        #endregion Folders

        #region Projects

        /// <summary>
        /// Gets the list of ProjectListItemDTO objects from the project list REST API method.
        /// </summary>
        /// <param name="ignoreProject">Project id to exclude from list</param>
        /// <param name="showRoleOnly">Only request projects with role sample assignment mode</param>
        /// <param name="moduleEnabled">Module that must be enabled</param>
        public IEnumerable<ProjectListItemDTO> GetProjectList(int? ignoreProject = null, bool? showRoleOnly = null, ModuleEnabled? moduleEnabled = null)
        {
            // Only an explicit true selects Role; null and false both leave mode null, which
            // interpolates as an empty value. So showRoleOnly = true with no module gives
            // projectlist/?sampleAssignmentMode=Role&moduleEnabled=.
            SampleAssignmentModeType? mode = showRoleOnly != null && showRoleOnly == true ? (SampleAssignmentModeType?)SampleAssignmentModeType.Role : null;
            var apiResult = CommandCenterProxy.ExecuteGetRequest($"projectlist/?sampleAssignmentMode={mode}&moduleEnabled={moduleEnabled}", Token, false);

            var projectList = Enumerable.Empty<ProjectListItemDTO>();
            if (!string.IsNullOrEmpty(apiResult))
            {
                // The ignoreProject filter is applied lazily by LINQ, so it runs when the caller
                // enumerates the result.
                projectList =
                    JsonConvert.DeserializeObject<IEnumerable<ProjectListItemDTO>>(apiResult).Where(p => ignoreProject == null || p.Id != ignoreProject);
            }
            return projectList;
        }

        /// <summary>
        /// Unlike GetProjectList, the request carries no filters; every filter is applied here in
        /// memory, lazily on enumeration.
        /// </summary>
        public IEnumerable<ProjectDTO> GetProjects(int? ignoreProject = null, ModuleEnabled? moduleEnabled = null, bool? showRoleOnly = null)
        {
            var apiResult =
                CommandCenterProxy.ExecuteGetRequest("projects/", Token, false);

            var projects = Enumerable.Empty<ProjectDTO>();
            if (!string.IsNullOrEmpty(apiResult))
            {
                // A project passes only if all three tests hold: it is not the ignored id;
                // moduleEnabled is null or the project's matching Enable flag is set, where
                // AnyEnabled accepts any of the six flags; and showRoleOnly is not true or the
                // project's mode is Role. For example, moduleEnabled = CATI keeps a project with
                // EnableCATI true but drops one with only EnableCAWI set.
                projects =
                    JsonConvert.DeserializeObject<IEnumerable<ProjectDTO>>(apiResult).Where(p =>
                        (ignoreProject == null || p.Id != ignoreProject) &&
                        (moduleEnabled == null ||
                        (moduleEnabled == ModuleEnabled.CAPI && p.EnableCAPI
                        || moduleEnabled == ModuleEnabled.CATI && p.EnableCATI
                        || moduleEnabled == ModuleEnabled.CAWI && p.EnableCAWI
                        || moduleEnabled == ModuleEnabled.Automated && p.EnableA4S
                        || moduleEnabled == ModuleEnabled.Pronto && p.EnablePronto
                        || moduleEnabled == ModuleEnabled.Manual && p.EnableManual
                        || (moduleEnabled == ModuleEnabled.AnyEnabled && (p.EnableCAPI || p.EnableCATI || p.EnableCAWI || p.EnableA4S || p.EnablePronto || p.EnableManual)))) &&
                        (showRoleOnly == null || showRoleOnly == false || p.SampleAssignmentMode == SampleAssignmentModeType.Role));
            }
            return projects;
        }

        public IEnumerable<ProjectWorkflowDTO> GetWorkFlowProjects()
        {
            // The interpolation inserts the constant 0, so the request path is
            // projects/0/modules/assignment/?moduletype=none rather than a path for a specific
            // project.
            var apiResult =
                CommandCenterProxy.ExecuteGetRequest($"projects/{0}/modules/assignment/?moduletype=none", Token, false);
            return string.IsNullOrEmpty(apiResult) ? Enumerable.Empty<ProjectWorkflowDTO>() : JsonConvert.DeserializeObject<IEnumerable<ProjectWorkflowDTO>>(apiResult);
        }

        public IEnumerable<ProjectDTO> GetCATIProjects(bool? active)
        {
            var apiResult =
                CommandCenterProxy.ExecuteGetRequest($"projects/cati/?active={active}", Token, true);

            return string.IsNullOrEmpty(apiResult) ? Enumerable.Empty<ProjectDTO>() : JsonConvert.DeserializeObject<IEnumerable<ProjectDTO>>(apiResult);
        }

        public IEnumerable<ProjectDTO> GetCAPIProjects()
        {
            var apiResult =
                CommandCenterProxy.ExecuteGetRequest("projects/capi/", Token, false);

            return string.IsNullOrEmpty(apiResult) ? Enumerable.Empty<ProjectDTO>() : JsonConvert.DeserializeObject<IEnumerable<ProjectDTO>>(apiResult);
        }

        public ProjectDTO GetProject(int projectId)
        {
            string apiResult =
                CommandCenterProxy.ExecuteGetRequest($"projects/{projectId}", Token, false);

            // An empty response yields a default ProjectDTO, so callers get an object rather than
            // null.
            var project = !string.IsNullOrEmpty(apiResult) ? JsonConvert.DeserializeObject<ProjectDTO>(apiResult) : new ProjectDTO();

            // A4S stays enabled only if the server reports it and the configured application mode
            // has the A4S flag; a project returned with EnableA4S true is reported false when the
            // mode lacks A4S.
            project.EnableA4S &= ConfigManager.ApplicationConfig.ApplicationMode.HasFlag(ApplicationMode.A4S);

            return project;
        }

        public int CreateProject(ProjectDTO project)
        {
            // The POST response supplies the Id of the new project, which becomes the method's
            // result.
            var currentProject = CommandCenterProxy.ExecutePostRequest("projects/", Token, project, false);
            MultiModeContext.Current.Security.HasPermission(currentProject.Id, ObjectType.Project, ObjectPermission.FullControl);

            return currentProject.Id;
        }

        public void UpdateProject(int projectId, ProjectDTO project)
        {
            CommandCenterProxy.ExecutePutRequest($"projects/{projectId}", Token, project);
        }

        public int CopyProject(int projectId, ProjectDTO project)
        {
            // The copy is posted against the source project id, and the id of the new copy from
            // the response is returned.
            var newProject = CommandCenterProxy.ExecutePostRequest($"projects/{projectId}/copy", Token, project, true);
            return newProject.Id;
        }

        /// <summary>
        /// The remote delete is issued first; the MarketSight dataset cleanup for the same project
        /// id runs only after that call returns.
        /// </summary>
        public void DeleteProject(int projectId)
        {
            CommandCenterProxy.ExecuteDeleteRequest($"projects/{projectId}", Token);

            // The data context is resolved by the facade's ClientId, not by the project.
            var context = DataContext.Get(ClientId);
            context.MarketSight.DeleteDatasetInfo(projectId, true);
        }

        public void StartProject(int projectId)
        {
            CommandCenterProxy.ExecutePutRequest($"projects/{projectId}/start", Token);
        }

        /// <summary>
        /// Sends one start request per id in array order; an empty array sends nothing, and an
        /// exception from one call stops the remaining ids.
        /// </summary>
        public void StartProjects(int[] projectIds)
        {
            foreach (var item in projectIds)
            {
                StartProject(item);
            }
        }

        public void StopProject(int projectId)
        {
            CommandCenterProxy.ExecutePutRequest($"projects/{projectId}/stop", Token);
        }

        /// <summary>
        /// Same per-id loop as StartProjects, stopping each project with its own request.
        /// </summary>
        public void StopProjects(int[] projectIds)
        {
            foreach (var item in projectIds)
            {
                StopProject(item);
            }
        }
        #endregion Projects

        #region Extra Project Info

        /// <summary>
        /// Returns only the AvailableLanguages part of GetAvailableLanguages.
        /// </summary>
        public IEnumerable<LanguageDTO> GetLanguages(int projectId)
        {
            return GetAvailableLanguages(projectId).AvailableLanguages;
        }

        public LanguagesDTO GetAvailableLanguages(int projectId)
        {
            string apiResult =
                CommandCenterProxy.ExecuteGetRequest($"projects/{projectId}/languages/", Token, false);
            // A null or empty response returns a new LanguagesDTO instead of deserializing.
            if (string.IsNullOrEmpty(apiResult))
            {
                return new LanguagesDTO();
            }
            return JsonConvert.DeserializeObject<LanguagesDTO>(apiResult);
        }

        public IEnumerable<UserDTO> GetInterviewers(int projectId, bool allUsers = false)
        {
            // allUsers is written into the query string as True or False.
            var url = $"projects/{projectId}/interviewers?allUsers={allUsers}";
            var apiResult = CommandCenterProxy.ExecuteGetRequest(url, Token, false);
            if (string.IsNullOrEmpty(apiResult))
            {
                return Enumerable.Empty<UserDTO>();
            }
            return JsonConvert.DeserializeObject<IEnumerable<UserDTO>>(apiResult);
        }

        public IEnumerable<TaskDTO> GetTasks(int projectId, TaskTypesEnum taskType = TaskTypesEnum.Survey)
        {
            // The task type is sent as its integer value, not its name.
            var url = $"projects/{projectId}/tasks?type={(int)taskType}";
            var apiResult = CommandCenterProxy.ExecuteGetRequest(url, Token, false);
            if (string.IsNullOrEmpty(apiResult))
            {
                return Enumerable.Empty<TaskDTO>();
            }
            return JsonConvert.DeserializeObject<IEnumerable<TaskDTO>>(apiResult);
        }

        #endregion Extra Project Info

        #region Dataviews

        public IEnumerable<DataViewsDTO> GetDataViewFolders(int projectId)
        {
            var apiResult =
                CommandCenterProxy.ExecuteGetRequest($"projects/{projectId}/dataviews/", Token, false);

            // An empty response returns null here, not an empty sequence, so callers must check
            // for null.
            return string.IsNullOrEmpty(apiResult) ? null : JsonConvert.DeserializeObject<IEnumerable<DataViewsDTO>>(apiResult);
        }

        public DataViewDTO GetDataView(int projectId, int viewId, bool exportToExcel = false)
        {
            var apiResult =
                CommandCenterProxy.ExecuteGetRequest($"projects/{projectId}/dataviews/{viewId}?exportToExcel={exportToExcel}", Token, false);

            // Returns null on an empty response, as GetDataViewFolders does.
            return string.IsNullOrEmpty(apiResult) ? null : JsonConvert.DeserializeObject<DataViewDTO>(apiResult);
        }

        #endregion Dataviews

        #region Statistics

        public IEnumerable<StatisticsSampleInformationDTO> GetSampleInformation(int projectId, SampleInformationChartType type)
        {
            // The chart type is cast to int for the query; an empty response returns null.
            var result = CommandCenterProxy.ExecuteGetRequest($"statistics/sampleinformation/{projectId}?type={(int)type}", Token, false);
            return string.IsNullOrEmpty(result) ? null : JsonConvert.DeserializeObject<IEnumerable<StatisticsSampleInformationDTO>>(result);
        }

        public int GetRespondentCount(int projectId)
        {
            var result = CommandCenterProxy.ExecuteGetRequest($"projects/{projectId}/respondents/count", Token, false);
            // The response body is parsed as a plain integer: a body of 42 returns 42, an empty
            // body returns 0, and non-numeric text makes int.Parse throw a FormatException.
            return string.IsNullOrEmpty(result) ? 0 : int.Parse(result);
        }

        #endregion

        #region A4S api

        public IEnumerable<QuestionDTO> GetQuestionnaireQuestions(int projectId)
        {
            var result = CommandCenterProxy.ExecuteGetRequest($"projects/{projectId}/questions", Token, false);
            // An empty response returns an empty sequence rather than null.
            if (string.IsNullOrEmpty(result))
            {
                return Enumerable.Empty<QuestionDTO>();
            }
            return JsonConvert.DeserializeObject<IEnumerable<QuestionDTO>>(result);
        }

        #endregion

        #region Audio recordings

        public Stream GetAudioRecordingFile(int projectId, int recordId)
        {
            // The stream from the proxy is handed to the caller unchanged; nothing in this method
            // reads or disposes it.
            var result = CommandCenterProxy.ExecuteGetRequestStream($"projects/{projectId}/audiorecording/{recordId}", Token);
            return result;
        }

        #endregion Audio recordings
    }
}
