/*
 * Declares module management for the project set through the inherited ProjectId. It covers
 * create, update and delete, start, pause and stop, appearance, and the advanced and interviewer
 * properties of Pronto modules. It also handles questionnaire synchronization with its report and
 * history, and line, CATI and survey lookups. Several reads take an optional module type to narrow
 * results.
 */
using System.Collections.Generic;
using Evsano.API.DTO;
using Evsano.API.MultiMode.DTO;
using Evsano.API.Projects;
using Evsano.API.Projects.DTO;


namespace Evsano.Data.Facades.Project
{
    public interface IModuleFacade : IProjectDataContextFacade
    {
        int CreateModule(ModuleDTO module);
        void DeleteModule(int moduleId);
        IEnumerable<AdvancedTransferLineDTO> GetAdvancedTransferLines(int moduleId, int prontoId);
        /// <summary>
        /// type defaults to null when omitted.
        /// </summary>
        int GetActiveModulesCount(ModuleType? type = null);
        AppearanceDTO GetAppearance(int moduleId);
        /// <summary>
        /// This is the only member here that takes an explicit projectId instead of relying on the
        /// inherited ProjectId. moduleId defaults to 0.
        /// </summary>
        IEnumerable<int> GetCatiUserIds(int projectId, int moduleId = 0);
        DataTableResultDTO GetIntegrationTasksHistory(DataTableParamsDTO tableParams);
        string GetLastSynchronizationReport(int moduleId);
        /// <summary>
        /// Module type is an int? here and in the Pronto reads, but a ModuleType? in GetModules and
        /// GetActiveModulesCount.
        /// </summary>
        ModuleDTO GetModule(int moduleId, int? type = null);
        /// <summary>
        /// Reads a module's line assignment for a given module and Pronto id pair.
        /// </summary>
        ModuleDTO GetModuleLineAssignment(int moduleId, int prontoId);
        IEnumerable<ModuleDTO> GetModules(ModuleType? type = null);
        /// <summary>
        /// isSystemModule chooses between system modules and other modules for the autocomplete
        /// list.
        /// </summary>
        IEnumerable<ProntoModuleAssignmentDTO> GetProntoModulesForItemAutoComplete(bool isSystemModule);
        IEnumerable<CatiModuleAssignmentDTO> GetCatiModulesForItemAutoComplete();
        /// <summary>
        /// Paged overload of GetModules. Like GetModule, it takes the type as an int? rather than a
        /// ModuleType?.
        /// </summary>
        DataTableResultDTO GetModules(DataTableParamsDTO tableParams, int? type = null);
        ProntoModuleAdvancedDTO GetProntoModuleAdvancedProperties(int moduleId, int? type = null);
        ProntoModuleInterviewersDTO GetProntoModuleInterviewers(int moduleId, int? type = null);
        int GetSurveyLinkedProjectId(int moduleId, int surveyId);
        DataTableResultDTO GetSynchronizationHistory(int moduleId, DataTableParamsDTO tableParams);
        void PauseModule(int moduleId);
        void StartModule(int moduleId);
        void StopModule(int moduleId);
        void SynchronizeQuestionnaire(int moduleId, QuestionnaireSynchronizationParamsDTO paramsDTO);
        void UpdateAppearance(int moduleId, AppearanceDTO appearance);
        void UpdateModule(ModuleDTO module);
        void UpdateProntoModuleAdvancedProperties(ProntoModuleAdvancedDTO module);
        void UpdateProntoModuleInterviewers(ProntoModuleInterviewersDTO module);
    }
}
