/*
 * Forwards settings operations (webspaces, workstations, time zones, long tables, CAPI files,
 * do-not-call, Pronto system modules, phone templates and workflows) to a remote REST service
 * through CommandCenterProxy, sending the inherited Token with every call. Reads take the JSON
 * text, and an empty response becomes null, an empty sequence or a blank DTO depending on the
 * method, so callers must check which one applies. Several list reads then set a Permissions
 * object on each item, using the current context's Security service. Writes send DTOs or anonymous
 * objects, and creates return the Id from the proxy's result. Sent-file interviewer queries first
 * expand comma-separated group and project ids into user and module ids, then query the service.
 */
using Evsano.API.Client.DTO;
using Evsano.API.DTO;
using Evsano.API.Enums;
using Evsano.API.MultiMode;
using Evsano.API.MultiMode.DTO;
using Evsano.API.Projects.DTO;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using ModuleType = CommandCenter.API.Enums.ModuleType;

namespace Evsano.Data.Facades.MultiMode
{
    /// <summary>
    /// Holds no fields of its own, so each call stands alone and depends only on what the base
    /// facade supplies, such as Token.
    /// </summary>
    public class MultiModeSettingsFacade : MultiModeFacade, IMultiModeSettingsFacade
    {
        /// <summary>
        /// Hands the context to the base facade and does no further setup.
        /// </summary>
        public MultiModeSettingsFacade(MultiModeContext context) : base(context) { }

        #region Webspaces

        /// <inheritdoc />
        public IEnumerable<FolderDTO> GetWebSpaceFolders()
        {
            // Fetches the whole folder list in one call, without paging.
            var json = CommandCenterProxy.ExecuteGetRequest("webspaces/folders/", Token);
            // An empty response gives an empty sequence, so the loop below simply does nothing.
            // Json.NET builds a List for an IEnumerable target, so the Permissions set in the loop
            // stay on the returned objects.
            var folders = !string.IsNullOrEmpty(json) ? JsonConvert.DeserializeObject<IEnumerable<FolderDTO>>(json) : Enumerable.Empty<FolderDTO>();
            // Each folder's permissions are looked up under both the folder object type and the
            // webspace type, so a folder reflects rights granted on either. This is one permission
            // lookup per folder.
            foreach (var folder in folders) folder.Permissions = MultiModeContext.Current.Security.GetUserPermissionsObject(folder.Id, ObjectType.WebSpaceFolder, ObjectType.WebSpace);
            return folders;
        }

        /// <inheritdoc />
        public FolderDTO GetWebSpaceFolder(int id)
        {
            var json = CommandCenterProxy.ExecuteGetRequest($"webspaces/folders/{id}", Token);

            // An empty body means the folder was not returned, and the caller gets null rather
            // than an empty DTO.
            if (string.IsNullOrEmpty(json)) return null;
            return JsonConvert.DeserializeObject<FolderDTO>(json);
        }

        /// <inheritdoc />
        public void CreateWebSpaceFolder(string name, int parentFolderId) => CommandCenterProxy.ExecutePostRequest($"webspaces/folders?parentId={parentFolderId}", Token, new { name, parentFolderId });

        /// <inheritdoc />
        public void UpdateWebSpaceFolder(int id, string name, int parentFolderId) => CommandCenterProxy.ExecutePutRequest($"webspaces/folders/{id}", Token, new FolderDTO()
        {
            Name = name,
            ParentId = parentFolderId
        });

        /// <inheritdoc />
        public void DeleteWebSpaceFolder(int id) => CommandCenterProxy.ExecuteDeleteRequest($"webspaces/folders/{id}", Token);

        /// <inheritdoc />
        public void StartWebSpaceFolder(int folderId) => CommandCenterProxy.ExecutePutRequest($"webspaces/folders/{folderId}/start", Token);

        /// <inheritdoc />
        public void StopWebSpaceFolder(int folderId) => CommandCenterProxy.ExecutePutRequest($"webspaces/folders/{folderId}/stop", Token);

        /// <inheritdoc />
        public DataTableResultDTO<WebSpaceDTO> GetWebSpaces(DataTableParamsDTO tableParams, int folderId)
        {
            // TData is the typed page of rows that the paging request returns for one folder. Its
            // size follows tableParams, not the total count.
            var result = CommandCenterProxy.ExecuteDataTableRequest<WebSpaceDTO>($"webspaces/?folderId={folderId}", Token, tableParams);
            foreach (var webSpace in result.TData)
            {
                // Permissions here use the webspace type alone, unlike the folder lookup, which
                // also passes the child type.
                webSpace.Permissions = MultiModeContext.Current.Security.GetUserPermissionsObject(webSpace.Id, ObjectType.WebSpace);
            }
            return result;
        }

        /// <inheritdoc />
        public IEnumerable<WebSpaceDTO> GetWebSpaces()
        {
            var json = CommandCenterProxy.ExecuteGetRequest($"webspaces/", Token);
            // This unpaged overload returns the raw list and sets no Permissions, so items from it
            // carry whatever the JSON held.
            return (string.IsNullOrEmpty(json)) ? Enumerable.Empty<WebSpaceDTO>() : JsonConvert.DeserializeObject<IEnumerable<WebSpaceDTO>>(json);
        }

        /// <inheritdoc />
        public WebSpaceDTO GetWebSpace(int id)
        {
            var json = CommandCenterProxy.ExecuteGetRequest($"webspaces/{id}", Token);

            if (string.IsNullOrEmpty(json)) return null;
            return JsonConvert.DeserializeObject<WebSpaceDTO>(json);
        }

        /// <inheritdoc />
        public int CreateWebSpace(WebSpaceDTO webSpace) => CommandCenterProxy.ExecutePostRequest("webspaces/", Token, webSpace).Id;

        /// <inheritdoc />
        public void UpdateWebSpace(int id, WebSpaceDTO webSpace) => CommandCenterProxy.ExecutePutRequest($"webspaces/{id}", Token, webSpace);

        /// <inheritdoc />
        public void StartWebSpace(int id) => CommandCenterProxy.ExecutePutRequest($"webspaces/{id}/start", Token);

        /// <inheritdoc />
        public void StopWebSpace(int id) => CommandCenterProxy.ExecutePutRequest($"webspaces/{id}/stop", Token);

        /// <inheritdoc />
        public void DeleteWebSpace(int id) => CommandCenterProxy.ExecuteDeleteRequest($"webspaces/{id}", Token);

        #endregion

        #region Settings

        #region Time Zones

        /// <inheritdoc />
        public IEnumerable<TimeZoneDTO> GetTimeZones()
        {
            // Unlike the webspace lists, an empty response here yields null, not an empty
            // sequence, so callers iterating the result must check it first.
            var json = CommandCenterProxy.ExecuteGetRequest($"settings/timezones", Token);

            if (string.IsNullOrEmpty(json)) return null;
            return JsonConvert.DeserializeObject<IEnumerable<TimeZoneDTO>>(json);
        }

        /// <inheritdoc />
        public DataTableResultDTO GetTimeZones(DataTableParamsDTO tableParams)
            => CommandCenterProxy.ExecuteDataTableRequest<TimeZoneDTO>("settings/timezones", Token, tableParams);

        /// <inheritdoc />
        public DataTableResultDTO GetTimeZonesAndAreaCodes(DataTableParamsDTO tableParams)
            => CommandCenterProxy.ExecuteDataTableRequest<TimeZoneAreaCodeDTO>("settings/timezones/areacodes", Token, tableParams);

        /// <inheritdoc />
        public TimeZoneAreaCodeDTO GetTimeZoneAreaCode(int id)
        {
            var json = CommandCenterProxy.ExecuteGetRequest($"settings/timezones/areacodes/{id}", Token);

            // Null on an empty body, like the other single-item reads in this region.
            if (string.IsNullOrEmpty(json)) return null;
            return JsonConvert.DeserializeObject<TimeZoneAreaCodeDTO>(json);
        }

        /// <inheritdoc />
        public int CreateTimeZoneAreaCode(TimeZoneAreaCodeDTO tzac)
            => CommandCenterProxy.ExecutePostRequest("settings/timezones/areacodes/", Token, tzac).Id;

        /// <inheritdoc />
        public void UpdateTimeZoneAreaCode(int id, TimeZoneAreaCodeDTO tzac)
            => CommandCenterProxy.ExecutePutRequest($"settings/timezones/areacodes/{id}", Token, tzac);

        /// <inheritdoc />
        public void DeleteTimeZoneAreaCode(int id)
            => CommandCenterProxy.ExecuteDeleteRequest($"settings/timezones/areacodes/{id}", Token);

        #endregion

        #region Long Tables

        /// <inheritdoc />
        public DataTableResultDTO GetLongTables(DataTableParamsDTO tableParams)
            => CommandCenterProxy.ExecuteDataTableRequest<LongTableDTO>($"settings/longtables/", Token, tableParams);

        /// <inheritdoc />
        public LongTableDTO GetLongTable(int id)
        {
            var json = CommandCenterProxy.ExecuteGetRequest($"settings/longtables/{id}", Token);
            if (string.IsNullOrEmpty(json)) return null;
            return JsonConvert.DeserializeObject<LongTableDTO>(json);
        }

        /// <inheritdoc />
        public LongTableDTO CreateLongTable(LongTableDTO lt)
            => CommandCenterProxy.ExecutePostRequest($"settings/longtables/", Token, lt);

        /// <inheritdoc />
        public void RenameLongTable(int id, LongTableDTO lt)
            => CommandCenterProxy.ExecutePutRequest($"settings/longtables/{id}", Token, lt);

        /// <inheritdoc />
        public void DeleteLongTable(int id)
            => CommandCenterProxy.ExecuteDeleteRequest($"settings/longtables/{id}", Token);

        /// <inheritdoc />
        public DataTableResultDTO GetLongTableCodes(DataTableParamsDTO tableParams, int longTableId)
            => CommandCenterProxy.ExecuteDataTableRequest<object>($"settings/longtables/{longTableId}/codes", Token, tableParams);

        /// <inheritdoc />
        public void UpdateLongTableCode(int longTableId, int id, Dictionary<string, string> ltCode)
            => CommandCenterProxy.ExecutePutRequest($"settings/longtables/{longTableId}/codes/{id}", Token, ltCode);

        /// <inheritdoc />
        public void DeleteLongTableCode(int longTableId, int id)
            => CommandCenterProxy.ExecuteDeleteRequest($"settings/longtables/{longTableId}/codes/{id}", Token);

        /// <inheritdoc />
        public IEnumerable<LongTableDatabaseDTO> GetLongTableDatabases()
        {
            // This is the only GET in the file that passes a third argument, true, to the proxy.
            var json = CommandCenterProxy.ExecuteGetRequest($"settings/longtables/databases", Token, true);

            if (string.IsNullOrEmpty(json)) return null;
            return JsonConvert.DeserializeObject<IEnumerable<LongTableDatabaseDTO>>(json);
        }

        /// <inheritdoc />
        public IEnumerable<LongTableDatabaseTablesDTO> GetLongTableDatabaseTablesNames(string sqlDatabaseName)
        {
            // The database name is put into the path as given, with no escaping, so it must
            // already be valid as a path segment.
            var json = CommandCenterProxy.ExecuteGetRequest($"settings/longtables/databases/{sqlDatabaseName}/tables", Token);

            if (string.IsNullOrEmpty(json)) return null;
            return JsonConvert.DeserializeObject<IEnumerable<LongTableDatabaseTablesDTO>>(json);
        }

        /// <inheritdoc />
        public IEnumerable<LongTableDatabaseTablesDTO> GetLongTableDatabaseTableColumnsNames(string sqlDatabaseName, string sqlTableName)
        {
            // Both names are put into the path as given. The columns come back in the same DTO
            // type as the table list.
            var json = CommandCenterProxy.ExecuteGetRequest($"settings/longtables/databases/{sqlDatabaseName}/tables/{sqlTableName}/columns", Token);

            if (string.IsNullOrEmpty(json)) return null;
            return JsonConvert.DeserializeObject<IEnumerable<LongTableDatabaseTablesDTO>>(json);
        }

        #endregion

        #region File Management

        /// <inheritdoc />
        public CAPIFilesSettingsDTO GetCAPIFilesSettings()
        {
            var json = CommandCenterProxy.ExecuteGetRequest($"settings/capi/files/settings", Token);

            // Null on an empty body, so callers must handle missing settings.
            if (string.IsNullOrEmpty(json)) return null;
            return JsonConvert.DeserializeObject<CAPIFilesSettingsDTO>(json);
        }

        /// <inheritdoc />
        public void UpdateCAPIFileManagementSettings(CAPIFilesSettingsDTO settings) => CommandCenterProxy.ExecutePutRequest("settings/capi/files/settings", Token, settings);

        /// <inheritdoc />
        public DataTableResultDTO GetCAPIReceivedFiles(DataTableParamsDTO tableParams)
            => CommandCenterProxy.ExecuteDataTableRequest<CAPIFileDTO>($"settings/capi/files/received", Token, tableParams);

        /// <inheritdoc />
        public void DeleteCAPIReceivedFile(int id) => CommandCenterProxy.ExecuteDeleteRequest($"settings/capi/files/received/{id}", Token);

        /// <inheritdoc />
        public DataTableResultDTO GetCAPISentFiles(DataTableParamsDTO tableParams)
            => CommandCenterProxy.ExecuteDataTableRequest<CAPIFileDTO>($"settings/capi/files/sent", Token, tableParams);

        /// <inheritdoc />
        public void UpdateCAPISentFile(CAPIFileDTO file)
          => CommandCenterProxy.ExecutePostRequest("settings/capi/files/sent", Token, file);

        /// <inheritdoc />
        public void DeleteCAPISentFile(int id, bool completed)
            => CommandCenterProxy.ExecuteDeleteRequest($"settings/capi/files/sent/{id}?completed={completed}", Token);

        /// <inheritdoc />
        public byte[] DownloadCAPIReceivedFile(int id)
        {
            // The file arrives as a response string, not as a byte stream.
            var json = CommandCenterProxy.ExecuteGetRequest($"settings/capi/files/received/{id}", Token);
            if (string.IsNullOrEmpty(json)) return null;

            // The text is turned into bytes with ASCII encoding, one byte per character. An empty
            // response gave null above, so the caller never gets a zero-length array from that
            // case.
            return Encoding.ASCII.GetBytes(json);
        }

        #endregion

        #region File management interviewers

        /// <inheritdoc />
        public DataTableResultDTO GetAllFileInterviewers(DataTableParamsDTO tableParams, int fileManagementId, string groupIds = null, string userIds = null, string projectIds = null, string moduleIds = null, string deletedIds = null)
        {
            // Groups are expanded into user external ids and merged with the explicit user ids.
            // For example, userIds "7,8" and a group holding external ids 20 and 21 give [7, 8,
            // 20, 21].
            var users = MultiModeContext.Current.Settings.GetFileUsers(groupIds, userIds);

            // Projects are expanded into their Pronto module ids and merged with the explicit
            // module ids.
            var modules = MultiModeContext.Current.Settings.GetFileModules(projectIds, moduleIds);

            // The lists are joined with commas for the query string. If both were empty, the
            // request carries users= and modules= with empty values. deletedIds is passed on
            // untouched.
            return GetCAPISentFileInterviewers(tableParams, fileManagementId, string.Join(",", users), string.Join(",", modules), deletedIds);
        }

        /// <inheritdoc />
        public DataTableResultDTO GetCAPISentFileInterviewers(DataTableParamsDTO tableParams, int fileManagementId,
                string users, string modules, string deletedIds)
            => CommandCenterProxy.ExecuteDataTableRequest<CAPIFileInterviewerDTO>($"settings/capi/files/sent/{fileManagementId}/interviewers?users={users}&modules={modules}&deleted={deletedIds}", Token, tableParams);

        /// <inheritdoc />
        public List<int> GetFileUsers(string groupIds = null, string userIds = null)
        {
            var users = new List<int>();

            // An empty or null userIds leaves the list empty rather than failing. A list like
            // "1,,2" throws a FormatException from Convert.ToInt32 on the empty entry.
            if (!string.IsNullOrEmpty(userIds))
            {
                users = userIds.Split(',').Select(s => Convert.ToInt32(s)).ToList();
            }
            // Group members are added after the explicit ids. Duplicates are not removed, so a
            // user named both directly and through a group appears twice.
            if (!string.IsNullOrEmpty(groupIds))
            {
                var subGroupIds = groupIds.Split(',').Select(s => Convert.ToInt32(s));

                foreach (var subGroupId in subGroupIds)
                {
                    // Users are fetched from the data context once per group id, so the number of
                    // lookups grows with the number of groups.
                    var usersDto = DataContext.Current.User.GetUsers(subGroupId, false, false, false, true);
                    if (usersDto.Any())
                    {
                        // The list holds each user's ExternalId cast to int, not the local user
                        // key.
                        var userExternalIds = usersDto.Select(s => (int)s.ExternalId);
                        users.AddRange(userExternalIds);
                    }
                }
            }

            return users;
        }

        /// <inheritdoc />
        public List<int> GetFileModules(string projectIds = null, string moduleIds = null)
        {
            // Follows the same rules as GetFileUsers. Empty input gives an empty list, non-numeric
            // entries throw, and duplicates are kept.
            var modules = new List<int>();
            if (!string.IsNullOrEmpty(moduleIds))
            {
                modules = moduleIds.Split(',').Select(s => Convert.ToInt32(s)).ToList();
            }
            if (!string.IsNullOrEmpty(projectIds))
            {
                var subProjects = projectIds.Split(',').Select(s => Convert.ToInt32(s));
                foreach (var projectId in subProjects)
                {
                    // A new params object is made for each project with PageLength -1, and every
                    // other setting is left at its default.
                    var defaultModules = new DataTableParamsDTO() { PageLength = -1 };
                    // Modules are read through the per-project module facade, indexed by project
                    // id, so this makes one request per project.
                    var moduleResult = MultiModeContext.Current.Module[projectId].GetModules(defaultModules);

                    // A null Data page is skipped, so a project with no result adds nothing
                    // instead of failing.
                    if (moduleResult.Data != null)
                    {
                        // Cast<ModuleDTO> throws InvalidCastException if any row is another type.
                        // Only Pronto modules pass the filter. For example, modules 10 (Pronto)
                        // and 11 (another type) with moduleIds "5" give [5, 10].
                        var modulesIds = moduleResult.Data.Cast<ModuleDTO>()
                            .Where(x => x.Type == (int)ModuleType.Pronto).Select(s => s.Id);
                        modules.AddRange(modulesIds);
                    }
                }
            }
            return modules;
        }

        /// <inheritdoc />
        public void AddCAPISentInterviewers(CAPIFileInterviewersDTO fileInterviewersDTO) => CommandCenterProxy.ExecutePostRequest($"settings/capi/files/sent/{fileInterviewersDTO.Id}/interviewers", Token, fileInterviewersDTO);

        /// <inheritdoc />
        public void DeleteCAPISentInterviewer(int fileManagementId, int interviewerId) => CommandCenterProxy.ExecuteDeleteRequest($"settings/capi/files/sent/{fileManagementId}/interviewers/{interviewerId}", Token);

        /// <inheritdoc />
        public void DeleteCAPISentInterviewers(CAPIFileInterviewersDTO fileInterviewersDTO)
        {
            // Sends one DELETE per interviewer in order. If a call throws, the earlier deletions
            // stand and the later ids are not sent.
            foreach (var interviewerId in fileInterviewersDTO.InterviewerIds)
            {
                DeleteCAPISentInterviewer(fileInterviewersDTO.Id, interviewerId);
            }
        }

        #endregion

        #region Do Not Calls

        /// <inheritdoc />
        public DataTableResultDTO GetDoNotCalls(DataTableParamsDTO tableParams)
            => CommandCenterProxy.ExecuteDataTableRequest<DoNotCallDTO>($"settings/donotcall/", Token, tableParams);

        /// <inheritdoc />
        public void ClearExpired(int months) => CommandCenterProxy.ExecuteDeleteRequest($"settings/donotcall/clearExpired/{months}", Token);

        #endregion

        #endregion

        #region WorkStations

        /// <inheritdoc />
        public IEnumerable<FolderDTO> GetWorkStationFolders()
        {
            // Works like GetWebSpaceFolders but on the workstation path and object types.
            var json = CommandCenterProxy.ExecuteGetRequest("workstations/folders/", Token);

            var folders = !string.IsNullOrEmpty(json) ? JsonConvert.DeserializeObject<IEnumerable<FolderDTO>>(json) : Enumerable.Empty<FolderDTO>();
            // Permissions cover the folder type and the workstation child type together.
            foreach (var folder in folders) folder.Permissions = MultiModeContext.Current.Security.GetUserPermissionsObject(folder.Id, ObjectType.WorkStationFolder, ObjectType.WorkStation);
            return folders;
        }

        /// <inheritdoc />
        public FolderDTO GetWorkStationFolder(int id)
        {
            var json = CommandCenterProxy.ExecuteGetRequest($"workstations/folders/{id}", Token);

            if (string.IsNullOrEmpty(json)) return null;
            return JsonConvert.DeserializeObject<FolderDTO>(json);
        }

        /// <inheritdoc />
        public void CreateWorkStationFolder(string name, int parentFolderId, FolderTypes folderType) => CommandCenterProxy.ExecutePostRequest($"workstations/folders?parentId={parentFolderId}", Token, new { name, parentFolderId, folderType });

        /// <inheritdoc />
        public void UpdateWorkStationFolder(int id, string name, int parentFolderId) => CommandCenterProxy.ExecutePutRequest($"workstations/folders/{id}", Token, new FolderDTO()
        {
            Name = name,
            ParentId = parentFolderId
        });

        /// <inheritdoc />
        public void DeleteWorkStationFolder(int id) => CommandCenterProxy.ExecuteDeleteRequest($"workstations/folders/{id}", Token);

        /// <inheritdoc />
        public void StartWorkStationFolder(int folderId) => CommandCenterProxy.ExecutePutRequest($"workstations/folders/{folderId}/start", Token);

        /// <inheritdoc />
        public void StopWorkStationFolder(int folderId) => CommandCenterProxy.ExecutePutRequest($"workstations/folders/{folderId}/stop", Token);

        /// <inheritdoc />
        public DataTableResultDTO<WorkStationDTO> GetWorkStations(DataTableParamsDTO tableParams, int folderId)
        {
            // Only one page of workstations comes back, but every folder is loaded next to build
            // the names.
            var workstations = CommandCenterProxy.ExecuteDataTableRequest<WorkStationDTO>($"workstations/?folderId={folderId}", Token, tableParams);
            // The folder list is made into a List once, so the lookups in the loop do not re-run
            // the request. Its per-folder permission lookups still run here.
            var folders = GetWorkStationFolders().ToList();
            foreach (var workstation in workstations.TData)
            {
                workstation.Permissions = MultiModeContext.Current.Security.GetUserPermissionsObject(workstation.Id, ObjectType.WorkStation);
                // Finds the workstation's own folder, then that folder's parent, only one level
                // up.
                var folder = folders.FirstOrDefault(x => x.Id == workstation.FolderId);
                if (folder != null)
                {
                    var folderParent = folders.FirstOrDefault(x => x.Id == folder.ParentId);
                    if (folderParent != null)
                    {
                        // Only the parent's name is added in front of the server-supplied
                        // FolderName, for example "Site A" and "Floor 2" give "Site A / Floor 2".
                        // A folder without a parent in the list leaves the name unchanged.
                        workstation.FolderName = folderParent.Name + @" / " + workstation.FolderName;
                    }
                }
            }
            return workstations;
        }

        /// <inheritdoc />
        public IEnumerable<WorkStationDTO> GetWorkStations()
        {
            var json = CommandCenterProxy.ExecuteGetRequest($"workstations/", Token);
            // Unpaged and without Permissions, like the webspace overload.
            return (string.IsNullOrEmpty(json)) ? Enumerable.Empty<WorkStationDTO>() : JsonConvert.DeserializeObject<IEnumerable<WorkStationDTO>>(json);
        }

        /// <inheritdoc />
        public WorkStationDTO GetWorkStation(int id)
        {
            var json = CommandCenterProxy.ExecuteGetRequest($"workstations/{id}", Token);

            if (string.IsNullOrEmpty(json)) return null;
            return JsonConvert.DeserializeObject<WorkStationDTO>(json);
        }

        /// <inheritdoc />
        public int CreateWorkStation(WorkStationDTO workStation) => CommandCenterProxy.ExecutePostRequest("workstations/", Token, workStation).Id;

        /// <inheritdoc />
        public void UpdateWorkStation(int id, WorkStationDTO workStation) => CommandCenterProxy.ExecutePutRequest($"workstations/{id}", Token, workStation);

        /// <inheritdoc />
        public void StartWorkStation(int id) => CommandCenterProxy.ExecutePutRequest($"workstations/{id}/start", Token);

        /// <inheritdoc />
        public void StopWorkStation(int id) => CommandCenterProxy.ExecutePutRequest($"workstations/{id}/stop", Token);

        /// <inheritdoc />
        public void DeleteWorkStation(int id) => CommandCenterProxy.ExecuteDeleteRequest($"workstations/{id}", Token);

        #endregion

        #region Pronto

        #region System Modules

        /// <inheritdoc />
        public DataTableResultDTO<ModuleDTO> GetSystemModules(DataTableParamsDTO tableParams, int? type = null)
        {
            // A null type is sent as 0, so every call sends a type value.
            var moduleType = type.HasValue ? type.Value : 0;
            var result = CommandCenterProxy.ExecuteDataTableRequest<ModuleDTO>($"system/modules/?type={moduleType}", Token, tableParams);
            foreach (var module in result.TData)
            {
                // Permissions come from the module's ParentId under the ProntoSystem type, so
                // modules share their parent's rights.
                module.Permissions = MultiModeContext.Current.Security.GetUserPermissionsObject(module.ParentId, ObjectType.ProntoSystem);
            }
            return result;
        }

        /// <inheritdoc />
        public IEnumerable<ModuleDTO> GetSystemModules(int? type = null)
        {
            var moduleType = type.HasValue ? type.Value : 0;
            var json = CommandCenterProxy.ExecuteGetRequest($"system/modules/?type={moduleType}", Token);
            return (string.IsNullOrEmpty(json)) ? Enumerable.Empty<ModuleDTO>() : JsonConvert.DeserializeObject<IEnumerable<ModuleDTO>>(json);
        }

        /// <inheritdoc />
        public ModuleDTO GetSystemModule(int moduleId, int? type = null)
        {
            var json = CommandCenterProxy.ExecuteGetRequest($"system/modules/{moduleId}", Token);

            // An empty response yields a new blank ModuleDTO, not null, so callers cannot tell a
            // missing module by a null check.
            return string.IsNullOrEmpty(json) ? new ModuleDTO() : JsonConvert.DeserializeObject<ModuleDTO>(json);
        }

        /// <inheritdoc />
        public ProntoModuleInterviewersDTO GetSystemModuleInterviewers(int moduleId, int? type = null)
        {
            var json = CommandCenterProxy.ExecuteGetRequest($"system/modules/{moduleId}/interviewersproperties", Token);

            // Also returns a blank DTO on an empty body, not null.
            return string.IsNullOrEmpty(json) ? new ProntoModuleInterviewersDTO() : JsonConvert.DeserializeObject<ProntoModuleInterviewersDTO>(json);
        }

        /// <inheritdoc />
        public void UpdateSystemModuleInterviewers(ProntoModuleInterviewersDTO module)
            => CommandCenterProxy.ExecutePutRequest($"system/modules/{module.Id}/interviewersproperties", Token, module);

        /// <inheritdoc />
        public void StartSystemModule(int moduleId)
            => CommandCenterProxy.ExecutePutRequest($"system/modules/{moduleId}/start", Token);

        /// <inheritdoc />
        public void PauseSystemModule(int moduleId)
            => CommandCenterProxy.ExecutePutRequest($"system/modules/{moduleId}/pause", Token);

        /// <inheritdoc />
        public void StopSystemModule(int moduleId)
            => CommandCenterProxy.ExecutePutRequest($"system/modules/{moduleId}/stop", Token);

        /// <inheritdoc />
        public void DeleteSystemModule(int moduleId)
            => CommandCenterProxy.ExecuteDeleteRequest($"system/modules/{moduleId}/", Token);

        /// <inheritdoc />
        public int CreateSystemModule(ModuleDTO module)
            => CommandCenterProxy.ExecutePostRequest($"system/modules/", Token, module).Id;

        /// <inheritdoc />
        public void UpdateSystemModule(ModuleDTO module)
            => CommandCenterProxy.ExecutePutRequest($"system/modules/{module.Id}", Token, module);

        #endregion

        #region System Servers

        /// <inheritdoc />
        public IEnumerable<ModuleDTO> GetAssociatedProjects(int prontoId = 0)
        {
            // The default prontoId of 0 is still written into the path.
            var json = CommandCenterProxy.ExecuteGetRequest($"system/associatedprojects/{prontoId}/", Token);

            return string.IsNullOrEmpty(json) ? Enumerable.Empty<ModuleDTO>() : JsonConvert.DeserializeObject<IEnumerable<ModuleDTO>>(json);
        }

        /// <inheritdoc />
        public IEnumerable<ProjectSystemModuleDTO> GetProntoSystemModules(int? type = null, int? prontoId = null)
        {
            // A null type becomes -1 here, unlike the 0 used by GetSystemModules. A null prontoId
            // interpolates as an empty string, giving "system/servers/pronto//modules/-1".
            var moduleType = type.HasValue ? type.Value : -1;
            var json = CommandCenterProxy.ExecuteGetRequest($"system/servers/pronto/{prontoId}/modules/{moduleType}", Token);
            return (string.IsNullOrEmpty(json)) ? Enumerable.Empty<ProjectSystemModuleDTO>() : JsonConvert.DeserializeObject<IEnumerable<ProjectSystemModuleDTO>>(json);
        }

        #endregion

        #endregion

        #region Phone Templates

        /// <inheritdoc />
        public IEnumerable<PhoneTemplateDTO> GetPhoneTemplates()
        {
            var json = CommandCenterProxy.ExecuteGetRequest("phonetemplates", Token);
            var phoneTemplates = !string.IsNullOrEmpty(json) ? JsonConvert.DeserializeObject<IEnumerable<PhoneTemplateDTO>>(json) : Enumerable.Empty<PhoneTemplateDTO>();
            // Each template's permissions come from its own Id under the PhoneTemplate type.
            foreach (var template in phoneTemplates) template.Permissions = MultiModeContext.Current.Security.GetUserPermissionsObject(template.Id, ObjectType.PhoneTemplate);
            return phoneTemplates;
        }

        /// <inheritdoc />
        public PhoneTemplateDTO GetPhoneTemplate(int id)
        {
            var json = CommandCenterProxy.ExecuteGetRequest($"phonetemplates/{id}", Token);

            // IsNullOrWhiteSpace is used here, so a whitespace-only body also yields null, while
            // the other reads check only for null or empty.
            return !string.IsNullOrWhiteSpace(json) ? JsonConvert.DeserializeObject<PhoneTemplateDTO>(json) : null;
        }

        /// <inheritdoc />
        public int CreatePhoneTemplate(PhoneTemplateDTO phoneTemplateDto) => CommandCenterProxy.ExecutePostRequest("phonetemplates/", Token, phoneTemplateDto).Id;

        /// <inheritdoc />
        public void UpdatePhoneTemplate(PhoneTemplateDTO phoneTemplateDto) => CommandCenterProxy.ExecutePutRequest($"phonetemplates/{phoneTemplateDto.Id}", Token, phoneTemplateDto);

        /// <inheritdoc />
        public void DeletePhoneTemplate(int id) => CommandCenterProxy.ExecuteDeleteRequest($"phonetemplates/{id}", Token);

        /// <inheritdoc />
        public PhoneTemplateTestResultDTO TestPhoneTemplate(int id, string phoneNumber)
        {
            // The phone number goes into the query as given, without URL escaping.
            var json = CommandCenterProxy.ExecuteGetRequest($"phonetemplates/{id}/test/?phoneNumber={phoneNumber}", Token);

            return string.IsNullOrEmpty(json) ? null : JsonConvert.DeserializeObject<PhoneTemplateTestResultDTO>(json);
        }

        #endregion

        #region Phone Template Rules

        /// <inheritdoc />
        public DataTableResultDTO<PhoneTemplateRuleDTO> GetPhoneTemplateRules(DataTableParamsDTO tableParams, int phoneTemplateId)
        {
            var result = CommandCenterProxy.ExecuteDataTableRequest<PhoneTemplateRuleDTO>($"phonetemplates/{phoneTemplateId}/rules", Token, tableParams);
            foreach (var rule in result.TData)
            {
                // Rules take their permissions from the parent template's id, so every rule in a
                // template gets the same rights.
                rule.Permissions = MultiModeContext.Current.Security.GetUserPermissionsObject(rule.PhoneTemplateId, ObjectType.PhoneTemplate);
            }
            return result;
        }

        /// <inheritdoc />
        public PhoneTemplateRuleDTO GetPhoneTemplateRule(int phoneTemplateId, int id)
        {
            var json = CommandCenterProxy.ExecuteGetRequest($"phonetemplates/{phoneTemplateId}/rules/{id}", Token);

            return string.IsNullOrEmpty(json) ? null : JsonConvert.DeserializeObject<PhoneTemplateRuleDTO>(json);
        }

        /// <inheritdoc />
        public int CreatePhoneTemplateRule(PhoneTemplateRuleDTO phoneTemplateRuleDto) => CommandCenterProxy.ExecutePostRequest($"phonetemplates/{phoneTemplateRuleDto.PhoneTemplateId}/rules/", Token, phoneTemplateRuleDto).Id;

        /// <inheritdoc />
        public void UpdatePhoneTemplateRule(PhoneTemplateRuleDTO phoneTemplateRuleDto) => CommandCenterProxy.ExecutePutRequest($"phonetemplates/{phoneTemplateRuleDto.PhoneTemplateId}/rules/{phoneTemplateRuleDto.Id}", Token, phoneTemplateRuleDto);

        /// <inheritdoc />
        public void DeletePhoneTemplateRule(int phoneTemplateId, int id) => CommandCenterProxy.ExecuteDeleteRequest($"phonetemplates/{phoneTemplateId}/rules/{id}", Token);

        /// <inheritdoc />
        public void MovePhoneTemplateRuleUp(int phoneTemplateId, int id) => CommandCenterProxy.ExecutePostRequest($"phonetemplates/{phoneTemplateId}/rules/{id}/moveup", Token);

        /// <inheritdoc />
        public void MovePhoneTemplateRuleDown(int phoneTemplateId, int id) => CommandCenterProxy.ExecutePostRequest($"phonetemplates/{phoneTemplateId}/rules/{id}/movedown", Token);

        /// <inheritdoc />
        public int ImportPhoneTemplateRule(int phoneTemplateId, PhoneTemplateImportRuleDTO phoneTemplateImportRuleDto)
            => CommandCenterProxy.ExecutePostRequest($"phonetemplates/{phoneTemplateId}/importrules/", Token, phoneTemplateImportRuleDto).Id;

        #endregion

        #region Workflow

        /// <inheritdoc />
        public IEnumerable<WorkflowDTO> GetWorkflow()
        {
            var json = CommandCenterProxy.ExecuteGetRequest($"workflows/", Token);
            // Unpaged list that returns an empty sequence on an empty body.
            return (string.IsNullOrEmpty(json)) ? Enumerable.Empty<WorkflowDTO>() : JsonConvert.DeserializeObject<IEnumerable<WorkflowDTO>>(json);
        }

        /// <summary>
        /// Requests a paged list of workflows from the collection path, and workflowId does not
        /// appear in the request.
        /// </summary>
        public DataTableResultDTO<WorkflowDTO> GetWorkflows(DataTableParamsDTO tableParams, int workflowId = 0)
        {
            return CommandCenterProxy.ExecuteDataTableRequest<WorkflowDTO>($"workflows/", Token, tableParams);
        }

        /// <summary>
        /// Uses the proxy's generic GET overload, which returns the typed result directly instead
        /// of JSON text, so the empty-body handling used elsewhere does not apply here.
        /// </summary>
        public IEnumerable<WorkflowItemDTO> GetWorkflowItems(int workflowId = 0)
        {
            return CommandCenterProxy.ExecuteGetRequest<IEnumerable<WorkflowItemDTO>>($"workflowitems/{workflowId}/", Token);
        }

        /// <summary>
        /// Single-item reads and updates use the singular "workflow/" path, while lists, creates
        /// and deletes use "workflows/".
        /// </summary>
        public WorkflowDTO GetWorkflow(int workflowId)
        {
            var json = CommandCenterProxy.ExecuteGetRequest($"workflow/{workflowId}", Token);

            return (string.IsNullOrEmpty(json)) ? null : JsonConvert.DeserializeObject<WorkflowDTO>(json);
        }

        /// <summary>
        /// Returns the Id from the POST result for the new workflow.
        /// </summary>
        public int CreateWorkflow(EditWorkflowDTO workflow)
        {
            return CommandCenterProxy.ExecutePostRequest($"workflows/", Token, workflow).Id;
        }

        /// <summary>
        /// Deletes several workflows in one request by sending the id array as a PATCH body to the
        /// collection path.
        /// </summary>
        public void DeleteWorkflows(int[] ids)
        {
            CommandCenterProxy.ExecutePatchRequest($"workflows/", Token, ids);
        }

        public void UpdateWorkflow(int id, EditWorkflowDTO workflow)
        {
            // The target id is in the path, and the edit DTO is the body.
            CommandCenterProxy.ExecutePutRequest($"workflow/{id}", Token, workflow);
        }
        #endregion
    }
}
