/*
 * Routes project data-import work to REST calls on the CommandCenter proxy: task creation and
 * control, import history, questionnaire questions, source files, Access table browsing and
 * copying mappings between projects. Every path sits under "projects/{ProjectId}/importation/" and
 * uses the ProjectId and Token supplied by the base facade, so this class keeps no state of its
 * own. Reads that return raw JSON are deserialized with Json.NET. Most of them return an empty DTO
 * or empty sequence for an empty or null response instead of deserializing it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Web.Security.AntiXss;

using Newtonsoft.Json;

using Evsano.API;
using Evsano.API.DTO;
using Evsano.API.Projects.DTO;
using Evsano.API.MultiMode.DTO;
using Evsano.API.Projects;

namespace Evsano.Data.Facades.Project
{
    public class ImportationFacade : ProjectDataContextFacade, IImportationFacade
    {
        public ImportationFacade(MultiModeContext context) : base(context) { }

        #region Tasks
        public DataTableResultDTO GetTasks(DataTableParamsDTO tableParams)
        {
            return CommandCenterProxy.ExecuteDataTableRequest<TaskDTO>(string.Format("projects/{0}/importation/tasks/", ProjectId), Token, tableParams);
        }
        /// <summary>
        /// Sends a PUT with no body to the logs path that GetImportationHistory reads, so the
        /// cancel targets the import log collection rather than a single task.
        /// </summary>
        public void CancelLastWave()
        {
            CommandCenterProxy.ExecutePutRequest(string.Format("projects/{0}/importation/logs/", ProjectId), Token);
        }
        public void DeleteTask(string taskId)
        {
            CommandCenterProxy.ExecuteDeleteRequest(string.Format("projects/{0}/importation/tasks/{1}/", ProjectId, taskId), Token);
        }
        public void StartImportation(string taskId)
        {
            CommandCenterProxy.ExecutePutRequest(string.Format("projects/{0}/importation/tasks/{1}/start", ProjectId, taskId), Token);
        }
        public void StopImportation(string taskId)
        {
            CommandCenterProxy.ExecutePutRequest(string.Format("projects/{0}/importation/tasks/{1}/stop", ProjectId, taskId), Token);
        }
		public DataTableResultDTO GetImportationHistory(DataTableParamsDTO tableParams)
		{
			return CommandCenterProxy.ExecuteDataTableRequest<ImportationHistoryDTO>(string.Format("projects/{0}/importation/logs/", ProjectId), Token, tableParams);
		}

		public TaskDTO GetTask(string taskId)
        {
			var json = CommandCenterProxy.ExecuteGetRequest(string.Format("projects/{0}/importation/tasks/{1}", ProjectId, taskId), Token);
			// An empty or null response yields a blank TaskDTO rather than null, so callers still
			// get an object when the service returns nothing.
			return string.IsNullOrEmpty(json) ? new TaskDTO() : JsonConvert.DeserializeObject<TaskDTO>(json);
        }

        public Guid CreateTask(TaskDTO task)
        {
            // Only the Id of the object returned by the POST is passed back; no other field of the
            // reply is used.
            return CommandCenterProxy.ExecutePostRequest(string.Format("projects/{0}/importation/tasks/", ProjectId), Token, task).Id;
        }

        public void UpdateTask(TaskDTO task)
        {
            // The task's own Id selects the URL, so task.Id must be set before the update is sent.
            CommandCenterProxy.ExecutePutRequest(string.Format("projects/{0}/importation/tasks/{1}", ProjectId, task.Id), Token, task);
        }

        public string GetLastImportedRespondent()
        {
            return CommandCenterProxy.ExecuteGetRequest(string.Format("projects/{0}/importation/lastrespodent/", ProjectId), Token);
        }
        #endregion
        #region Questions
        public IEnumerable<QuestionDTO> GetQuestionnaireQuestions(DtsTypes dtsType, QuestionTypesEnum questionType)
        {
            // dtsType is cast to int and sent as a number, while questionType passes through
            // string.Format unchanged and so appears in the query string as its enum name.
            var json = CommandCenterProxy.ExecuteGetRequest(string.Format("projects/{0}/importation/questions/?dtsType={1}&questionType={2}", ProjectId, (int)dtsType, questionType), Token);
            return string.IsNullOrEmpty(json) ? Enumerable.Empty<QuestionDTO>() : JsonConvert.DeserializeObject<IEnumerable<QuestionDTO>>(json);
        }
        #endregion

        #region Files
        public IEnumerable<ProjectFileDTO> GetImportationFiles(DtsTypes? dtsType)
        {
            // When dtsType is null, string.Format writes an empty string for it and the path ends
            // at "files/". Otherwise the enum value fills the last path segment.
            var json = CommandCenterProxy.ExecuteGetRequest(string.Format("projects/{0}/importation/files/{1}", ProjectId, dtsType), Token);
            return string.IsNullOrEmpty(json) ? Enumerable.Empty<ProjectFileDTO>() : JsonConvert.DeserializeObject<IEnumerable<ProjectFileDTO>>(json);
        }
        public string GetFilesServerPath()
        {
            return CommandCenterProxy.ExecuteGetRequest(String.Format("projects/{0}/importation/filesserverpath/", ProjectId), Token);
        }
        public void ImportSortSample(ImportationSortSampleDTO importationSortSample)
        {
            CommandCenterProxy.ExecutePutRequest(String.Format("projects/{0}/importation/sortsample/", ProjectId), Token, importationSortSample);
        }
        public DataSet GetImportPreviewData(ImportTaskConfigurationDTO importTaskConfigurationDTO)
        {
            // Posts the configuration and reads the reply straight into a DataSet through the
            // typed ExecutePostRequest, with no empty-response check in this method.
            return CommandCenterProxy.ExecutePostRequest<ImportTaskConfigurationDTO, DataSet>(String.Format("projects/{0}/importation/tasks/preview", ProjectId), Token, importTaskConfigurationDTO);
        }

        public IEnumerable<string> GetAccessTables(string fileName)
        {
            // File and table names are URL-encoded because they travel in the query string, where
            // spaces or '&' would otherwise split or corrupt the parameters.
            var tables = CommandCenterProxy.ExecuteGetRequest(string.Format("projects/{0}/importation/access/file?fileName={1}", ProjectId, AntiXssEncoder.UrlEncode(fileName)), Token);
            return string.IsNullOrEmpty(tables) ? Enumerable.Empty<string>() : JsonConvert.DeserializeObject<IEnumerable<string>>(tables);
        }
        public IEnumerable<string> GetAccessTableFields(string fileName, string tableName)
        {
            var fields = CommandCenterProxy.ExecuteGetRequest(string.Format("projects/{0}/importation/access/file/table?fileName={1}&tableName={2}", ProjectId, AntiXssEncoder.UrlEncode(fileName), AntiXssEncoder.UrlEncode(tableName)), Token);
            return string.IsNullOrEmpty(fields) ? Enumerable.Empty<string>() : JsonConvert.DeserializeObject<IEnumerable<string>>(fields);
        }
        #endregion
        #region Import/Copy
        public void CopyImportationFrom(Guid taskId)
        {
            // Copies the importation of the given task into the current project's path. Nothing
            // comes back to the caller.
            CommandCenterProxy.ExecutePostRequest(string.Format("projects/{0}/importation/tasks/{1}/copy/", ProjectId, taskId), Token);
        }
        public IEnumerable<ProjectDTO> GetProjectsForAutocomplete(Evsano.API.Projects.DtsTypes dtsType = default)
        {
            // The response is deserialized directly. With no argument, dtsType is the enum's
            // default (zero) value, which string.Format writes into the path like any other value.
            return JsonConvert.DeserializeObject<IEnumerable<ProjectDTO>>(CommandCenterProxy.ExecuteGetRequest(string.Format("projects/{0}/importation/projects/{1}", ProjectId, dtsType), Token));
        }
        public CopyImportationMappingData CopyImportationDataMap(ImportationFieldMappingDTO importationFieldMappingDTO)
        {
            // Both mapping calls POST the same DTO. This one goes to the "copy" sub-path and is
            // read as CopyImportationMappingData, while GetDataMappingFields posts to the base
            // fieldmapping path and reads a DataTable.
            return CommandCenterProxy.ExecutePostRequest<ImportationFieldMappingDTO, CopyImportationMappingData>(String.Format("projects/{0}/importation/fieldmapping/copy", ProjectId), Token, importationFieldMappingDTO);
        }
        public DataTable GetDataMappingFields(ImportationFieldMappingDTO importationFieldMappingDTO)
        {
            return CommandCenterProxy.ExecutePostRequest<ImportationFieldMappingDTO, DataTable>(String.Format("projects/{0}/importation/fieldmapping/", ProjectId), Token, importationFieldMappingDTO);
        }
        #endregion
    }
}
