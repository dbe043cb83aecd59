/*
 * Wraps a remote command-center service for multi-mode administration. Each method builds a
 * relative REST path, sends it through one CommandCenterProxy, and turns the JSON reply into DTOs,
 * usually with an empty or default value when the reply is empty. Some operations also mirror
 * their change into local client and user records through DataContext.System. The session provider
 * supplies the token that most requests carry, and AuthenticateExternalUser is what stores a user
 * token there. System settings, the context list and the synchronized-context list are kept in
 * ApplicationCache under fixed keys, and ClearContextsCache drops both context entries.
 */
using Evsano.API.DTO;
using Evsano.API.MultiMode.DTO;
using Evsano.Framework;
using Evsano.Framework.Configuration;
using Evsano.Framework.Security;
using Evsano.Framework.StateManagement;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web.Configuration;
using Torrira.StateManagement;
using Torrira.Util;

namespace Evsano.Data.Facades.MultiMode
{
    public class MultiModeSystemFacade : IMultiModeSystemFacade
    {
        /// <summary>
        /// Session state read by Token and written by AuthenticateExternalUser; the same provider
        /// is also handed to the proxy.
        /// </summary>
        IStateProvider session;
        CommandCenterProxy proxy;
        /// <summary>
        /// Keys for process-wide ApplicationCache entries, so every facade instance shares the
        /// cached settings and context lists.
        /// </summary>
        private const string SystemSettingsCacheKey = "MultiModeSystemSettings";
        private const string ContextsKey = "Contexts";
        private const string SynchronizedContextsKey = "SynchronizedContexts";

        /// <summary>
        /// Factory for the private constructor, so callers get the facade only through its
        /// interface.
        /// </summary>
        public static IMultiModeSystemFacade Create(IStateProvider stateProvider, IContextInfoProvider contextInfoProvider, IStateProvider sessionProvider)
        {
            return new MultiModeSystemFacade(stateProvider, contextInfoProvider, sessionProvider);
        }

        private MultiModeSystemFacade(IStateProvider stateProvider, IContextInfoProvider contextInfoProvider, IStateProvider sessionProvider)
        {
            session = sessionProvider;
            proxy = new CommandCenterProxy(stateProvider, contextInfoProvider, sessionProvider);
        }

        /// <summary>
        /// Uses the token a user obtained through AuthenticateExternalUser while the session holds
        /// one. Otherwise it falls back to a system token, so calls made before any user login
        /// still authenticate.
        /// </summary>
        protected string Token
        {
            get
            {
                var token = session.GetValue<string>("CommandCenterToken");
                if (!string.IsNullOrEmpty(token))
                {
                    return token;
                }
                return SecurityTicketEncrypter.Instance.GetSystemTokenForCommandCenter();
            }
        }

        #region Authentication
        /// <summary>
        /// Uses the configured session timeout in minutes as SessionTimeOut, so a 20-minute timeout
        /// sends 20. A null userName or context leaves an empty value in the query because
        /// string.Format writes nulls as empty. No token is passed here, unlike most other calls.
        /// The password is encrypted for the command center before being escaped.
        /// </summary>
        public UserDTO Authenticate(string userName, string password, string context)
        {
            var sessionTimeout = ((SessionStateSection)WebConfigurationManager.GetSection("system.web/sessionState")).Timeout;
            var request = string.Format("authentication/user/?Username={0}&Password={1}&Context={2}&SessionTimeOut={3}", userName != null ? Uri.EscapeDataString(userName) : null, Uri.EscapeDataString(Encrypter.EncryptForCommandCenter(password)), context != null ? Uri.EscapeDataString(context) : null, sessionTimeout.TotalMinutes);
            var json = proxy.ExecuteGetRequest(request);

            // A null reply means no user is returned; callers must check for null.
            if (json == null)
            {
                return null;
            }

            return JsonConvert.DeserializeObject<UserDTO>(json);
        }

        /// <summary>
        /// Same as Authenticate, but it identifies the user by an existing session handle instead
        /// of credentials; the handle is inserted without escaping.
        /// </summary>
        public UserDTO AuthenticateSession(string sessionGUIDHandle)
        {
            var sessionTimeout = ((SessionStateSection)WebConfigurationManager.GetSection("system.web/sessionState")).Timeout;
            var request = string.Format("authentication/session/?sessionGUIDHandle={0}&SessionTimeOut={1}", sessionGUIDHandle, sessionTimeout.TotalMinutes);
            var json = proxy.ExecuteGetRequest(request);

            if (json == null)
            {
                return null;
            }

            return JsonConvert.DeserializeObject<UserDTO>(json);
        }

        /// <summary>
        /// Logs a locally stored user into the command center. It decrypts the local password,
        /// authenticates under the client's name as context, and then stores the returned id,
        /// context and token in session. From then on Token returns that user token instead of the
        /// system token.
        /// </summary>
        public void AuthenticateExternalUser(int clientId, int userId)
        {
            var user = DataContext.System.GetUser(clientId, userId);

            var context = DataContext.System.GetClient(clientId, true);
            var userData = Authenticate(user.UserName, Encrypter.Decrypt(user.Password), context.Name);
            session.SetValue("CommandCenterUserId", userData.Id);
            session.SetValue("CommandCenterContext", userData.Context);
            session.SetValue("CommandCenterToken", userData.Token);
        }

        /// <summary>
        /// Sends both passwords encrypted for the command center as query values; the PUT carries
        /// no token and no body.
        /// </summary>
        public void UpdatePassword(string userName, string password, string newPassword, string context)
        {
            var request = string.Format("authentication/user/?Username={0}&Password={1}&Context={2}&NewPassword={3}", userName != null ? Uri.EscapeDataString(userName) : null, Uri.EscapeDataString(Encrypter.EncryptForCommandCenter(password)), context != null ? Uri.EscapeDataString(context) : null, Uri.EscapeDataString(Encrypter.EncryptForCommandCenter(newPassword)));
            proxy.ExecutePutRequest(request, null, null);
        }
        #endregion

        #region System        
        /// <summary>
        /// Fetched once and then served from the application cache. An empty reply caches a default
        /// SystemSettingsDTO, so the remote call is not repeated until that entry is invalidated.
        /// </summary>
        public SystemSettingsDTO GetSystemSettings()
        {
            var settings = ApplicationCache.GetValue<SystemSettingsDTO>(SystemSettingsCacheKey);
            if (settings == null)
            {
                var request = "system/settings/";
                var json = proxy.ExecuteSystemGetRequest(request, Token);
                settings = !string.IsNullOrEmpty(json) ? JsonConvert.DeserializeObject<SystemSettingsDTO>(json) : new SystemSettingsDTO();
                ApplicationCache.SetValue(SystemSettingsCacheKey, settings);
            }
            return settings;
        }

        /// <summary>
        /// Not cached. Each returned language code becomes a LanguageDTO whose display name is
        /// looked up as "Name_" plus the lowercased code; for example "EN" looks up "Name_en".
        /// </summary>
        public IEnumerable<LanguageDTO> GetLanguages()
        {
            var request = "system/languages/";
            var json = proxy.ExecuteGetRequest(request, Token);
            var languages = string.IsNullOrEmpty(json) ? new string[] { } : JsonConvert.DeserializeObject<string[]>(json);
            return languages.Select(language => new LanguageDTO { Id = language, Name = Resources.Languages.ResourceManager.GetString("Name_" + language.ToLower()) }).ToList();
        }

        /// <summary>
        /// Copies the id, name and synchronization date of the local client linked to this context
        /// onto the DTO. A null context, or a context with no local client, is left unchanged.
        /// </summary>
        private void SetContextClientInfo(ContextDTO context)
        {
            if (context != null)
            {
                var client = DataContext.System.GetClientByContext(context.Id);
                if (client != null)
                {
                    context.ClientId = client.Id;
                    context.ClientName = client.Name;
                    context.SynchronizationDate = client.CommandCenterSynchronizationDate;
                }
            }
        }

        /// <summary>
        /// The cache always holds the full list, including the system context, because the request
        /// always asks for system=true. The system argument only filters afterwards.
        /// </summary>
        public IEnumerable<ContextDTO> GetContexts(bool system = true)
        {
            var contexts = ApplicationCache.GetValue<IEnumerable<ContextDTO>>(ContextsKey);
            if (contexts == null)
            {
                var request = $"system/contexts/?system=true";
                var json = proxy.ExecuteSystemGetRequest(request, Token);
                contexts = !string.IsNullOrEmpty(json) ? JsonConvert.DeserializeObject<IEnumerable<ContextDTO>>(json) : Enumerable.Empty<ContextDTO>();
                // An empty reply is not cached, so the next call asks the service again.
                if (contexts.Count() > 0)
                {
                    foreach (var context in contexts)
                    {
                        SetContextClientInfo(context);
                    }
                    ApplicationCache.SetValue(ContextsKey, contexts);
                }
            }
            // With system false, a context named "system" in any letter case is dropped.
            return contexts.Where(c => system || !c.Name.Equals("system", StringComparison.CurrentCultureIgnoreCase));
        }

        /// <summary>
        /// Keeps only contexts that have a synchronization date and a local command-center admin
        /// user.
        /// </summary>
        public IEnumerable<ContextDTO> GetSynchronizedContexts()
        {
            var contexts = ApplicationCache.GetValue<IEnumerable<ContextDTO>>(SynchronizedContextsKey);
            if (contexts == null)
            {
                // The cached value is a deferred LINQ query. Its filter, including the admin-user
                // lookup, runs again each time the result is enumerated, and it reads the cached
                // full list when that happens.
                contexts = GetContexts(false).Where(c => c.SynchronizationDate != null && DataContext.System.GetCommandCenterAdminUser(c.Id) != null);
                ApplicationCache.SetValue(SynchronizedContextsKey, contexts);
            }

            return contexts;
        }

        /// <summary>
        /// Paged variant that excludes the system context on the server side and bypasses the
        /// cache; each row is enriched with its local client info.
        /// </summary>
        public DataTableResultDTO<ContextDTO> GetContexts(DataTableParamsDTO tableParams)
        {
            var result = proxy.ExecuteDataTableRequest<ContextDTO>("system/contexts/?system=false", Token, tableParams, null, false);
            foreach (var context in result.TData)
            {
                SetContextClientInfo(context);
            }
            return result;
        }

        /// <summary>
        /// Searches the cached full list, including the system context, ignoring case; it returns
        /// null when no name matches.
        /// </summary>
        public ContextDTO GetContext(string contextName)
        {
            var all = GetContexts();
            return all.FirstOrDefault(c => c.Name.Equals(contextName, StringComparison.CurrentCultureIgnoreCase));
        }

        /// <summary>
        /// Always asks the service directly. An empty reply gives null, which SetContextClientInfo
        /// tolerates.
        /// </summary>
        public ContextDTO GetContext(int contextId)
        {
            var request = $"system/contexts/{contextId}";
            var json = proxy.ExecuteSystemGetRequest(request, Token);
            var context = !string.IsNullOrEmpty(json) ? JsonConvert.DeserializeObject<ContextDTO>(json) : null;
            SetContextClientInfo(context);
            return context;
        }

        /// <summary>
        /// Both entries go together because the synchronized list is built from the contexts list.
        /// </summary>
        public void ClearContextsCache()
        {
            ApplicationCache.Invalidate(ContextsKey);
            ApplicationCache.Invalidate(SynchronizedContextsKey);
        }

        /// <summary>
        /// The cache is cleared after the POST so the next GetContexts sees the new context.
        /// </summary>
        public int CreateContext(ContextDTO context)
        {
            var request = "system/contexts";
            var result = proxy.ExecutePostRequest(request, Token, context);
            ClearContextsCache();
            return result.Id;
        }

        public void UpdateContext(ContextDTO context)
        {
            var request = $"system/contexts/{context.Id}";
            proxy.ExecutePutRequest(request, Token, context);
        }

        /// <summary>
        /// After the remote delete, the local client linked to the context is kept and unlinked
        /// (context id set to null) under SaaS configuration. Otherwise the client is deleted
        /// outright. The caches are cleared at the end.
        /// </summary>
        public void DeleteContext(int contextId)
        {
            MultiModeContext.System.GetContext(contextId);
            var request = $"system/contexts/{contextId}";
            proxy.ExecuteDeleteRequest(request, Token);

            var client = DataContext.System.GetClientByContext(contextId);
            if (client != null)
            {
                if (ConfigManager.ApplicationConfig.IsSaaS)
                {
                    DataContext.System.UpdateClientContextId(client.Id, null);
                }
                else
                {
                    DataContext.System.DeleteClient(client.Id);
                }
            }
            ClearContextsCache();
        }

        public IEnumerable<ServerDTO> GetServers()
        {
            var request = "system/servers";
            var json = proxy.ExecuteGetRequest(request, Token);
            return string.IsNullOrEmpty(json) ? Enumerable.Empty<ServerDTO>() : JsonConvert.DeserializeObject<IEnumerable<ServerDTO>>(json);
        }

        public DataTableResultDTO<ServerParameterDTO> GetServerParameters(DataTableParamsDTO tableParams, int serverId)
        {
            var request = $"system/servers/{serverId}/parameters";
            var result = proxy.ExecuteDataTableRequest<ServerParameterDTO>(request, Token, tableParams, null, false);
            return result;
        }

        /// <summary>
        /// An empty reply yields a blank SqlServerDTO rather than null.
        /// </summary>
        public SqlServerDTO GetSqlServer(int sqlServerId)
        {
            var request = $"system/servers/{sqlServerId}";
            var json = proxy.ExecuteGetRequest(request, Token);
            return string.IsNullOrEmpty(json) ? new SqlServerDTO() : JsonConvert.DeserializeObject<SqlServerDTO>(json);
        }

        public int CreateSqlServer(SqlServerDTO sqlServer)
        {
            var request = "system/servers/sql";
            var result = proxy.ExecutePostRequest(request, Token, sqlServer);
            return result.Id;
        }

        public void UpdateSqlServer(SqlServerDTO sqlServer)
        {
            var request = $"system/servers/{sqlServer.Id}";
            proxy.ExecutePutRequest(request, Token, sqlServer);
        }

        public void DeleteSqlServer(int id)
        {
            var request = $"system/servers/{id}";
            proxy.ExecuteDeleteRequest(request, Token);
        }

        public IEnumerable<ServerDTO> GetSqlServers()
        {
            var request = "system/servers/sql";
            var json = proxy.ExecuteGetRequest(request, Token);
            return string.IsNullOrEmpty(json) ? Enumerable.Empty<ServerDTO>() : JsonConvert.DeserializeObject<IEnumerable<ServerDTO>>(json);
        }

        public DataTableResultDTO<SqlServerDTO> GetSqlServers(DataTableParamsDTO tableParams)
        {
            var request = $"system/servers/sql";
            var result = proxy.ExecuteDataTableRequest<SqlServerDTO>(request, Token, tableParams, null, false);
            return result;
        }

        public IEnumerable<ServerDTO> GetProntoServers(int dialerType)
        {
            var request = $"system/servers/pronto/{dialerType}";
            var json = proxy.ExecuteGetRequest(request, Token);
            return string.IsNullOrEmpty(json) ? Enumerable.Empty<ServerDTO>() : JsonConvert.DeserializeObject<IEnumerable<ServerDTO>>(json);
        }

        public IEnumerable<ServerDTO> GetIvrmmServers()
        {
            var request = $"system/servers/ivrmm/";
            var json = proxy.ExecuteGetRequest(request, Token);
            return string.IsNullOrEmpty(json) ? Enumerable.Empty<ServerDTO>() : JsonConvert.DeserializeObject<IEnumerable<ServerDTO>>(json);
        }

        public IEnumerable<ServerDTO> GetWebServers()
        {
            var request = $"system/servers/web/";
            var json = proxy.ExecuteGetRequest(request, Token);
            return string.IsNullOrEmpty(json) ? Enumerable.Empty<ServerDTO>() : JsonConvert.DeserializeObject<IEnumerable<ServerDTO>>(json);
        }

        public IEnumerable<ServerDTO> GetNumberServers()
        {
            var request = $"system/servers/number/";
            var json = proxy.ExecuteGetRequest(request, Token);
            return string.IsNullOrEmpty(json) ? Enumerable.Empty<ServerDTO>() : JsonConvert.DeserializeObject<IEnumerable<ServerDTO>>(json);
        }

        /// <summary>
        /// The reply is checked for the "IVRListNotLoaded" marker before it is parsed. When the
        /// marker is present, an ApplicationException with the folder-access message is thrown
        /// instead of returning a list.
        /// </summary>
        public IEnumerable<IvrScriptsDTO> GetIvrScripts(int prontoId)
        {
            var request = $"system/ivrscripts/{prontoId}";
            var json = proxy.ExecuteGetRequest(request, Token);
            if (json.Contains("IVRListNotLoaded"))
            {
                throw new ApplicationException(Resources.ErrorMessages.IVRScriptFolderAccessDenied);
            }
            return string.IsNullOrEmpty(json) ? Enumerable.Empty<IvrScriptsDTO>() : JsonConvert.DeserializeObject<IEnumerable<IvrScriptsDTO>>(json);
        }

        /// <summary>
        /// Every listed sysadmin can be viewed and modified. Deletion is allowed for all except the
        /// account named "administrator", compared ignoring case.
        /// </summary>
        public DataTableResultDTO<Evsano.API.Client.DTO.UserDTO> GetSysAdmins(DataTableParamsDTO tableParams)
        {
            var request = $"system/sysadmins";
            var result = proxy.ExecuteDataTableRequest<Evsano.API.Client.DTO.UserDTO>(request, Token, tableParams, null, false);
            foreach (var user in result.TData)
            {
                user.CanView = true;
                user.CanModify = true;
                user.CanDelete = !user.UserName.Equals("administrator", StringComparison.CurrentCultureIgnoreCase);
            }
            return result;
        }

        /// <summary>
        /// The caller's DTO is changed in place: its Password becomes the command-center encrypted
        /// form before the POST. The plain password kept beforehand is what goes into the local
        /// login, which is linked by the id the service returns.
        /// </summary>
        public void CreateSysAdmin(UserDTO user, int createdBy)
        {
            var unEncryptedPassword = user.Password;
            user.Password = Encrypter.EncryptForCommandCenter(user.Password);
            var request = "system/sysadmins";
            var result = proxy.ExecutePostRequest(request, Token, user);

            // The local login is created only after the remote POST returns, since it needs the
            // remote id.
            DataContext.System.CreateUserLogin(null, user.UserName, user.Email ?? string.Empty, unEncryptedPassword, user.Firstname, user.Lastname, user.Language, user.TimeZoneName, user.Active, false, false, true, result.Id);
        }

        /// <summary>
        /// Reads a user within a specific context, passing both the context id and name to the
        /// proxy; an empty reply yields a blank UserDTO.
        /// </summary>
        public UserDTO GetUser(int userId, int contextId, string context)
        {
            var request = $"users/{userId}";
            var json = proxy.ExecuteSystemGetRequest(request, Token, contextId, context);
            return string.IsNullOrEmpty(json) ? new UserDTO() : JsonConvert.DeserializeObject<UserDTO>(json);
        }

        public void UpdateUser(UserDTO user, int contextId, string context)
        {
            var request = $"users/{user.Id}";
            proxy.ExecuteSystemPutRequest(request, Token, user, contextId, context);
        }

        /// <summary>
        /// The remote record is updated first, and the local user linked to this command-center id
        /// is then updated to match if it exists. user.Password must be in command-center encrypted
        /// form, because it is decrypted for the local record.
        /// </summary>
        public void UpdateSysAdmin(UserDTO user)
        {
            var request = $"system/sysadmin/{user.Id}";
            proxy.ExecutePutRequest(request, Token, user);
            var systemUser = DataContext.System.GetCommandCenterSystemUser(user.Id);
            if (systemUser != null)
            {
                DataContext.System.UpdateUser(null, systemUser.Id, user.UserName, user.Email ?? string.Empty, Encrypter.DecryptFromCommandCenter(user.Password), user.Firstname ?? string.Empty, user.Lastname ?? string.Empty, user.Language, user.TimeZoneName, user.Active, false, null, false, false, null, false);
            }
        }

        /// <summary>
        /// Only the remote sysadmin is deleted; no local record is touched here.
        /// </summary>
        public void DeleteSysAdmin(int userId)
        {
            var request = $"system/sysadmin/{userId}";
            proxy.ExecuteDeleteRequest(request, Token);
        }

        /// <summary>
        /// The dataset id travels in the path and the PUT has no body.
        /// </summary>
        public void UpdateProjectMarketSightDatasetId(int projectId, string datasetId)
        {
            proxy.ExecuteSystemPutRequest($"system/projects/{projectId}/datasets/{datasetId}", Token, null);
        }

        /// <summary>
        /// The service's reply replaces updateInfo, and only its NewRespondentsCount is returned.
        /// </summary>
        public int UpdateProjectMarketSightDataset(int projectId, MarketSightUpdateInfoDTO updateInfo)
        {
            updateInfo = proxy.ExecuteSystemPostRequest($"system/projects/{projectId}/datasets/", Token, updateInfo);
            return updateInfo.NewRespondentsCount;
        }

        #endregion
    }
}
