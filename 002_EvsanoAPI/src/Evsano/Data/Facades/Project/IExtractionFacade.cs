/*
 * Declares the extraction (export) task workflow for the project set through the inherited
 * ProjectId. A caller creates a task, updates it, starts or stops it, and reads its exported
 * files. Supporting reads list questions, projects and Access tables or fields used to configure a
 * task. Tasks can also be copied from another task by id.
 */
using System;
using System.Collections.Generic;
using A4S = Evsano.API.Projects;
using System.Web.Configuration;
using Evsano.API.DTO;
using Evsano.API.MultiMode.DTO;
using Evsano.API.Projects;
using Evsano.API.Projects.DTO;

namespace Evsano.Data.Facades.Project
{
    public interface IExtractionFacade : IProjectDataContextFacade
    {
        void CopyExtractionFrom(Guid taskId);
        /// <summary>
        /// Returns the new task id as a Guid, but GetTask, UpdateTask's siblings, DeleteTask,
        /// StartExtraction, StopExtraction and GetExportedFiles take the id as a string. Callers
        /// must convert it between calls.
        /// </summary>
        Guid CreateTask(TaskDTO task);
        void DeleteTask(string taskId);
        IEnumerable<string> GetAccessTableFields(string fileName, string tableName);
        IEnumerable<string> GetAccessTables(string fileName);
        DataTableResultDTO GetExportedFiles(string taskId, DataTableParamsDTO tableParams);
        string GetFilesServerPath();
        /// <summary>
        /// exceptProjectId defaults to null, which leaves no project to exclude from the list.
        /// </summary>
        IEnumerable<ProjectDTO> GetProjectsForAutocomplete(int? exceptProjectId = null);
        /// <summary>
        /// openEndLength defaults to 0 when omitted.
        /// </summary>
        DataTableResultDTO GetQuestions(DataTableParamsDTO tableParams, DtsTypes dtsType, bool includeSystemVariables, bool onlySystem, bool onlyOpenEnds, int openEndLength = 0);
        TaskDTO GetTask(string taskId);
        DataTableResultDTO GetTasks(DataTableParamsDTO tableParams);
        void StartExtraction(string taskId);
        void StopExtraction(string taskId);
        void UpdateTask(TaskDTO task);
    }
}
