/*
 * Calls the command center's data-extraction endpoints for the current project. It creates, reads,
 * updates, deletes, starts and stops extraction tasks, lists questions and exported files,
 * inspects Access files, and lists other projects to copy from. Each method builds a URL under
 * "projects/{ProjectId}/extraction/" and sends it with Token through CommandCenterProxy.
 * Data-table reads are returned as they come, and raw responses are parsed with Json.NET. Task ids
 * are passed in as strings, but CreateTask returns a Guid and CopyExtractionFrom takes one.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Evsano.API.Interfaces;
using Evsano.API.Projects;
using Evsano.API.Projects.DTO;
using Evsano.Data;
using Evsano.Resources;
using Newtonsoft.Json;

namespace Evsano.Data.Facades.Project
{
    public class ExtractionFacade : ProjectDataContextFacade, IExtractionFacade
    {
        public ExtractionFacade(MultiModeContext context)
            : base(context)
        { }

        public API.DTO.DataTableResultDTO GetTasks(API.DTO.DataTableParamsDTO tableParams)
        {
            return CommandCenterProxy.ExecuteDataTableRequest<TaskDTO>(string.Format("projects/{0}/extraction/tasks/", ProjectId), Token, tableParams);
        }

        public TaskDTO GetTask(string taskId)
        {
            string result = CommandCenterProxy.ExecuteGetRequest(string.Format("projects/{0}/extraction/tasks/{1}", ProjectId, taskId), Token);
            // An empty response gives a new TaskDTO rather than null.
            return string.IsNullOrEmpty(result) ? new TaskDTO() : JsonConvert.DeserializeObject<TaskDTO>(result);
        }

        public Guid CreateTask(TaskDTO task)
        {
            var result = CommandCenterProxy.ExecutePostRequest<TaskDTO>(string.Format("projects/{0}/extraction/tasks/", ProjectId), Token, task);
            return result.Id;
        }

        public void UpdateTask(TaskDTO task)
        {
            CommandCenterProxy.ExecutePutRequest(string.Format("projects/{0}/extraction/tasks/{1}", ProjectId, task.Id), Token, task);
        }

        public void DeleteTask(string taskId)
        {
            CommandCenterProxy.ExecuteDeleteRequest(string.Format("projects/{0}/extraction/tasks/{1}/", ProjectId, taskId), Token);
        }

        public void StartExtraction(string taskId)
        {
            // Starting and stopping a task are both PUTs with a null body, and the action is the
            // last path segment ("start" or "stop").
            CommandCenterProxy.ExecutePutRequest(string.Format("projects/{0}/extraction/tasks/{1}/start", ProjectId, taskId), Token, null);
        }

        public void StopExtraction(string taskId)
        {
            CommandCenterProxy.ExecutePutRequest(string.Format("projects/{0}/extraction/tasks/{1}/stop", ProjectId, taskId), Token, null);
        }

        public string GetFilesServerPath()
        {
            // Returns the raw response string without JSON parsing, so the caller receives exactly
            // what the server sent.
            return CommandCenterProxy.ExecuteGetRequest(string.Format("projects/{0}/extraction/filesserverpath/", ProjectId), Token);
        }

        public API.DTO.DataTableResultDTO GetQuestions(API.DTO.DataTableParamsDTO tableParams, DtsTypes dtsType, bool includeSystemVariables, bool onlySystem, bool onlyOpenEnds, int openEndLength = 0)
        {
            // string.Format writes the enum by name and the bools as "True" or "False". For
            // example, with openEndLength left at 0, the query ends in "&openEndLength=0".
            string serviceUrl = string.Format("projects/{0}/extraction/questions/?dtsType={1}&includeSystemVariables={2}&onlySystem={3}&onlyOpenEnds={4}&openEndLength={5}", ProjectId, dtsType, includeSystemVariables, onlySystem, onlyOpenEnds, openEndLength);
            return CommandCenterProxy.ExecuteDataTableRequest<QuestionsSelectionDTO>(serviceUrl, Token, tableParams);
        }

        public IEnumerable<string> GetAccessTables(string fileName)
        {
            // fileName is inserted into the path as given.
            string result = CommandCenterProxy.ExecuteGetRequest(string.Format("projects/{0}/extraction/access/file/{1}", ProjectId, fileName), Token);
            return string.IsNullOrEmpty(result) ? Enumerable.Empty<string>() : JsonConvert.DeserializeObject<IEnumerable<string>>(result);
        }

        public IEnumerable<string> GetAccessTableFields(string fileName, string tableName)
        {
            string result = CommandCenterProxy.ExecuteGetRequest(string.Format("projects/{0}/extraction/access/file/{1}/table/{2}", ProjectId, fileName, tableName), Token);
            return string.IsNullOrEmpty(result) ? Enumerable.Empty<string>() : JsonConvert.DeserializeObject<IEnumerable<string>>(result);
        }

        public void CopyExtractionFrom(Guid taskId)
        {
            // Copying is a POST with a null body. The Guid is written in its default hyphenated
            // form in the path.
            CommandCenterProxy.ExecutePostRequest(string.Format("projects/{0}/extraction/tasks/{1}/copy/", ProjectId, taskId), Token, null);
        }

        public IEnumerable<ProjectDTO> GetProjectsForAutocomplete(int? exceptProjectId = default)
        {
            string jsonResult = CommandCenterProxy.ExecuteGetRequest(string.Format("projects/{0}/extraction/projects/", ProjectId), Token);
            // The response is parsed before the emptiness check that follows.
            IEnumerable<ProjectDTO> result = JsonConvert.DeserializeObject<IEnumerable<ProjectDTO>>(jsonResult);
            // Filtering happens only when the response is non-empty and an id to exclude was
            // given. For example, exceptProjectId 12 drops every project whose Id is 12. With the
            // default null, the list is returned unfiltered.
            if (!string.IsNullOrEmpty(jsonResult) && exceptProjectId != null)
                result = result.Where(x => !x.Id.Equals(exceptProjectId.Value)).ToList();
            return result;
        }

        public API.DTO.DataTableResultDTO GetExportedFiles(string taskId, API.DTO.DataTableParamsDTO tableParams)
        {
            string url = string.Format("projects/{0}/extraction/tasks/{1}/files/", ProjectId, taskId);
            return CommandCenterProxy.ExecuteDataTableRequest<ProjectFileDTO>(url, Token, tableParams);
        }
    }
}
