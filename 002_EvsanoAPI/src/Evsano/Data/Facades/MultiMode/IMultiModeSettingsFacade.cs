/*
 * Declares the data-access contract behind the multi-mode settings screens: web space and work
 * station folders and items, time zones and area codes, long tables and their codes, CAPI file
 * management, do-not-call records, system modules, phone templates and their rules, and workflows.
 * Most areas pair a paged read, which takes a DataTableParamsDTO and returns a DataTableResultDTO,
 * with plain get, create, update and delete calls keyed by an int id. Folders and their items
 * share a start/stop pair of calls.
 */
using System;
using System.Collections.Generic;
using Evsano.API.DTO;
using Evsano.API.MultiMode.DTO;
using System.Web;
using Evsano.API.Enums;
using Evsano.API.Projects.DTO;

namespace Evsano.Data.Facades.MultiMode
{
    /// <summary>
    /// Callers depend only on these signatures, so a signature change here must be matched in every
    /// implementing class and every caller.
    /// </summary>
    public interface IMultiModeSettingsFacade
    {
        /// <summary>
        /// The folder calls take a parentFolderId on create and update, so a folder tree is built
        /// by passing the id of an existing folder as the parent.
        /// </summary>
        IEnumerable<FolderDTO> GetWebSpaceFolders();
        FolderDTO GetWebSpaceFolder(int id);
        void CreateWebSpaceFolder(string name, int parentFolderId);
        void UpdateWebSpaceFolder(int id, string name, int parentFolderId);
        void DeleteWebSpaceFolder(int id);
        void StartWebSpaceFolder(int folderId);
        void StopWebSpaceFolder(int folderId);

        /// <summary>
        /// The paged overload limits results to one folderId; the parameterless overload below has
        /// no folder or paging argument.
        /// </summary>
        DataTableResultDTO<WebSpaceDTO> GetWebSpaces(DataTableParamsDTO tableParams, int folderId);
        IEnumerable<WebSpaceDTO> GetWebSpaces();
        WebSpaceDTO GetWebSpace(int id);
        /// <summary>
        /// Create returns an int, which the web space calls then take as their id argument.
        /// </summary>
        int CreateWebSpace(WebSpaceDTO webSpace);
        void UpdateWebSpace(int id, WebSpaceDTO webSpace);
        void StartWebSpace(int id);
        void StopWebSpace(int id);
        void DeleteWebSpace(int id);

        /// <summary>
        /// The unpaged overload returns typed TimeZoneDTO items, while the paged overload returns
        /// the untyped DataTableResultDTO.
        /// </summary>
        IEnumerable<TimeZoneDTO> GetTimeZones();
        DataTableResultDTO GetTimeZones(DataTableParamsDTO tableParams);

        DataTableResultDTO GetTimeZonesAndAreaCodes(DataTableParamsDTO tableParams);
        TimeZoneAreaCodeDTO GetTimeZoneAreaCode(int id);
        int CreateTimeZoneAreaCode(TimeZoneAreaCodeDTO tzac);
        void UpdateTimeZoneAreaCode(int id, TimeZoneAreaCodeDTO tzac);
        void DeleteTimeZoneAreaCode(int id);



        DataTableResultDTO GetLongTables(DataTableParamsDTO tableParams);
        LongTableDTO GetLongTable(int id);
        /// <summary>
        /// Unlike the other create calls here, which return an int id, this one returns a
        /// LongTableDTO.
        /// </summary>
        LongTableDTO CreateLongTable(LongTableDTO lt);
        void RenameLongTable(int id, LongTableDTO lt);
        void DeleteLongTable(int id);

        DataTableResultDTO GetLongTableCodes(DataTableParamsDTO tableParams, int longTableId);
        /// <summary>
        /// A code row is passed as a string-keyed dictionary rather than a DTO, and it is addressed
        /// by both the owning longTableId and its own id.
        /// </summary>
        void UpdateLongTableCode(int longTableId, int id, Dictionary<string, string> ltCode);
        void DeleteLongTableCode(int longTableId, int id);
        /// <summary>
        /// These three calls narrow step by step: databases, then the table names in one
        /// sqlDatabaseName, then the column names of one sqlTableName in that database.
        /// </summary>
        IEnumerable<LongTableDatabaseDTO> GetLongTableDatabases();
        IEnumerable<LongTableDatabaseTablesDTO> GetLongTableDatabaseTablesNames(string sqlDatabaseName);
        IEnumerable<LongTableDatabaseTablesDTO> GetLongTableDatabaseTableColumnsNames(string sqlDatabaseName, string sqlTableName);

        CAPIFilesSettingsDTO GetCAPIFilesSettings();
        void UpdateCAPIFileManagementSettings(CAPIFilesSettingsDTO settings);
        DataTableResultDTO GetCAPIReceivedFiles(DataTableParamsDTO tableParams);
        void DeleteCAPIReceivedFile(int id);
        DataTableResultDTO GetCAPISentFiles(DataTableParamsDTO tableParams);
        void UpdateCAPISentFile(CAPIFileDTO file);
        /// <summary>
        /// Besides the id, deletion of a sent file takes a completed flag.
        /// </summary>
        void DeleteCAPISentFile(int id, bool completed);
        /// <summary>
        /// Returns the stored received file as a raw byte array.
        /// </summary>
        Byte[] DownloadCAPIReceivedFile(int id);

        /// <summary>
        /// Every filter after fileManagementId is an optional string that defaults to null; ids
        /// arrive as strings, not int lists.
        /// </summary>
        DataTableResultDTO GetAllFileInterviewers(DataTableParamsDTO tableParams, int fileManagementId, string groupIds=null, string userIds = null, string projectIds = null, string moduleIds = null, string deletedIds=null);
        DataTableResultDTO GetCAPISentFileInterviewers(DataTableParamsDTO tableParams, int fileManagementId, string users, string modules, string deletedIds);

        /// <summary>
        /// These two calls take the same optional group, user, project and module strings as
        /// GetAllFileInterviewers and resolve them to int id lists.
        /// </summary>
        List<int> GetFileUsers(string groupIds = null, string userIds = null);
        List<int> GetFileModules(string projectIds = null, string moduleIds = null);

        void AddCAPISentInterviewers(CAPIFileInterviewersDTO fileInterviewersDTO);
        void DeleteCAPISentInterviewer(int fileManagementId, int interviewerId);
        void DeleteCAPISentInterviewers(CAPIFileInterviewersDTO fileInterviewersDTO);

        DataTableResultDTO GetDoNotCalls(DataTableParamsDTO tableParams);
        /// <summary>
        /// The age limit is given as a whole number of months.
        /// </summary>
        void ClearExpired(int months);

        //Work Stations folder
        IEnumerable<FolderDTO> GetWorkStationFolders();
        FolderDTO GetWorkStationFolder(int id);
        /// <summary>
        /// Unlike CreateWebSpaceFolder, work station folder creation also takes a FolderTypes
        /// value.
        /// </summary>
        void CreateWorkStationFolder(string name, int parentFolderId, FolderTypes folderType);
        void UpdateWorkStationFolder(int id, string name, int parentFolderId);
        void DeleteWorkStationFolder(int id);
        void StartWorkStationFolder(int folderId);
        void StopWorkStationFolder(int folderId);

        DataTableResultDTO<WorkStationDTO> GetWorkStations(DataTableParamsDTO tableParams, int folderId);
        IEnumerable<WorkStationDTO> GetWorkStations();
        WorkStationDTO GetWorkStation(int id);
        int CreateWorkStation(WorkStationDTO workStation);
        void UpdateWorkStation(int id, WorkStationDTO workStation);
        void StartWorkStation(int id);
        void StopWorkStation(int id);
        void DeleteWorkStation(int id);

        /// <summary>
        /// The optional nullable type argument defaults to null on every system module read.
        /// </summary>
        DataTableResultDTO<ModuleDTO> GetSystemModules(DataTableParamsDTO tableParams, int? type = null);
        IEnumerable<ModuleDTO> GetSystemModules(int? type = null);
        ModuleDTO GetSystemModule(int moduleId, int? type = null);
        ProntoModuleInterviewersDTO GetSystemModuleInterviewers(int moduleId, int? type = null);
        void UpdateSystemModuleInterviewers(ProntoModuleInterviewersDTO module);
        void StartSystemModule(int moduleId);
        void PauseSystemModule(int moduleId);
        void StopSystemModule(int moduleId);
        void DeleteSystemModule(int moduleId);
        int CreateSystemModule(ModuleDTO module);
        void UpdateSystemModule(ModuleDTO module);
        /// <summary>
        /// prontoId defaults to 0 here, while GetProntoSystemModules takes a nullable prontoId that
        /// defaults to null.
        /// </summary>
        IEnumerable<ModuleDTO> GetAssociatedProjects(int prontoId = 0);
        IEnumerable<ProjectSystemModuleDTO> GetProntoSystemModules(int? type = null, int? prontoId = null);

        // Phone Templates
        IEnumerable<PhoneTemplateDTO> GetPhoneTemplates();
        PhoneTemplateDTO GetPhoneTemplate(int id);
        int CreatePhoneTemplate(PhoneTemplateDTO phoneTemplateDto);
        void UpdatePhoneTemplate(PhoneTemplateDTO phoneTemplateDto);
        void DeletePhoneTemplate(int id);
        /// <summary>
        /// Takes a template id and a phone number string and returns a PhoneTemplateTestResultDTO.
        /// </summary>
        PhoneTemplateTestResultDTO TestPhoneTemplate(int id, string phoneNumber);

        // Phone Template Rules
        DataTableResultDTO<PhoneTemplateRuleDTO> GetPhoneTemplateRules(DataTableParamsDTO tableParams, int phoneTemplateId);
        PhoneTemplateRuleDTO GetPhoneTemplateRule(int phoneTemplateId, int id);
        int CreatePhoneTemplateRule(PhoneTemplateRuleDTO phoneTemplateRuleDto);
        void UpdatePhoneTemplateRule(PhoneTemplateRuleDTO phoneTemplateRuleDto);
        void DeletePhoneTemplateRule(int phoneTemplateId, int id);
        /// <summary>
        /// Rule order is changed one step at a time through these up and down calls.
        /// </summary>
        void MovePhoneTemplateRuleUp(int phoneTemplateId, int id);
        void MovePhoneTemplateRuleDown(int phoneTemplateId, int id);

        // Phone Template Rules
        int ImportPhoneTemplateRule(int phoneTemplateId, PhoneTemplateImportRuleDTO phoneTemplateImportRuleDto);

        // Workflows
        int CreateWorkflow(EditWorkflowDTO workflow);
        /// <summary>
        /// Workflows are deleted in bulk from an id array.
        /// </summary>
        void DeleteWorkflows(int[] ids);
        void UpdateWorkflow(int id, EditWorkflowDTO workflow);
        WorkflowDTO GetWorkflow(int id);
        /// <summary>
        /// This parameterless overload returns a sequence, unlike the id overload above it.
        /// </summary>
        IEnumerable<WorkflowDTO> GetWorkflow();
        DataTableResultDTO<WorkflowDTO> GetWorkflows(DataTableParamsDTO tableParams, int workflowId = 0);
        IEnumerable<WorkflowItemDTO> GetWorkflowItems(int workflowId);
    }
}
