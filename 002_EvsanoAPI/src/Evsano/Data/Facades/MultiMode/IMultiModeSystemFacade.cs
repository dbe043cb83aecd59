/*
 * Declares the system-level contract: authentication and password change, contexts and their
 * cache, SQL servers, sys admins, the various server lists, languages, system settings and
 * per-user reads and updates within a context. Paged reads take a DataTableParamsDTO, and the
 * context methods are overloaded to take either a name or an int id.
 */
using Evsano.API.DTO;
using Evsano.API.MultiMode.DTO;
using System.Collections.Generic;

namespace Evsano.Data.Facades.MultiMode
{
    public interface IMultiModeSystemFacade
    {
        /// <summary>
        /// A login is checked against a user name, a password and a context name, and a UserDTO is
        /// returned.
        /// </summary>
        UserDTO Authenticate(string userName, string password, string context);
        /// <summary>
        /// Resolves a user from a session GUID handle passed as a string.
        /// </summary>
        UserDTO AuthenticateSession(string sessionGUIDHandle);
        void AuthenticateExternalUser(int clientId, int userId);
        void ClearContextsCache();
        int CreateContext(ContextDTO context);
        int CreateSqlServer(SqlServerDTO sqlServer);
        void CreateSysAdmin(UserDTO user, int createdBy);
        void DeleteContext(int contextId);
        void DeleteSqlServer(int id);
        void DeleteSysAdmin(int userId);
        ContextDTO GetContext(string contextName);
        ContextDTO GetContext(int contextId);
        DataTableResultDTO<ContextDTO> GetContexts(DataTableParamsDTO tableParams);
        /// <summary>
        /// The system flag defaults to true when it is omitted.
        /// </summary>
        IEnumerable<ContextDTO> GetContexts(bool system = true);
        IEnumerable<ServerDTO> GetIvrmmServers();
        IEnumerable<IvrScriptsDTO> GetIvrScripts(int prontoId);
        IEnumerable<LanguageDTO> GetLanguages();
        IEnumerable<ServerDTO> GetNumberServers();
        /// <summary>
        /// Pronto servers are filtered by an int dialerType.
        /// </summary>
        IEnumerable<ServerDTO> GetProntoServers(int dialerType);
        DataTableResultDTO<ServerParameterDTO> GetServerParameters(DataTableParamsDTO tableParams, int serverId);
        IEnumerable<ServerDTO> GetServers();
        SqlServerDTO GetSqlServer(int sqlServerId);
        IEnumerable<ServerDTO> GetSqlServers();
        DataTableResultDTO<SqlServerDTO> GetSqlServers(DataTableParamsDTO tableParams);
        IEnumerable<ContextDTO> GetSynchronizedContexts();
        /// <summary>
        /// Returns the Evsano.API.Client.DTO.UserDTO type, not the MultiMode UserDTO that the other
        /// user calls in this interface use.
        /// </summary>
        DataTableResultDTO<Evsano.API.Client.DTO.UserDTO> GetSysAdmins(DataTableParamsDTO tableParams);
        SystemSettingsDTO GetSystemSettings();
        IEnumerable<ServerDTO> GetWebServers();
        void UpdateContext(ContextDTO context);
        /// <summary>
        /// Takes the current password together with the new one, plus the user name and the
        /// context.
        /// </summary>
        void UpdatePassword(string userName, string password, string newPassword, string context);
        /// <summary>
        /// Returns an int, while the dataset id update below returns nothing and takes the id as a
        /// string.
        /// </summary>
        int UpdateProjectMarketSightDataset(int projectId, MarketSightUpdateInfoDTO updateInfo);
        void UpdateProjectMarketSightDatasetId(int projectId, string datasetId);
        void UpdateSqlServer(SqlServerDTO sqlServer);
        void UpdateSysAdmin(UserDTO user);
        /// <summary>
        /// Unlike the sys admin calls, these user calls need both contextId and context to say
        /// which context the user lives in.
        /// </summary>
        UserDTO GetUser(int userId, int contextId, string context);
        void UpdateUser(UserDTO user, int contextId, string context);
    }
}
