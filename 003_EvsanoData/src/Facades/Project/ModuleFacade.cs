/*
 * Reads and changes a project's modules through the command center's REST endpoints, with nearly
 * every URL built under projects/{ProjectId}/modules. The plain read methods issue a GET. When the
 * body is null or empty they return an empty sequence, a new default DTO, string.Empty or 0.
 * Otherwise they deserialize the JSON with Json.NET. Paged grids go through the data-table request
 * instead, which is given the table parameters and the row type to read. Write methods send PUT,
 * POST or DELETE and return nothing, except creation, which returns the id from the POST result.
 */
using Evsano.API.DTO;
using Evsano.Data;
using Evsano.API.Projects;
using Evsano.API.Projects.DTO;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using Evsano.API.MultiMode.DTO;

namespace Evsano.Data.Facades.Project
{
    /// <summary>
    /// Keeps no fields of its own; each method builds one URL and makes one proxy call, so nothing
    /// is cached between calls.
    /// </summary>
    public class ModuleFacade : ProjectDataContextFacade, IModuleFacade
    {
        /// <summary>
        /// Only passes the context to the base class; no other setup happens here.
        /// </summary>
        public ModuleFacade(IMultiModeContext context)
            : base(context)
        {

        }

        /// <summary>
        /// A null type is sent as -1, so type null gives ?type=-1 while type 3 gives ?type=3.
        /// </summary>
        public DataTableResultDTO GetModules(Evsano.API.DTO.DataTableParamsDTO tableParams, int? type = null)
        {
            var modulesType = (type == null ? (int)-1 : type.Value);

            // The ModuleDTO type argument tells the data-table request what rows to read, paging
            // and sorting come from tableParams, and the last argument is passed as null.
            return CommandCenterProxy.ExecuteDataTableRequest<ModuleDTO>($"projects/{ProjectId}/modules/?type={modulesType}", Token, tableParams, null);
        }

        /// <summary>
        /// Same filter rule as the paged overload, but the enum is cast to its underlying integer
        /// before it goes into the query.
        /// </summary>
        public IEnumerable<ModuleDTO> GetModules(ModuleType? type = null)
        {
            var modulesType = (type == null ? (int)-1 : (int)type);

            var jsonResult = CommandCenterProxy.ExecuteGetRequest($"projects/{ProjectId}/modules/?type={modulesType}", Token, false);
            // An empty or null body becomes an empty sequence, so an empty reply does not surface
            // as null to callers.
            return (string.IsNullOrEmpty(jsonResult)) ? Enumerable.Empty<ModuleDTO>() : JsonConvert.DeserializeObject<IEnumerable<ModuleDTO>>(jsonResult);
        }

        /// <summary>
        /// The bool is interpolated with its .NET text, so true gives IsSystemModule=True and false
        /// gives IsSystemModule=False in the query.
        /// </summary>
        public IEnumerable<ProntoModuleAssignmentDTO> GetProntoModulesForItemAutoComplete(bool isSystemModule)
        {
            var jsonResult = CommandCenterProxy.ExecuteGetRequest($"projects/{ProjectId}/modules/assignment/?moduletype=pronto&IsSystemModule={isSystemModule}", Token, false);
            return (string.IsNullOrEmpty(jsonResult)) ? Enumerable.Empty<ProntoModuleAssignmentDTO>() : JsonConvert.DeserializeObject<IEnumerable<ProntoModuleAssignmentDTO>>(jsonResult);
        }

        public IEnumerable<CatiModuleAssignmentDTO> GetCatiModulesForItemAutoComplete()
        {
            var jsonResult = CommandCenterProxy.ExecuteGetRequest($"projects/{ProjectId}/modules/assignment/?moduletype=cati", Token, false);
            return (string.IsNullOrEmpty(jsonResult)) ? Enumerable.Empty<CatiModuleAssignmentDTO>() : JsonConvert.DeserializeObject<IEnumerable<CatiModuleAssignmentDTO>>(jsonResult);
        }

        /// <summary>
        /// Fetches the whole module list for the type and counts the Active ones on the client
        /// side; a null type sends the same -1 filter as GetModules.
        /// </summary>
        public int GetActiveModulesCount(ModuleType? type = null)
        {
            return GetModules(type).Count(m => m.StatusEnum == API.Enums.SurveyStatus.Active);
        }

        /// <summary>
        /// Start, pause and stop are bodiless PUTs to action sub-paths of the module; no current
        /// status is checked here, so any order of calls is passed straight to the server.
        /// </summary>
        public void StartModule(int moduleId)
        {
            CommandCenterProxy.ExecutePutRequest($"projects/{ProjectId}/modules/{moduleId}/start", Token);
        }

        public void PauseModule(int moduleId)
        {
            CommandCenterProxy.ExecutePutRequest($"projects/{ProjectId}/modules/{moduleId}/pause", Token);
        }

        public void StopModule(int moduleId)
        {
            CommandCenterProxy.ExecutePutRequest($"projects/{ProjectId}/modules/{moduleId}/stop", Token);
        }

        public void DeleteModule(int moduleId)
        {
            CommandCenterProxy.ExecuteDeleteRequest($"projects/{ProjectId}/modules/{moduleId}/", Token);
        }

        /// <summary>
        /// On an empty reply this returns a new ModuleDTO rather than null, so a missing module
        /// cannot be told apart by a null check.
        /// </summary>
        public ModuleDTO GetModule(int moduleId, int? type = null)
        {
            var jsonResult = CommandCenterProxy.ExecuteGetRequest($"projects/{ProjectId}/modules/{moduleId}", Token, false);
            return (string.IsNullOrEmpty(jsonResult)) ? new ModuleDTO() : JsonConvert.DeserializeObject<ModuleDTO>(jsonResult);
        }
        
        /// <summary>
        /// Line assignments are read as a ModuleDTO scoped by both the module and the pronto id,
        /// with the same default on an empty reply.
        /// </summary>
        public ModuleDTO GetModuleLineAssignment(int moduleId, int prontoId)
        {
            var jsonResult = CommandCenterProxy.ExecuteGetRequest($"projects/{ProjectId}/modules/{moduleId}/pronto/{prontoId}/lineassignments", Token, false);
            return (string.IsNullOrEmpty(jsonResult)) ? new ModuleDTO() : JsonConvert.DeserializeObject<ModuleDTO>(jsonResult);
        }

        public IEnumerable<AdvancedTransferLineDTO> GetAdvancedTransferLines(int moduleId, int prontoId)
        {
            var jsonResult = CommandCenterProxy.ExecuteGetRequest($"projects/{ProjectId}/modules/{moduleId}/pronto/{prontoId}/advancedtransferlines/", Token, false);
            return (string.IsNullOrEmpty(jsonResult)) ? Enumerable.Empty<AdvancedTransferLineDTO>() : JsonConvert.DeserializeObject<IEnumerable<AdvancedTransferLineDTO>>(jsonResult);
        }

        /// <summary>
        /// Posts to the collection URL and returns only the Id of the ModuleDTO the POST yields;
        /// the passed module's own Id is not updated here.
        /// </summary>
        public int CreateModule(ModuleDTO module)
        {
            var url = $"projects/{ProjectId}/modules/";
            return CommandCenterProxy.ExecutePostRequest<ModuleDTO>(url, Token, module).Id;
        }
       
        /// <summary>
        /// The target URL takes module.Id, so the DTO must already carry the id of the module to
        /// change.
        /// </summary>
        public void UpdateModule(ModuleDTO module)
        {
            CommandCenterProxy.ExecutePutRequest($"projects/{ProjectId}/modules/{module.Id}", Token, module);
        }

        /// <summary>
        /// Advanced and interviewer properties are separate sub-resources of the module; each get
        /// and update pair shares one URL, and the update reads the module id from the DTO.
        /// </summary>
        public ProntoModuleAdvancedDTO GetProntoModuleAdvancedProperties(int moduleId, int? type = null)
        {
            var jsonResult = CommandCenterProxy.ExecuteGetRequest($"projects/{ProjectId}/modules/{moduleId}/advancedproperties", Token, false);
            
            return string.IsNullOrEmpty(jsonResult) ? new ProntoModuleAdvancedDTO() : JsonConvert.DeserializeObject<ProntoModuleAdvancedDTO>(jsonResult);
        }

        public void UpdateProntoModuleAdvancedProperties(ProntoModuleAdvancedDTO module)
        {
            CommandCenterProxy.ExecutePutRequest($"projects/{ProjectId}/modules/{module.Id}/advancedproperties", Token, module);
        }
        public ProntoModuleInterviewersDTO GetProntoModuleInterviewers(int moduleId, int? type = null)
        {
            var jsonResult = CommandCenterProxy.ExecuteGetRequest($"projects/{ProjectId}/modules/{moduleId}/interviewersproperties", Token, false);

            return string.IsNullOrEmpty(jsonResult) ? new ProntoModuleInterviewersDTO() : JsonConvert.DeserializeObject<ProntoModuleInterviewersDTO>(jsonResult);
        }

        public void UpdateProntoModuleInterviewers(ProntoModuleInterviewersDTO module)
        {
            CommandCenterProxy.ExecutePutRequest($"projects/{ProjectId}/modules/{module.Id}/interviewersproperties", Token, module);
        }

        /// <summary>
        /// Unlike the property pairs above, the appearance update takes the module id as its own
        /// argument rather than from the DTO.
        /// </summary>
        public AppearanceDTO GetAppearance(int moduleId)
        {
            var jsonResult = CommandCenterProxy.ExecuteGetRequest($"projects/{ProjectId}/modules/{moduleId}/appearance", Token, false);

            return (string.IsNullOrEmpty(jsonResult)) ? new AppearanceDTO() : JsonConvert.DeserializeObject<AppearanceDTO>(jsonResult);
        }

        public void UpdateAppearance(int moduleId, AppearanceDTO appearance)
        {
            CommandCenterProxy.ExecutePutRequest($"projects/{ProjectId}/modules/{moduleId}/appearance", Token, appearance);
        }

        /// <summary>
        /// Uses the projectId argument instead of the facade's project, so it can read another
        /// project; with moduleId left at 0 the URL is projects/{projectId}/modules/0/users.
        /// </summary>
        public IEnumerable<int> GetCatiUserIds(int projectId, int moduleId = 0)
        {
            var url = $"projects/{projectId}/modules/{moduleId}/users";
            var jsonResult = CommandCenterProxy.ExecuteGetRequest(url, Token, false);
            return (string.IsNullOrEmpty(jsonResult)) ? Enumerable.Empty<int>() : JsonConvert.DeserializeObject<IEnumerable<int>>(jsonResult);
        }

        public void SynchronizeQuestionnaire(int moduleId, QuestionnaireSynchronizationParamsDTO paramsDTO)
        {
            CommandCenterProxy.ExecutePutRequest($"projects/{ProjectId}/modules/{moduleId}/synchronize", Token, paramsDTO);
        }

        /// <summary>
        /// The body is a JSON string literal, so deserializing it to string strips the quotes and
        /// unescapes it; an empty reply gives string.Empty.
        /// </summary>
        public string GetLastSynchronizationReport(int moduleId)
        {
            var jsonResult = CommandCenterProxy.ExecuteGetRequest($"projects/{ProjectId}/modules/{moduleId}/synchronizationReport", Token, false);
            return (string.IsNullOrEmpty(jsonResult)) ? string.Empty : JsonConvert.DeserializeObject<string>(jsonResult);
        }

        /// <summary>
        /// Paged synchronization history for one module, read as SynchronizationHistoryDTO rows.
        /// </summary>
        public API.DTO.DataTableResultDTO GetSynchronizationHistory(int moduleId, API.DTO.DataTableParamsDTO tableParams)
        {
            return CommandCenterProxy.ExecuteDataTableRequest<SynchronizationHistoryDTO>(
                $"projects/{ProjectId}/modules/{moduleId}/synchronizationhistory",
                Token,
                tableParams,
                null);
        }

        /// <summary>
        /// Project-wide rather than per module: the URL has no module segment.
        /// </summary>
        public DataTableResultDTO GetIntegrationTasksHistory(DataTableParamsDTO tableParams)
        {
            return CommandCenterProxy.ExecuteDataTableRequest<IntegrationTaskHistoryDTO>(
                $"projects/{ProjectId}/integrationtasks",
                Token,
                tableParams,
                null);
        }

        /// <summary>
        /// This URL starts at module/ with no project segment, so the facade's project is not sent;
        /// an empty reply gives 0.
        /// </summary>
        public int GetSurveyLinkedProjectId(int moduleId, int surveyId)
        {
            var jsonResult = CommandCenterProxy.ExecuteGetRequest($"module/{moduleId}/getLinkedProjectId?surveyId={surveyId}", Token, false);
            return (string.IsNullOrEmpty(jsonResult)) ? 0 : JsonConvert.DeserializeObject<int>(jsonResult);
        }
    }
}
