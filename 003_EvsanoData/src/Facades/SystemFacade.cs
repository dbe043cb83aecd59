/*
 * Manages client (tenant) records and the settings stored on them: client lookups by id, name,
 * user name or command-center context, password policy, authentication and MFA settings, default
 * outgoing mail configurations, and new client creation through a stored procedure followed by
 * database provisioning. Lookups by id can go through a per-instance client cache. Every method
 * that saves a change to a client row removes that client from the cache afterwards, so the next
 * cached read reloads it. Client creation calls a stored procedure and then builds the client
 * databases, and deletes the new client again if any step fails.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.DirectoryServices.AccountManagement;
using System.Linq;
using Evsano.API.Client.DTO;
using Evsano.API.DTO;
using Evsano.API.DTO.Security;
using Evsano.API.Enums.Security;
using Evsano.API.Exceptions;
using Evsano.API.MultiMode.DTO;
using Evsano.Data.Facades.MultiMode;
using Evsano.Framework;
using Evsano.Framework.Configuration;
using Evsano.Model.EvsanoDatabase;
using Evsano.Model.EvsanoDatabase.EntityCaching;
using Evsano.Resources;
using Evsano.Utilities;
using Newtonsoft.Json;
using Torrira.Diagnostic;
using Torrira.Util;

namespace Evsano.Data.Facades;

public partial class SystemFacade
{
    private const string DefaultOutlookSmtpAddress = "smtp.office365.com";
    private List<SystemVariableDTO> systemVariables;
    /// <summary>
    /// Clears the default flag on the client's first active default mail configuration, but only
    /// when the caller is setting a new default. If the client has no active configurations and the
    /// new one is active, the new one is forced to be the default. No SaveChanges is called here;
    /// the flag change stays on the unit of work for the caller to save.
    /// </summary>
    public bool UnsetDefaultOutgoingMailConfiguration(Model.EvsanoDatabase.IUnitOfWork evsano, int? clientId, bool active, bool isSetDefault)
    {
        var otherActiveMailConfigs = evsano
            .OutgoingMailConfigurations
            .Where(config => config.ClientId == clientId && config.Active);

        if (otherActiveMailConfigs.Any())
        {
            IQueryable<OutgoingMailConfiguration> otherDefaultMailConfigs = otherActiveMailConfigs
                   .Where(config => config.DefaultConfiguration);
            // Only the first default found is cleared, so a client is expected to have at most one
            // active default configuration.
            if (otherDefaultMailConfigs.Any() && isSetDefault)
            {
                var defaultConfig = otherDefaultMailConfigs.FirstOrDefault();
                defaultConfig.DefaultConfiguration = false;
            }
        }
        else if (active)
            isSetDefault = true;
        return isSetDefault;
    }

    /// <summary>
    /// Used when configuration id stops being the default: the remaining active configuration with
    /// the lowest Id becomes the default. Example: active ids 3, 5 and 7, editing 5 with
    /// isSetDefault false, so config 3 is marked default and false is returned. If no other active
    /// configuration exists, an active id keeps the default (returns true) so the client still has
    /// one.
    /// </summary>
    public bool SetDefaultOutgoingMailConfiguration(Model.EvsanoDatabase.IUnitOfWork evsano, int? clientId, bool active, bool isSetDefault, int id)
    {
        // The edited configuration is excluded so it cannot be picked as its own replacement.
        var otherActiveMailConfigs = evsano
           .OutgoingMailConfigurations
           .Where(config => config.ClientId == clientId && config.Active && config.Id != id);

        if (otherActiveMailConfigs.Any())
        {
            IOrderedQueryable<OutgoingMailConfiguration> otherMailConfigs = otherActiveMailConfigs
                   .OrderBy(config => config.Id);
            if (otherMailConfigs.Any())
            {
                var defaultConfig = otherMailConfigs.FirstOrDefault();
                defaultConfig.DefaultConfiguration = true;
            }
        }
        else if (active)
            isSetDefault = true;
        return isSetDefault;
    }

    /// <summary>
    /// Decides the final default flag for a configuration being saved. Example: isDefaultModified
    /// false, active true, no active configs yet, so the count is 0 and the result is true. The
    /// count is taken before either helper changes anything.
    /// </summary>
    private bool ModifyDefaultOutgoingMailConfiguration(Model.EvsanoDatabase.IUnitOfWork evsano, int? clientId, bool active, bool isSetDefault, int id, bool isDefaultModified)
    {
        var activeConfigsCount = evsano
            .OutgoingMailConfigurations
            .Where(config => config.Active && config.ClientId == clientId)
            .Count();
        // The return value is discarded. With isSetDefault true,
        // UnsetDefaultOutgoingMailConfiguration can only return true, so the result here stays
        // true.
        if (isDefaultModified && isSetDefault)
            UnsetDefaultOutgoingMailConfiguration(evsano, clientId, active, isSetDefault);
        else if (isDefaultModified && !isSetDefault)
            isSetDefault = SetDefaultOutgoingMailConfiguration(evsano, clientId, active, isSetDefault, id);
        else if (active && activeConfigsCount == 0) // first mail configuration
            isSetDefault = true;
        return isSetDefault;
    }

    /// <summary>
    /// Cache of client entities keyed by client id. Entries are removed by ClearClientCache after
    /// each update below. Nothing else expires them.
    /// </summary>
    readonly ConcurrentDictionary<int, CachedClient> clientCache = new ConcurrentDictionary<int, CachedClient>();

    protected SystemFacade()
    {
    }

    /// <summary>
    /// The constructor is protected, so instances inside this assembly are made through this
    /// factory method.
    /// </summary>
    internal static SystemFacade Create()
    {
        return new SystemFacade();
    }

    public DatabaseServer GetServer(int serverId)
    {
        Logger.Trace("GetServer Id={0}", serverId);
        // Returns null for an unknown id, and SingleOrDefault throws if two servers share the id.
        return DataContext.Config.GetEvsanoEntities().DatabaseServers.SingleOrDefault(s => s.Id == serverId);
    }

    /// <summary>
    /// Returns the first server row, which is the same query used for the reporting and panel
    /// servers below. First throws if the table is empty.
    /// </summary>
    internal DatabaseServer GetOperationDBServer()
    {
        return DataContext.Config.GetEvsanoEntities().DatabaseServers.First();
    }

    internal DatabaseServer GetReportingDBServer()
    {
        return DataContext.Config.GetEvsanoEntities().DatabaseServers.First();
    }

    internal DatabaseServer GetPanelDBServer()
    {
        return DataContext.Config.GetEvsanoEntities().DatabaseServers.First();
    }

    /// <summary>
    /// Both lookups use First, so an unknown client id or a missing panel server throws
    /// InvalidOperationException rather than returning null.
    /// </summary>
    internal DatabaseServer GetClientPanelDBServer(int clientId)
    {
        var acuity = DataContext.Config.GetEvsanoEntities();
        var client = acuity.Clients.Where(c => c.Id == clientId).First();
        return acuity.DatabaseServers.Where(d => d.Id == client.PanelDBServerId).First();
    }

    /// <summary>
    /// The main client is the first row of GetClients, or null when no clients exist.
    /// </summary>
    public int? GetMainClientId()
    {
        var firstClient = GetClients().FirstOrDefault();
        if (firstClient != null)
            return firstClient.Id;
        return null;
    }

    /// <summary>
    /// Gets the application mode of a given client if multimode is available, returns the applciation mode of the web app configuration otherwise
    /// </summary>
    /// <param name="clientId"></param>
    /// <returns></returns>
    public virtual ApplicationMode GetApplicationMode(int? clientId)
    {
        if (ConfigManager.ApplicationConfig.IsSaaS)
        {
            // GetClientEntity throws InvalidClientIdException for an unknown id, so the null case
            // below only happens when clientId itself is null.
            Client? client = clientId.HasValue ? GetClientEntity(clientId.Value) : null;
            return (client == null) ? ConfigManager.ApplicationConfig.ApplicationMode : client.ApplicationModeEnum;
        }

        return ConfigManager.ApplicationConfig.ApplicationMode;
    }

    public Client GetClient(string clientName)
    {
        Logger.Trace("GetClient clientName={0}", clientName);
        return DataContext.Config.GetEvsanoEntities().Clients.SingleOrDefault(c => c.Name == clientName);
    }

    /// <summary>
    /// With useCache, the first call for an id loads the entity and later calls get the cached copy
    /// until ClearClientCache removes it. If GetClientEntity throws inside the factory,
    /// ConcurrentDictionary adds nothing and the exception reaches the caller. Without the cache,
    /// each call reads the database.
    /// </summary>
    public Client GetClient(int clientId, bool useCache = true)
    {
        if (useCache)
        {
            return clientCache.GetOrAdd(
                clientId,
                (id) => {
                    return new CachedClient(this.GetClientEntity(id));
                });
        }
        return this.GetClientEntity(clientId);
    }

    public int? GetClientId(string clientName, string userName)
    {
        Logger.Trace("GetClientId clientName={0} userName{1}", clientName, userName);

        // A client name takes priority. An unknown name gives null and does not fall back to the
        // user-name lookup.
        if (!string.IsNullOrEmpty(clientName))
        {
            return GetClient(clientName)?.Id;
        }

        // Without a name, the client is found through the user's logins, keeping only clients that
        // have no command-center context.
        return this.GetAcuityClientIdByUserName(userName);
    }

    public Client? GetClientByContext(int contextId)
    {
        return DataContext.Config.GetEvsanoEntities().Clients.FirstOrDefault(c => c.CommandCenterContextId == contextId);
    }

    public int? GetClientIdByUserName(string userName)
    {
        var clients = this.GetClientsByUserName(userName);
        if (clients == null)
        {
            return null;
        }
        return clients.FirstOrDefault()?.Id;
    }

    private int? GetAcuityClientIdByUserName(string userName)
    {
        var clients = this.GetClientsByUserName(userName);
        if (clients == null)
        {
            return null;
        }
        // A CommandCenterContextId of null or 0 both count as no context here.
        return clients.FirstOrDefault(c => c.CommandCenterContextId.GetValueOrDefault() == 0)?.Id;
    }

    public IEnumerable<Client> GetClientsByUserName(string userName)
    {
        // Trim throws on a null userName. The returned query is deferred: it runs each time the
        // result is enumerated. A user name with logins under several clients yields several
        // clients.
        var users = DataContext.Config.GetEvsanoEntities().UserLogins.Where(x => x.UserName.Equals(userName.Trim(), StringComparison.OrdinalIgnoreCase));
        if (users == null)
        {
            return null;
        }
        return users.Select(u => u.Client);
    }

    /// <summary>
    /// Throws InvalidClientIdException instead of returning null, so callers of GetClient(int)
    /// never receive null for a missing row.
    /// </summary>
    private Client GetClientEntity(int clientId)
    {
        var cl = DataContext.Config.GetEvsanoEntities().Clients.FirstOrDefault(x => x.Id == clientId);
        if (cl == null)
        {
            throw new InvalidClientIdException(clientId);
        }
        return cl;
    }

    /// <summary>
    /// Writes the policy to the client row and, for multimode, to the matching command-center
    /// context. Null numeric limits become 0, while maxLoginAttempts and lockedOutPeriod keep null.
    /// An unknown clientId does nothing.
    /// </summary>
    public void UpdatePasswordPolicy(int clientId, bool isMultiMode,
        int? minLength, bool digitsAndLetters, bool upperAndLowerCase,
        int? lifeLength, int? enforcePwdHistory, int? minPwdAge, bool changeOnCreate, int? maxLoginAttempts, int? lockedOutPeriod)
    {
        var acuity = DataContext.Config.GetEvsanoEntities();
        Client entity = acuity.Clients.SingleOrDefault(c => c.Id == clientId);
        if (entity != null)
        {
            // update multimode context
            if (isMultiMode)
            {
                // Requires CommandCenterContextId to be set when isMultiMode is true; .Value
                // throws InvalidOperationException if it is null.
                var context = MultiModeContext.System.GetContext(entity.CommandCenterContextId.Value);
                if (context != null)
                {
                    context.Domain = entity.ADDomain;
                    context.MinPasswordLength = minLength.GetValueOrDefault();
                    context.PwdDigitsAndLetters = digitsAndLetters;
                    context.UpperAndLowerCase = upperAndLowerCase;
                    context.PwdLifeLength = lifeLength.GetValueOrDefault();
                    context.EnforcePwdHistory = enforcePwdHistory.GetValueOrDefault();
                    context.MinimumPwdAge = minPwdAge.GetValueOrDefault();
                    context.ChangePwdAfterCreation = changeOnCreate;
                    context.MaxLoginAttempts = maxLoginAttempts;
                    context.LockedOutPeriod = lockedOutPeriod;
                    MultiModeContext.System.UpdateContext(context);
                }
            }

            // update client internal password policy
            entity.PasswordMinimumLength = minLength.GetValueOrDefault();
            entity.PasswordMustContainDigitsNLetters = digitsAndLetters;
            entity.PasswordMustContainUpperNLowerCase = upperAndLowerCase;
            entity.PasswordLifeLength = lifeLength.GetValueOrDefault();
            entity.EnforcePasswordHistory = enforcePwdHistory.GetValueOrDefault();
            entity.MinimumPasswordAge = minPwdAge.GetValueOrDefault();
            entity.MustChangePasswordOnCreate = changeOnCreate;
            entity.MaxLoginAttempts = maxLoginAttempts;
            entity.LockedOutPeriod = lockedOutPeriod;

            // The cache entry is removed after the save, so a reload through GetClient picks up
            // the stored policy.
            acuity.SaveChanges();
            ClearClientCache(clientId);
        }
    }

    /// <summary>
    /// Sets the authentication for the client
    /// </summary>
    /// <param name="clientId"></param>
    /// <param name="userId"></param>
    /// <param name="useADAuthentication"></param>
    /// <param name="adDomain"></param>
    /// <param name="updateMultiModeContext">indicates whether or not we should treat it as an update of the client level authentication settings only OR update the corresponding update mode as well</param>
    public void UpdateClientAuthenticationSettings(int clientId, int userId, bool useADAuthentication, string adDomain, bool updateMultiModeContext = true, MfaSettings? mfaSettings = null)
    {
        var acuity = DataContext.Config.GetEvsanoEntities();
        Client entity = acuity.Clients.SingleOrDefault(c => c.Id == clientId);

        // Outside SaaS only AD settings are handled and mfaSettings is ignored. In SaaS only MFA
        // settings are handled and useADAuthentication and adDomain are ignored.
        if (!ConfigManager.ApplicationConfig.IsSaaS)
        {
            try
            {
                if (entity != null)
                {
                    // verify the creds anyways
                    if (entity.UseADAuthentication != useADAuthentication || entity.ADDomain != adDomain)
                    {
                        // verify new domain validity
                        using (var domainContext = new PrincipalContext(ContextType.Domain, adDomain))
                        {
                            // These assignments run only after the PrincipalContext has been
                            // constructed for adDomain. If the domain cannot be contacted, a
                            // PrincipalException is thrown first and the client row stays
                            // unchanged.
                            entity.UseADAuthentication = useADAuthentication;
                            entity.ADDomain = adDomain;
                            acuity.SaveChanges();
                            ClearClientCache(clientId);

                            // The client row is already saved at this point. A failure while
                            // updating the context leaves the client and the context out of step.
                            if (updateMultiModeContext && entity.CommandCenterContextId != null && entity.CommandCenterContextId > 0)
                            {
                                var context = MultiModeContext.System.GetContext(entity.CommandCenterContextId.Value);
                                if (context != null)
                                {
                                    context.Domain = useADAuthentication ? entity.ADDomain : string.Empty; // we only set the domain - if anything
                                    MultiModeContext.System.UpdateContext(context); // we dont edit any other setting there
                                }
                            }
                        }
                    }
                }
            }
            catch (PrincipalException)
            {
                // Only PrincipalException and its subclasses are translated. Any other exception
                // from the save or the context update propagates unchanged.
                throw new InvalidDomainException();
            }
        }
        else
        {
            // Without MFA settings or when only client-level settings are requested, the SaaS
            // branch changes nothing.
            if (!updateMultiModeContext || mfaSettings == null)
            {
                return;
            }

            if (entity == null)
            {
                return;
            }

            // MFA can only be switched off when the change also applies to all user groups.
            // Example: MfaActive false and MfaApplyToAllUserGroups false throws
            // PermissionDeniedException. MfaActive false with the flag true is saved.
            if (!mfaSettings.MfaApplyToAllUserGroups && !mfaSettings.MfaActive)
            {
                throw new PermissionDeniedException();
            }

            // also change MFA in client in Evsano database (not just multimode)
            entity.MfaActive = mfaSettings.MfaActive;
            entity.MfaTokenLifespanMinutes = mfaSettings.MfaTokenLifespanMinutes;
            entity.MfaOutgoingMailConfigurationId = mfaSettings.MfaOutgoingMailConfigurationId;
            entity.MfaSenderEmailAddress = mfaSettings.MfaSenderEmailAddress;
            entity.MfaSenderName = mfaSettings.MfaSenderName;

            // persist to Evsano db
            acuity.SaveChanges();
            ClearClientCache(clientId);

            // update all user groups
            if (mfaSettings.MfaApplyToAllUserGroups)
            {
                // Group toggling happens after the client row is saved, so a failure here leaves
                // the client setting already changed.
                DataContext.Current.User.ToggleUserGroupsMfa(userId, mfaSettings.MfaActive);
            }
        }
    }

    public bool IsClientMfaActive(int clientId)
    {
        // The feature toggle is checked first, so a client with MfaActive set still reports false
        // while the toggle is off.
        bool isMfaEnabled = DataContext.Get(clientId).Configuration
            .GetClientSetting(FeatureToggleKey.MultiFactorAuthentication.ToString(), false);

        if (!isMfaEnabled)
        {
            return false;
        }

        // Reads the client without the cache so a recent MFA change is seen even if a stale entry
        // exists. An unknown client id throws.
        return GetClient(clientId, false)?.MfaActive ?? false;
    }

    public void UpdateClientContextId(int clientId, int? contextId)
    {
        var acuity = DataContext.Config.GetEvsanoEntities();
        Client entity = acuity.Clients.SingleOrDefault(c => c.Id == clientId);
        if (entity != null)
        {
            entity.CommandCenterContextId = contextId;
            acuity.SaveChanges();
            ClearClientCache(clientId);
            // Both caches are cleared because contexts are linked to clients through
            // CommandCenterContextId.
            MultiModeContext.System.ClearContextsCache(); // we need to invalidate the context cache to force a refresh
        }
    }

    public void UpdateClientCommandCenterSynchronizationDate(int clientId)
    {
        var acuity = DataContext.Config.GetEvsanoEntities();
        Client entity = acuity.Clients.SingleOrDefault(c => c.Id == clientId);
        if (entity != null)
        {
            // The synchronization time is stored in UTC.
            entity.CommandCenterSynchronizationDate = DateTime.UtcNow;
            acuity.SaveChanges();
            ClearClientCache(clientId);
            MultiModeContext.System.ClearContextsCache(); // we need to invalidate the context cache to force a refresh
        }
    }

    /// <summary>
    /// Removing a missing key does nothing, so this can be called for any id.
    /// </summary>
    public void ClearClientCache(int clientId)
    {
        CachedClient oldClient = null;
        this.clientCache.TryRemove(clientId, out oldClient);
    }

    public IEnumerable<Client> GetClients()
    {
        Logger.Trace("GetClients");
        // ToArray loads all clients at once, so callers enumerate an in-memory array rather than a
        // live query.
        return DataContext.Config.GetEvsanoEntities().Clients.ToArray();
    }

    /// <summary>
    /// Only clients without a command-center context are returned, ordered by name and mapped to
    /// DTOs in memory.
    /// </summary>
    public IEnumerable<ClientDTO> GetNonCommandCenterClients()
    {
        return GetClients()
            .Where(c => !c.CommandCenterContextId.HasValue)
            .OrderBy(c => c.Name)
            .Select(c =>
                new ClientDTO
                {
                    Id = c.Id,
                    Name = c.Name,
                    Active = c.Active,
                    UseADAuthentication = c.UseADAuthentication,
                    ADDomain = c.ADDomain,
                    DisableRespondentIpPersistence = c.DisableRespondentIpPersistence,
                    CustomSurveyEngineURL = c.SurveyEngineURL,
                    MarketSightId = c.MarketSightId,
                    MarketSightClientId = c.MarketSightClientId,
                    MarketSightClientSecret = c.MarketSightClientSecret,
                    MarketSightBaseUrl = c.MarketSightBaseUrl,
                })
            .ToArray();
    }

    /// <summary>
    /// Validates the name, inserts the client row through VX_sp_CreateClient, then creates the
    /// operation database, optionally imports the initial media library, and creates the reporting
    /// database. All three database servers come from the first-server lookups above. Any failure
    /// after the row is inserted deletes the client and rethrows as ApplicationException.
    /// </summary>
    public virtual int CreateClient(int userId, string name, int pswMinimumLength, bool pswDigitsAndLetters, bool pswUpperAndLowerCase, string currency, bool disableRespondentIpPersistence, string surveyEngineURL, ApplicationMode appMode, int recycleBinRetentionInDays, string marketSightId, string marketSightClientId, string marketSightClientSecret, string marketSightBaseUrl, bool generateMediaLibary = true, int? commandCenterContextId = null)
    {
        if (!IsValidName(name))
        {
            Logger.Warning("Client name is invalid: '{0}'", name);
            throw new ApplicationException(ErrorMessages.InvalidName);
        }

        // The duplicate check is a read before the insert, so two concurrent creates with the same
        // name are not blocked here.
        if (GetClient(name) != null)
        {
            throw new ApplicationException(ErrorMessages.DuplicateName);
        }

        var operationDBServer = GetOperationDBServer();
        var reportingDBServer = GetReportingDBServer();
        var panelDBServer = GetPanelDBServer();

        // One random 8-character password is used for both client databases. The stored procedure
        // receives it encrypted, while the database-creation calls receive the plain value.
        string uniqueDBPassword = Helper.GenerateRandomKey(8, true);
        int newClientId = 0;
        int userDBConnectionId = 0;
        try
        {
            using (SqlConnection connection = DataContext.Config.CreateNewEvsanoConnection())
            {
                connection.Open();
                using (SqlCommand command = new SqlCommand("VX_sp_CreateClient", connection))
                {
                    command.CommandType = CommandType.StoredProcedure;

                    // The new client id comes back through this output parameter and is read after
                    // ExecuteNonQuery.
                    command.Parameters.Add(new SqlParameter("@iNewId", SqlDbType.Int) { Direction = ParameterDirection.Output });
                    command.Parameters.Add(new SqlParameter("@iCreatedBy", userId));
                    command.Parameters.Add(new SqlParameter("@nvcName", name));
                    command.Parameters.Add(new SqlParameter("@nvcDBPassword", Torrira.Util.Encrypter.Encrypt(uniqueDBPassword)));
                    command.Parameters.Add(new SqlParameter("@iPswMininumLength", pswMinimumLength));
                    command.Parameters.Add(new SqlParameter("@bPswDigitsAndLetters", pswDigitsAndLetters));
                    command.Parameters.Add(new SqlParameter("@bPswUpperAndLowerCase", pswUpperAndLowerCase));
                    command.Parameters.Add(new SqlParameter("@iOperationDBServerId", operationDBServer.Id));
                    command.Parameters.Add(new SqlParameter("@iReportingDBServerId", reportingDBServer.Id));
                    command.Parameters.Add(new SqlParameter("@iPanelDBServerId", panelDBServer.Id));
                    command.Parameters.Add(new SqlParameter("@nvcCurrency", currency));
                    command.Parameters.Add(new SqlParameter("@disableRespondentIpPersistence", disableRespondentIpPersistence));
                    // A C# null would not be sent as SQL NULL, so optional values are passed as
                    // DBNull.Value.
                    command.Parameters.Add(new SqlParameter("@surveyEngineURL", surveyEngineURL ?? (object)DBNull.Value));
                    command.Parameters.Add(new SqlParameter("@appMode", (byte)appMode));
                    command.Parameters.Add(new SqlParameter("@contextId", commandCenterContextId ?? (object)DBNull.Value));
                    command.Parameters.Add(new SqlParameter("@recycleBinRetentionInDays", recycleBinRetentionInDays));
                    command.Parameters.Add(new SqlParameter("@marketSightId", marketSightId ?? (object)DBNull.Value));
                    command.Parameters.Add(new SqlParameter("@marketSightClientId", marketSightClientId ?? (object)DBNull.Value));
                    command.Parameters.Add(new SqlParameter("@marketSightClientSecret", marketSightClientSecret ?? (object)DBNull.Value));
                    command.Parameters.Add(new SqlParameter("@marketSightBaseUrl", marketSightBaseUrl ?? (object)DBNull.Value));
                    command.ExecuteNonQuery();

                    // A missing output id counts as a failure. newClientId is still 0 then, so the
                    // catch block deletes nothing.
                    if (command.Parameters["@iNewId"].Value != null && command.Parameters["@iNewId"].Value != DBNull.Value)
                    {
                        newClientId = (int)command.Parameters["@iNewId"].Value;
                    }
                    else
                    {
                        throw new Exception("No id returned from VX_sp_CreateClient");
                    }
                }

                // From here on newClientId is set, so a failure in database creation, media import
                // or reporting setup deletes the client.
                CreateClientDatabase(newClientId, name, uniqueDBPassword, operationDBServer);
                if (generateMediaLibary)
                {
                    // The media import goes through the new client's data context, so it runs only
                    // after the client database exists.
                    DataContext.Get(newClientId).Multimedia.ImportInitialData(newClientId, userId);
                }
                CreateReportingClientDatabase(newClientId, uniqueDBPassword, reportingDBServer);

                return newClientId;
            }
        }
        catch (Exception ex)
        {
            if (userDBConnectionId != 0)
            {
                DeleteUser(userDBConnectionId, newClientId);
            }

            // Only the client row and its cleanup are undone through DeleteClient. The
            // ApplicationException keeps only the original message, and the full exception text
            // goes to the log.
            if (newClientId != 0)
            {
                DeleteClient(newClientId);
            }

            Logger.Warning(ex.ToString());
            throw new ApplicationException(string.Format("Could not create item. Message {0}", ex.Message));
        }
    }
}
