/*
 * Declares project-wide and folder-level operations: creating, copying, updating and deleting
 * projects and folders, starting and stopping them alone or in batches, and reading languages,
 * interviewers, data views, tasks, questions, sample statistics and audio recordings. Unlike the
 * other project facades, it does not inherit IProjectDataContextFacade, so each project-specific
 * member takes its projectId as a parameter.
 */
using System.Collections.Generic;
using System.IO;
using Evsano.API.DTO;
using Evsano.API.MultiMode;
using Evsano.API.MultiMode.DTO;
using Evsano.API.Projects;
using Evsano.API.Projects.DTO;
using A4S = Evsano.API.Projects;

namespace Evsano.Data.Facades.Project
{
    /// <summary>
    /// Has no ProjectId property, so one instance can serve any project through the per-call
    /// projectId arguments.
    /// </summary>
    public interface IProjectFacade
    {
        /// <summary>
        /// Takes the source projectId and a ProjectDTO for the copy, and returns an int.
        /// </summary>
        int CopyProject(int projectId, ProjectDTO project);
        void CreateFolder(string name, int parentFolderId);
        int CreateProject(ProjectDTO project);
        void DeleteFolder(int folderId);
        void DeleteProject(int projectId);
        LanguagesDTO GetAvailableLanguages(int projectId);
        IEnumerable<ProjectDTO> GetCAPIProjects();
        IEnumerable<ProjectDTO> GetCATIProjects(bool? active);
        /// <summary>
        /// exportToExcel defaults to false when omitted.
        /// </summary>
        DataViewDTO GetDataView(int projectId, int viewId, bool exportToExcel = false);
        IEnumerable<DataViewsDTO> GetDataViewFolders(int projectId);
        FolderDTO GetFolder(int id);
        IEnumerable<FolderDTO> GetFolders();
        /// <summary>
        /// allUsers defaults to false when omitted.
        /// </summary>
        IEnumerable<UserDTO> GetInterviewers(int projectId, bool allUsers = false);
        IEnumerable<LanguageDTO> GetLanguages(int projectId);
        ProjectDTO GetProject(int projectId);
        /// <summary>
        /// Parameter order is ignoreProject, moduleEnabled, showRoleOnly. GetProjectList below
        /// swaps the last two, so positional arguments cannot be passed the same way to both.
        /// </summary>
        IEnumerable<ProjectDTO> GetProjects(int? ignoreProject = null, ModuleEnabled? moduleEnabled = null, bool? showRoleOnly = null);
        IEnumerable<ProjectWorkflowDTO> GetWorkFlowProjects();
        int GetRespondentCount(int projectId);
        IEnumerable<StatisticsSampleInformationDTO> GetSampleInformation(int projectId, SampleInformationChartType type);
        /// <summary>
        /// taskType defaults to TaskTypesEnum.Both when omitted.
        /// </summary>
        IEnumerable<TaskDTO> GetTasks(int projectId, TaskTypesEnum taskType = TaskTypesEnum.Both);
        /// <summary>
        /// applyProjectInsideFolder is passed with the folder id. The separate StopFolder takes no
        /// such flag.
        /// </summary>
        void StartFolder(int folderId, bool applyProjectInsideFolder);
        void StartProject(int projectId);
        /// <summary>
        /// Batch forms of StartProject and StopProject that take arrays of project ids.
        /// </summary>
        void StartProjects(int[] projectIds);
        void StopFolder(int folderId);
        void StopProject(int projectId);
        void StopProjects(int[] projectIds);
        void UpdateFolder(int folderId, string name, int parentFolderId);
        void UpdateProject(int projectId, ProjectDTO project);
        IEnumerable<QuestionDTO> GetQuestionnaireQuestions(int projectId);
        IEnumerable<ProjectListItemDTO> GetProjectList(int? ignoreProject = null, bool? showRoleOnly = null, ModuleEnabled? moduleEnabled = null);
        Stream GetAudioRecordingFile(int projectId, int recordId);
    }
}
