/*
 * Declares the importation task workflow for the project set through the inherited ProjectId. A
 * caller creates or copies a task, configures field mappings, previews the data, then starts or
 * stops the import. The caller can read history or cancel the last wave. Supporting reads list
 * import files, Access tables and fields, questionnaire questions and other projects. Sorted
 * sample import is offered as a separate entry point.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using A4S = Evsano.API.Projects;
using System.Web.Configuration;
using Evsano.API.DTO;
using Evsano.API.MultiMode.DTO;
using Evsano.API.Projects;
using Evsano.API.Projects.DTO;


namespace Evsano.Data.Facades.Project
{
    public interface IImportationFacade : IProjectDataContextFacade
    {
        void CancelLastWave();
        /// <summary>
        /// Returns a CopyImportationMappingData built from the mapping DTO.
        /// </summary>
        CopyImportationMappingData CopyImportationDataMap(ImportationFieldMappingDTO importationFieldMappingDTO);
        void CopyImportationFrom(Guid taskId);
        /// <summary>
        /// Returns the task id as a Guid, while GetTask, DeleteTask, StartImportation and
        /// StopImportation take it as a string.
        /// </summary>
        Guid CreateTask(TaskDTO task);
        void DeleteTask(string taskId);
        IEnumerable<string> GetAccessTableFields(string fileName, string tableName);
        IEnumerable<string> GetAccessTables(string fileName);
        /// <summary>
        /// Returns one DataTable of mapping fields. The preview below returns a DataSet, which can
        /// hold several tables.
        /// </summary>
        DataTable GetDataMappingFields(ImportationFieldMappingDTO importationFieldMappingDTO);
        string GetFilesServerPath();
        /// <summary>
        /// dtsType is nullable here, unlike the non-nullable DtsTypes parameters elsewhere in this
        /// interface.
        /// </summary>
        IEnumerable<ProjectFileDTO> GetImportationFiles(DtsTypes? dtsType);
        DataTableResultDTO GetImportationHistory(DataTableParamsDTO tableParams);
        DataSet GetImportPreviewData(ImportTaskConfigurationDTO importTaskConfigurationDTO);
        string GetLastImportedRespondent();
        /// <summary>
        /// dtsType defaults to DtsTypes.None when omitted.
        /// </summary>
        IEnumerable<ProjectDTO> GetProjectsForAutocomplete(DtsTypes dtsType = DtsTypes.None);
        IEnumerable<QuestionDTO> GetQuestionnaireQuestions(DtsTypes dtsType, QuestionTypesEnum questionType);
        TaskDTO GetTask(string taskId);
        DataTableResultDTO GetTasks(DataTableParamsDTO tableParams);
        void ImportSortSample(ImportationSortSampleDTO importationSortSample);
        void StartImportation(string taskId);
        void StopImportation(string taskId);
        void UpdateTask(TaskDTO task);
    }
}
