using Evsano.API;
using Evsano.API.Client.DTO;
using Evsano.API.DTO;
using Evsano.API.DTO.Client;
using Evsano.API.Enums;
using Evsano.API.Enums.Client;
using Evsano.API.Enums.Security;
using Evsano.API.Exceptions;
using Evsano.API.Themes;
using Evsano.Data.DataGrid;
using Evsano.Data.Facades.MultiMode;
using Evsano.Data.Facades.Security;
using Evsano.Data.Security;
using Evsano.Framework.StateManagement;
using Evsano.Framework.Utilities;
using Evsano.Model;
using Evsano.Model.EvsanoDatabase;
using Evsano.Model.Client;
using Evsano.Model.ClientDatabase;
using Evsano.Resources;
using Evsano.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using Torrira.Diagnostic;
using Torrira.Notifications.Core.DTO;
using Torrira.Notifications.Services;
using Torrira.Util;

namespace Evsano.Data.Facades
{
    /// <summary>
    /// This class controls the client's user information. It controls users, user groups
    /// and their interraction within their client.
    /// </summary>
    public partial class UserFacade : DataContextFacade
    {
        private Model.Client.IUnitOfWork UnitOfWork
        {
            get;
            set;
        }

        #region Constructors

        /// <summary>
        /// Constructor for the Client User object. Also provides the list of Users, UserGroups
        /// and UserPermissions associated with the current Client
        /// </summary>
        /// <param name="context">The Client</param>
        /// <exception cref="ArgumentException">Input source cannot be null</exception>
        /// <exception cref="DataAccessException">Failed to retrieve users and groups from the database</exception>
        public UserFacade(DataContext context, Model.Client.IUnitOfWork unitOfWork)
            : base(context)
        {
            UnitOfWork = unitOfWork;
        }
        #endregion

        #region Users

        /// <summary>
        /// Gets a list of all the Users registered to this Client
        /// </summary>
        /// <returns>The list of Users associated with this Client</returns>
        /// <exception cref="DataAccessException">Failed to retrieve the users from the database</exception>
        private IQueryable<UserDTO> GetUsersByPredicate(System.Linq.Expressions.Expression<Func<User, bool>> predicate)
        {
            return UnitOfWork.Users.Where(predicate)
                .Select(u => new UserDTO
                {
                    Id = u.Id,
                    ExternalId = u.ExternalId,
                    UserName = u.UserName,
                    Email = u.Email,
                    Firstname = u.FirstName,
                    Lastname = u.LastName,
                    Title = u.Title,
                    Active = u.Active,
                    Language = u.Language,
                    TimeZoneName = u.TimeZoneName,
                    IsSystemUser = u.IsSystemUser,
                    RemoteAgentPhoneNumber = u.RemoteAgentPhoneNumber,
                    DefaultAudioMonitoringProject = u.DefaultAudioMonitoringProject,
                    LastLoginTime = u.LastLoginTime,
                    MarketSightActive = u.MarketSightActive,
                    MarketSightId = u.MarketSightId,
                    CreationDate = u.CreationDate,
                    LastModificationDate = u.LastModificationDate,
                    CreatedBy = u.CreatedBy,
                    LastModifiedBy = u.LastModifiedBy
                    
                });
        }

        /// <summary>
        /// Return a single User for the provided ID
        /// </summary>
        /// <param name="id">The ID of the user to retrieve</param>
        /// <returns>The corresponding User or NULL if not found</returns>
        /// <exception cref="DataAccessException">Failed to retrieve the user from the database</exception>
        public virtual Model.ClientDatabase.User GetUserEntity(int id)
        {
            return UnitOfWork.Users.Where(u => u.Id == id).FirstOrDefault();
        }
        /// <summary>
        /// Return a single User for the provided ID
        /// </summary>
        /// <param name="id">The ID of the user to retrieve</param>
        /// <returns>The corresponding User or NULL if not found</returns>
        /// <exception cref="DataAccessException">Failed to retrieve the user from the database</exception>
        public virtual UserDTO GetUser(int id)
        {
            return GetUsersByPredicate(u => u.Id == id).FirstOrDefault();
        }

        /// <summary>
        /// Return a single User for the provided user name
        /// </summary>
        /// <param name="userName">The user name of the user to retrieve</param>
        /// <param name="raiseError">Whether or not to raise an error if the user doesn't exist</param>
        /// <returns>
        /// The corresponding User or NULL if not found
        /// </returns>
        /// <exception cref="DataAccessException">Failed to retrieve the user from the database</exception>
        public UserDTO GetUser(string userName, bool raiseError = true)
        {
            // The name match ignores case, so user names differing only in case resolve to the
            // first match.
            var user = GetUsersByPredicate(u => u.UserName.Equals(userName, StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
            if (user == null && raiseError)
            {
                // The id 0 is passed because the lookup was by name, not id.
                throw new ItemNotFoundException(0, userName);
            }
            return user;
        }

        /// <summary>
        /// Gets the user login.
        /// </summary>
        /// <param name="id">The user id.</param>
        /// <returns>The username</returns>
        public string GetUserName(int id)
        {
            string key = GetUserNameCacheKey(id);
            string userName = ApplicationCache.GetValue<string>(key);
            // A blank cached name counts as a miss, and an unknown user is not cached, so it is
            // looked up again each call.
            if (string.IsNullOrWhiteSpace(userName))
            {
                var user = GetUser(id);

                if (user != null)
                {
                    userName = user.UserName;

                    ApplicationCache.SetValue(key, userName);
                }
            }
            return userName;
        }

        private string GetUserNameCacheKey(int id)
        {
            // The key includes the client id so the same user id in different clients does not
            // share a cached name.
            return string.Format("UserName_{0}_{1}", ClientId, id);
        }

        /// <summary>
        /// Specifies whether a user exists for the provided ID
        /// </summary>
        /// <param name="id">The ID of the user</param>
        /// <returns>True if the user exists</returns>
        public bool UserExists(int id)
        {
            return UnitOfWork.Users.Any(u => u.Id == id);
        }
        #endregion
        #region Users and Groups

        /// <summary>
        /// Gets the users and the user groups of this client
        /// </summary>
        /// <exception cref="DataAccessException">Failed to retrieve the users and groups from the database</exception>
        public virtual IEnumerable<UserOrGroupDTO> GetUsersAndGroups(int userId, bool hasCC, bool multiModeOnly = false)
        {
            IEnumerable<UserGroupDTO> groups = GetUserGroups(userId, hasCC, null, multiModeOnly);
            IEnumerable<UserDTO> users = GetUsers(multiModeOnly);

            return groups.Select(g => new UserOrGroupDTO
            {
                Id = g.Id,
                Name = g.Name,
                Description = string.Empty,
                Type = UserOrGroupType.Group,
                ExternalId = g.ExternalId
            }).Concat(users.Select(u => new UserOrGroupDTO
            {
                Id = u.Id,
                Name = u.UserName,
                Type = UserOrGroupType.User,
                ExternalId = u.ExternalId
            }));
        }

        /// <summary>
        /// Gets the users of this client, excluding the system administrator
        /// </summary>
        /// <exception cref="DataAccessException">Failed to retrieve the users from the database</exception>
        public IEnumerable<UserDTO> GetUsers(bool multiModeOnly = false)
        {
            // sysadmin is excluded by exact name; multi-mode listings keep only users linked to
            // the platform.
            return GetUsersByPredicate(u => u.UserName != "sysadmin" && (!multiModeOnly || u.ExternalId.HasValue)).Distinct().ToArray();
        }

        /// <summary>
        /// The users of this client but the system administrator, as a query: of one group, or in
        /// no group (unassigned), active or inactive only, and only those linked to the platform
        /// when the client has it (hasCC).
        /// </summary>
        public IQueryable<UserDTO> GetUsers(int? groupId, bool onlyActive, bool onlyInactive, bool unassigned, bool hasCC = false)
        {
            return GetUsersByPredicate(u => u.UserName != "sysadmin"
                && (groupId == null || u.UserGroups.Any(g => g.Id == groupId))
                && (!unassigned || !u.UserGroups.Any())
                && (!onlyActive || u.Active)
                && (!onlyInactive || !u.Active)
                && (!hasCC || u.ExternalId.HasValue));
        }

        public IEnumerable<UserDTO> GetMarketSightUsers()
        {
            return GetUsersByPredicate(u => !string.IsNullOrWhiteSpace(u.MarketSightId)).ToArray();
        }
        #endregion

        #region User Lists

        public DataTableResultDTO GetUsers(int userId, bool hasCC, DataTableParamsDTO tableParams, int? groupId = null, bool unassigned = false)
        {
            var activeParam = tableParams.GetQuickFilterParam<bool?>("active");

            // With no active filter both flags are false and all users are returned; true returns
            // active only, false inactive only.
            var result = tableParams.GetDataTableResult(
                this.GetUsers(groupId, activeParam ?? false, activeParam == null ? false : !activeParam.Value, unassigned, hasCC),
                    false);
            bool canView = !hasCC && Context.Security.HasPermission(Features.ViewUsers, userId);
            bool canModify = !hasCC && Context.Security.HasPermission(Features.ModifyUsers, userId);
            bool canUseUsm = hasCC && MultiModeContext.Current.Security.HasFeature(API.MultiMode.FeaturePermission.Full);
            foreach (UserDTO user in result.Data)
            {
                if (user.CreatedBy.HasValue)
                    user.CreatedByName = GetUserName(user.CreatedBy.Value);

                if (user.LastModifiedBy.HasValue)
                    user.LastModifiedByName = GetUserName(user.LastModifiedBy.Value);

                // Outside platform mode rights come from the local features; in platform mode only
                // linked users can be viewed, modified or deleted, with full access or per-user
                // permission.
                user.CanView = !hasCC & canView || hasCC && user.ExternalId.HasValue && (canUseUsm || MultiModeContext.Current.Security.HasPermission(user.ExternalId.Value, API.MultiMode.ObjectType.UserManagement, API.MultiMode.ObjectPermission.View));
                user.CanModify = !hasCC & canModify || hasCC && user.ExternalId.HasValue && (canUseUsm || MultiModeContext.Current.Security.HasPermission(user.ExternalId.Value, API.MultiMode.ObjectType.UserManagement, API.MultiMode.ObjectPermission.Modify));
                user.CanDelete = !hasCC & canModify || hasCC && user.ExternalId.HasValue && (canUseUsm || MultiModeContext.Current.Security.HasPermission(user.ExternalId.Value, API.MultiMode.ObjectType.UserManagement, API.MultiMode.ObjectPermission.Delete));
            }
            return result;
        }

        /// <summary>
        /// Gets a list of all the Users registered to this Client
        /// </summary>
        /// <returns>The list of Users associated with this Client</returns>
        /// <exception cref="DataAccessException">Failed to retrieve the users from the database</exception>
        public virtual IList<UserDTO> GetUsersList(int? groupId = null,
            bool onlyActive = false, bool onlyInactive = false, bool multiModeOnly = false)
        {
            return GetUsersListQuery(groupId, onlyActive, onlyInactive, multiModeOnly).ToList();
        }
        /// <summary>
        /// Gets a list of all the Users registered to this Client
        /// </summary>
        /// <returns>The list of Users associated with this Client</returns>
        /// <exception cref="DataAccessException">Failed to retrieve the users from the database</exception>
        public virtual IList<UserDTO> GetUsersList(int pageStart, int pageLength,
            int? groupId = null, bool onlyActive = false, bool onlyInactive = false, bool multiModeOnly = false)
        {
            return GetUsersListQuery(groupId, onlyActive, onlyInactive, multiModeOnly)
                .Skip(pageStart).Take(pageLength).ToList();
        }
        protected virtual IQueryable<UserDTO> GetUsersListQuery(int? groupId = null,
            bool onlyActive = false, bool onlyInactive = false, bool multiModeOnly = false)
        {
            return GetUsers(groupId, onlyActive, onlyInactive, false, multiModeOnly).OrderBy(u => u.UserName);
        }
        #endregion

        #region User CRUD

        /// <summary>
        /// Only creates a new user with the provided values into a logged in ClientDatabase.
        /// Only adds the user in current client scope and may need to be populated in the evsanodatabase as well
        /// so that the user can also log in
        /// </summary>
        /// <param name="username">The Username</param>
        /// <param name="email">The email</param>
        /// <param name="password">The password, which is encoded and encrypted before insertion</param>
        /// <param name="title">The title</param>
        /// <param name="firstName">The firstname</param>
        /// <param name="lastName">The lastname</param>
        /// <param name="language">The ISO language identifier (FR, EN, ...)</param>
        /// <param name="timezone">The timezone</param>
        /// <param name="active">Whether the user is available for login (active vs. available)</param>
        /// <param name="createdByUserId">The user who created this user</param>
        /// <param name="useAdAuthentication">Whether or not to authenticate against a Domain Controller</param>
        /// <param name="mustChangePassword">Specified whether the user will receive a password email message</param>
        /// <param name="isSystemUser">Flag used for system-level-set-up users. THis type of user cannot be deleted from 
        /// the database.</param>
        /// <returns>
        /// The id of the new User
        /// </returns>
        public virtual int CreateUser(string username, string email, string password, string title, string firstName,
            string lastName, string description, string language, string timezone, bool active, int createdByUserId, bool useAdAuthentication,
            bool mustChangePassword = false, bool passwordNeverExpires = false, string remoteAgentNumber = null, int? monitoringProject = null,
            int? commandCenterUserId = null, int? clientId = null, bool isSystemUser = false, bool? marketSightActive = null)
        {
            int userId = 0;
            User dbUser = null;
            Evsano.Framework.ApplicationMode clientMode;
            // A null clientId falls back to the facade's own client, and everything below uses the
            // resolved value, except the platform create call which uses ClientId.
            clientId = clientId ?? ClientId;
            clientMode = DataContext.System.GetApplicationMode(clientId);

            username = InputSanitizer.SanitizeRequestInput(username);
            email = InputSanitizer.SanitizeRequestInput(email);
            firstName = InputSanitizer.SanitizeRequestInput(firstName);
            lastName = InputSanitizer.SanitizeRequestInput(lastName);
            title = InputSanitizer.SanitizeRequestInput(title);
            description = InputSanitizer.SanitizeRequestInput(description);
            language = InputSanitizer.SanitizeRequestInput(language);
            timezone = InputSanitizer.SanitizeRequestInput(timezone);

            try
            {
                // Only activating a user in multi-mode consumes a licence, so inactive creations
                // skip the check; Assert comes before any write so a refused licence leaves
                // nothing behind.
                if (clientMode == Evsano.Framework.ApplicationMode.MultiMode && active)
                {
                    Context.License.Assert(LicenseCounterType.Users, 1);
                }

                if (useAdAuthentication)
                {
                    // AD users don't have passwords
                    password = string.Empty;
                }
                dbUser = new User()
                {
                    ExternalId = commandCenterUserId,
                    UserName = username.Trim(),
                    Email = email, 
                    FirstName = firstName, 
                    LastName = lastName,
                    Title = title,
                    Description = description,
                    Active = active, 
                    Language = language,
                    TimeZoneName = timezone,
                    IsSystemUser = isSystemUser,
                    CreatedBy = createdByUserId,
                    LastModifiedBy = createdByUserId,
                    CreationDate = DateTime.UtcNow,
                    LastModificationDate = DateTime.UtcNow,
                    RemoteAgentPhoneNumber = remoteAgentNumber,
                    DefaultAudioMonitoringProject = monitoringProject
                };

                Client client = DataContext.System.GetClient(clientId.Value);
                // A caller's explicit true is kept; otherwise the client setting decides, but a
                // password that never expires always suppresses the forced change. Example: client
                // requires change on create, passwordNeverExpires true, gives false.
                if (!mustChangePassword && client != null)
                {
                    mustChangePassword = client.MustChangePasswordOnCreate && !passwordNeverExpires;
                }

                // When no platform user id is passed, the user is first created on the platform
                // and its returned id becomes ExternalId; when one is passed, the user is assumed
                // to exist there already and no create call is made.
                if (!commandCenterUserId.HasValue)
                {
                    dbUser.ExternalId = PlatformSynchronizer.DoCreate(this.ClientId, PlatformSynchronizer.SyncAction.User, new API.MultiMode.DTO.UserDTO
                    {
                        UserName = username,
                        Firstname = firstName,
                        Lastname = lastName,
                        Email = email,
                        Title = title,
                        Description = description,
                        Active = active,
                        Language = language,
                        TimeZoneName = timezone,
                        Password = Torrira.Util.Encrypter.EncryptForCommandCenter(password),
                        MustChangePassword = mustChangePassword,
                        PasswordNeverExpires = passwordNeverExpires,
                        RemoteAgentPhoneNumber = remoteAgentNumber,
                        DefaultAudioMonitoringProject = monitoringProject,
                        Trusted = useAdAuthentication
                    });
                }

                var localLogin = DataContext.System.CreateUserLogin(clientId.Value, username, email, password, 
                    firstName, lastName, language, timezone, active, useAdAuthentication, mustChangePassword, 
                    passwordNeverExpires, dbUser.ExternalId);
                // The client-database user takes the same Id as the system login, so both stores
                // share one key; this must happen before SaveChanges so the row is inserted with
                // that Id.
                userId = dbUser.Id = localLogin.Id;

                try
                {
                    // client is read without a null check here, unlike the mustChangePassword step
                    // above, so this line expects GetClient to have returned a client.
                    if (!string.IsNullOrWhiteSpace(client.MarketSightId) && marketSightActive != null)
                    {
                        CreateOrUpdateMarketSightUser(dbUser, marketSightActive.Value);
                    }
                }
                finally
                {
                    UnitOfWork.Users.Add(dbUser);
                    UnitOfWork.SaveChanges();
                }
            }
            finally
            {
                //Only send the notification if we've asserted that the license is OK
                if (clientMode == Evsano.Framework.ApplicationMode.MultiMode && active)
                {
                    Context.License.SendNotifications(LicenseCounterType.Users);
                }

                // A subscriber is only created once the user has a positive Id, which is assigned
                // from the login record; if CreateUserLogin threw, Id stays 0 and no subscriber is
                // attempted.
                if (dbUser != null && dbUser.Id > 0)
                {
                    CreateSubscriber(dbUser);
                }
            }
            return userId;

        }
        /// <summary>
        /// Only updates the existing user with the new values in a logged in ClientDatabase.
        /// Only updates the user in current client scope.
        /// </summary>
        /// <param name="userId">The id of the user</param>
        /// <param name="username">The Username</param>
        /// <param name="email">The email</param>
        /// <param name="password">The password, which is encoded and encrypted before insertion</param>
        /// <param name="title">The title</param>
        /// <param name="firstName">The firstname</param>
        /// <param name="lastName">The lastname</param>
        /// <param name="language">The ISO language identifier (FR, EN, ...)</param>
        /// <param name="timezone">The timezone</param>
        /// <param name="active">Whether the user is available for login (active vs. available)</param>
        /// <param name="locked">Whether the user is locked for manual entries (active vs. available)</param>
        /// <param name="modifiedByUserId">The user making the modification</param>
        /// <param name="useAdAuthentication">Whether or not to authenticate against a Domain Controller</param>
        /// <param name="mustChangePassword">Specified whether the user will receive a password email message</param>
        /// <param name="apiToken">Specified a new API token</param>
        /// <exception cref="ArgumentException">Parameter is null or empty (see message)</exception>
        /// <exception cref="DataAccessException">Fails when trying to update the user information into the database</exception>
        public virtual void UpdateUser(int userId, string username, string email, string password, string title, string firstName,
            string lastName, string description, string language, string timezone, bool active, bool locked, int modifiedByUserId,
            bool? useAdAuthentication = null, bool mustChangePassword = false, bool passwordNeverExpires = false, string apiToken = null,
            string remoteAgentNumber = null, int? monitoringProject = null, bool? marketSightActive = null)
        {
            Client client = DataContext.System.GetClient(ClientId);

            User dbUser = GetUserEntity(userId);

            // An unknown id is ignored silently, unlike UpdateUserEmail which throws
            // ItemNotFoundException.
            if (dbUser == null)
            { return; }

            bool formerStatus = dbUser.Active;

            Evsano.Framework.ApplicationMode clientMode = DataContext.System.GetApplicationMode(ClientId);

            #region Update the User information in both the client database and the master database

            // Datalayer Sanitization
            username = InputSanitizer.SanitizeRequestInput(username);
            email = InputSanitizer.SanitizeRequestInput(email);
            firstName = InputSanitizer.SanitizeRequestInput(firstName);
            lastName = InputSanitizer.SanitizeRequestInput(lastName);
            title = InputSanitizer.SanitizeRequestInput(title);
            description = InputSanitizer.SanitizeRequestInput(description);
            language = InputSanitizer.SanitizeRequestInput(language);
            timezone = InputSanitizer.SanitizeRequestInput(timezone);

            try
            {
                // A licence is only asserted when an inactive user becomes active; updates to
                // users already active, or deactivations, do not count against the licence.
                if (clientMode == Evsano.Framework.ApplicationMode.MultiMode
                    && !formerStatus && active)
                    Context.License.Assert(LicenseCounterType.Users, 1);

                if (useAdAuthentication.GetValueOrDefault())
                {
                    // AD users don't have a password
                    password = string.Empty;
                }

                var userName = dbUser.UserName;

                // The comparison is ordinal and case-sensitive, so a case-only change counts as a
                // rename and triggers the cache, subscriber and reporting updates below.
                bool userNameChanged = userName != username;

                // The subscriber service is built before UserName is overwritten, so it is bound
                // to the subscriber key under the old name; UpdateSubscriberExternalId then moves
                // it to the key built from the new name.
                SubscriberService subscriberService = null;
                if (userNameChanged)
                {
                    subscriberService = GetSubscriberService(dbUser);
                }

                dbUser.LastModifiedBy = modifiedByUserId;
                dbUser.LastModificationDate = DateTime.UtcNow;
                dbUser.UserName = username;
                dbUser.Email = email;
                dbUser.FirstName = firstName;
                dbUser.LastName = lastName;
                dbUser.Title = title;
                dbUser.Description = description;
                dbUser.Active = active;
                dbUser.Language = language;
                dbUser.TimeZoneName = timezone;
                dbUser.RemoteAgentPhoneNumber = remoteAgentNumber;
                dbUser.DefaultAudioMonitoringProject = monitoringProject;
                if (dbUser.ExternalId.HasValue)
                {
                    PlatformSynchronizer.DoUpdate(ClientId, PlatformSynchronizer.SyncAction.User, dbUser.ExternalId.Value,
                        new API.MultiMode.DTO.UserDTO
                        {
                            Id = dbUser.ExternalId.Value,
                            Active = active,
                            UserName = username,
                            Firstname = firstName,
                            Lastname = lastName,
                            Email = email,
                            Title = title,
                            Description = description,
                            Language = language,
                            TimeZoneName = timezone,
                            Password = Torrira.Util.Encrypter.EncryptForCommandCenter(password),
                            MustChangePassword = mustChangePassword,
                            PasswordNeverExpires = passwordNeverExpires,
                            RemoteAgentPhoneNumber = remoteAgentNumber,
                            DefaultAudioMonitoringProject = monitoringProject,
                            Trusted = useAdAuthentication.HasValue ? useAdAuthentication.Value : false,
                            Locked = locked
                        });
                    // Group membership is pushed again after the user update for platform-linked
                    // users, without another platform sync call (synchronize is false), so only
                    // local membership is saved.
                    var ids = dbUser.UserGroups.Select(x => x.Id).ToArray();
                    if (ids.Count() > 0)
                        UpdateUserGroups(userId, ids, false);
                }

                // Only the user themself may change their own API key; an update made by anyone
                // else passes false and leaves the key to the system store's rules.
                bool canModifyUserApiKey = modifiedByUserId == userId;

                DataContext.System.UpdateUser(ClientId, userId, username, email, password, firstName, lastName, language, timezone,
                    active, locked, useAdAuthentication, mustChangePassword, passwordNeverExpires, apiToken, canModifyUserApiKey);

                if (!string.IsNullOrWhiteSpace(client.MarketSightId) && marketSightActive != null)
                {
                    CreateOrUpdateMarketSightUser(dbUser, marketSightActive.Value);
                }

                if (userNameChanged)
                {
                    //Update the username in the subscriber id & the subscriber database
                    ApplicationCache.SetValue(GetUserNameCacheKey(userId), null);
                    if (subscriberService != null)
                    {
                        string key = GetUserSubscriberKey(dbUser);
                        subscriberService.UpdateSubscriberExternalId(key);
                    }

                    //Update the reporting DB users
                    Context.Reporting.UpdateModifiedByUsername(userName, username);
                }
                UnitOfWork.SaveChanges();
            }
            finally
            {
                //Only send the notification if we've asserted that the license is OK
                if (clientMode == Evsano.Framework.ApplicationMode.MultiMode
                    && !formerStatus && active)
                    Context.License.SendNotifications(LicenseCounterType.Users);

                // The subscriber is refreshed even when the update threw, using whatever values
                // dbUser holds at that point.
                UpdateSubscriber(dbUser);
            }
            #endregion
        }

        /// <summary>
        /// Updates an existing user's Email property with the new email provided as parameter
        /// </summary>
        /// <param name="userId">The id of the user to update</param>
        /// <param name="email">The email to assign to the user</param>
        /// <exception cref="ArgumentException">Parameter is null or empty (see message)</exception>
        /// <exception cref="DataAccessException">Fails when trying to update the user information into the database</exception>
        public void UpdateUserEmail(int userId, string email, int modifiedBy)
        {
            Model.ClientDatabase.User dbUser = GetUserEntity(userId);

            if (dbUser == null)
            {
                throw new ItemNotFoundException(userId, "");
            }

            // Datalayer Sanitization
            email = InputSanitizer.SanitizeRequestInput(email);

            dbUser.Email = email;
            dbUser.LastModifiedBy = modifiedBy;
            dbUser.LastModificationDate = DateTime.UtcNow;

            if (dbUser.ExternalId.HasValue)
            {
                PlatformSynchronizer.DoUpdate(ClientId, PlatformSynchronizer.SyncAction.UserEmail, dbUser.ExternalId.Value,
                    new API.MultiMode.DTO.UserDTO
                    {
                        Id = dbUser.ExternalId.Value,
                        Email = email
                    });
            }

            DataContext.System.UpdateUserEmail(ClientId, userId, email);
            UnitOfWork.SaveChanges();

            UpdateSubscriber(dbUser);
        }

        /// <summary>
        /// Calls to MarketSight that report a missing or duplicate user are logged and swallowed,
        /// so the caller's save still proceeds; in that case MarketSightActive is left unchanged
        /// because the assignment is skipped.
        /// </summary>
        private void CreateOrUpdateMarketSightUser(User user, bool marketSightActive = false)
        {
            try
            {
                if (marketSightActive)
                {
                    if (string.IsNullOrWhiteSpace(user.MarketSightId))
                    {
                        // A user with no MarketSight id is created there first; the returned id is
                        // stored and linked back to the local user id.
                        var sightUser = Context.MarketSight.CreateUser(user.UserName, user.FirstName, user.LastName, user.Email);
                        if (sightUser != null)
                        {
                            user.MarketSightId = Context.MarketSight.UnpackGuid(sightUser.Id);

                            Context.MarketSight.CreateUserAssociation(user.MarketSightId, user.Id, user.UserName);
                        }
                    }
                    else
                    {
                        Context.MarketSight.ActivateUser(user.MarketSightId);
                    }
                }
                else
                {
                    if (!string.IsNullOrWhiteSpace(user.MarketSightId))
                    {
                        Context.MarketSight.DeactivateUser(user.MarketSightId);
                    }
                }

                user.MarketSightActive = marketSightActive;
            }
            catch (ItemNotFoundException e)
            {
                Logger.Error(e, "MarketSight User ID={0} does not exist", user.MarketSightId);
            }
            catch (DuplicatePropertyException e)
            {
                Logger.Error(e, "MarketSight UserName={0} already exists", user.UserName);
            }
        }

        /// <summary>
        /// Only updates the existing user's status with the new property in a logged in ClientDatabase.
        /// Only updates the user in current client scope.
        /// </summary>
        /// <param name="userId">The id of the user</param>
        /// <param name="active">Whether the user is currently active (available) on not</param>
        /// <exception cref="ArgumentException">Parameter is null or empty (see message)</exception>
        /// <exception cref="DataAccessException">Fails when trying to update the user information into the database</exception>
        public void UpdateUserStatus(int userId, bool active, int modifiedByUserId)
        {
            UpdateUsersStatus(new[] { userId }, active, modifiedByUserId);
        }

        public void UpdateUsersStatus(int[] userIds, bool active, int modifiedByUserId)
        {
            var mode = DataContext.System.GetApplicationMode(ClientId);

            var users = UnitOfWork.Users.Where(u => userIds.Contains(u.Id)).ToArray();

            // An empty or wholly unknown id list does nothing, including no licence check or
            // notification.
            if (users.Count() > 0)
            {
                // Only users currently inactive are counted, so re-activating already active users
                // asks for no extra licences. Example: ids of 3 users, 1 inactive, activate gives
                // Assert for 1.
                int numberOfUsersToActivate = users.Count(u => u.Active == false);

                try
                {
                    if (mode == Evsano.Framework.ApplicationMode.MultiMode && active && numberOfUsersToActivate > 0)
                        Context.License.Assert(LicenseCounterType.Users, numberOfUsersToActivate);

                    // Loops over the requested ids rather than the loaded users, so each id is
                    // loaded again; ids that do not exist are skipped by the null check.
                    foreach (var userId in userIds)
                    {
                        User dbUser = GetUserEntity(userId);

                        if (dbUser != null)
                        {
                            if (dbUser.ExternalId.HasValue)
                            {
                                PlatformSynchronizer.DoUpdate(ClientId, PlatformSynchronizer.SyncAction.UserStatus, dbUser.ExternalId.Value,
                                    new API.MultiMode.DTO.UserDTO { Id = dbUser.ExternalId.Value, Active = active });
                            }


                            DataContext.System.UpdateUserStatus(ClientId, userId, active);

                            dbUser.LastModifiedBy = modifiedByUserId;
                            dbUser.LastModificationDate = DateTime.UtcNow;
                            dbUser.Active = active;

                            // Each user is saved and its subscriber updated inside the loop, so a
                            // failure part way leaves earlier users already changed.
                            UnitOfWork.SaveChanges();

                            UpdateSubscriber(dbUser);
                        }
                    }
                }
                finally
                {
                    if (mode == Evsano.Framework.ApplicationMode.MultiMode && active && numberOfUsersToActivate > 0)
                        Context.License.SendNotifications(LicenseCounterType.Users);
                }
            }
        }

        /// <summary>
        /// Updates the specified user's Command Center info.
        /// ALERT: Does not validate the ID in Command Center.
        /// </summary>
        /// <param name="userId">The user id</param>
        /// <param name="ccUserId">The Command Center user id</param>
        /// <param name="userName">The new Command Center user name, if applicable</param>
        /// <param name="remoteAgentNumber">The remote agent number</param>
        /// <param name="monitoringProject">The default audio monitoring project</param>
        /// <exception cref="DataAccessException">Fails when trying to update the user information into the database</exception>
        public void UpdateUserCommandCenterInfo(int userId, int ccUserId, string userName, string remoteAgentNumber, int? monitoringProject)
        {
            var dbUser = GetUserEntity(userId);
            if (dbUser != null)
            {
                dbUser.RemoteAgentPhoneNumber = remoteAgentNumber;
                dbUser.DefaultAudioMonitoringProject = monitoringProject;

                dbUser.ExternalId = ccUserId;
                if (!string.IsNullOrWhiteSpace(userName))
                {
                    dbUser.UserName = userName;
                }
                UnitOfWork.SaveChanges();
            }
        }
        /// <summary>
        /// An unknown id does nothing; a system user makes the private overload throw before any
        /// save.
        /// </summary>
        public virtual void DeleteUser(int id, bool propagate)
        {
            var user = GetUserEntity(id);
            if (user != null)
            {
                DeleteUser(user, propagate);
                UnitOfWork.SaveChanges();
            }
        }

        /// <summary>
        /// Only deletes the specified user from a logged in ClientDatabase.
        /// Only deletes the user in current client scope.
        /// </summary>
        /// <param name="user">The user to delete.</param>
        /// <param name="propagate">
        /// true if the user should be deleted from both a logged in ClientDatabase and the clients3 database;
        /// otherwise, false. Typically false for import/propagation purposes.
        /// </param>
        private void DeleteUser(Model.ClientDatabase.User user, bool propagate)
        {
            // Cannot delete system users.
            if (user.IsSystemUser)
            {
                throw new ApplicationException(ErrorMessages.CannotDeleteSystemUser);
            }
            if (propagate)
            {
                if (user.ExternalId.HasValue)
                {
                    // A user already gone from the platform is treated as deleted, so local
                    // deletion can still proceed.
                    try
                    {
                        PlatformSynchronizer.DoDelete(ClientId, PlatformSynchronizer.SyncAction.User, user.ExternalId.Value);
                    }
                    catch (ItemNotFoundException)
                    {
                        Logger.Trace("User ID={0} was already deleted in Command Center", user.ExternalId.Value);
                    }
                }
            }

            DeleteNotificationSubscriber(user);

            // The system login is removed before the local row is marked for removal; the caller
            // must call SaveChanges to commit the local removal.
            DataContext.System.DeleteUser(user.Id, ClientId);

            UnitOfWork.Users.Remove(user);
        }

        #endregion

        #region Import/Propagation
        /// <summary>
        /// Only deletes users whose id or username appear in the configuration.
        /// Only deletes users in current client scope.
        /// </summary>
        /// <param name="taskId">The Task ID</param>
        /// <param name="config">The users to delete</param>
        public virtual void DeleteUsers(int taskId, DeleteUsersConfigDTO config)
        {
            Model.ClientDatabase.User user = null;
            foreach (var userToDelete in config.Users)
            {
                if (userToDelete != null)
                {
                    //Always fetch the latest duplicate of the provided user, as to
                    //mirror the update code in sys4dataload - which is by granted privilege
                    if (userToDelete.Id.HasValue)
                    {
                        user = UnitOfWork.Users.Where(u => u.Id == userToDelete.Id.Value).FirstOrDefault();
                        if (user == null)
                        {
                            user = UnitOfWork.Users.Where(u => u.UserName == userToDelete.UserName)
                                .FirstOrDefault();
                        }
                    }
                    else
                    {
                        user = UnitOfWork.Users.Where(u => u.UserName == userToDelete.UserName)
                            .FirstOrDefault();
                    }

                    if (user == null)
                    {
                        LogDeleteUser(taskId, userToDelete.Id, userToDelete.UserName, DeleteUsersStatus.NotFound, null);
                    }
                    else
                    {
                        // A failure deleting one user is logged against the task and does not stop
                        // the remaining users.
                        try
                        {
                            DeleteUser(user, true);

                            LogDeleteUser(taskId, user.Id, user.UserName, DeleteUsersStatus.Successful, null);
                        }
                        catch (Exception ex)
                        {
                            Logger.Error(ex);
                            
                            LogDeleteUser(taskId, user.Id, user.UserName, DeleteUsersStatus.Error, ex.Message);
                        }
                    }

                    // Saved per entry so each log row and removal is committed even if a later
                    // entry fails.
                    UnitOfWork.SaveChanges();
                }
            }
        }

        private void LogDeleteUser(int taskId, int? userId, string userName, DeleteUsersStatus status, string errorMessage)
        {
            var log = new DeleteUsersLog
            {
                TaskId = taskId,
                UserId = userId,
                UserName = userName,
                Status = (byte)status,
                ErrorMessage = errorMessage,
                Date = DateTime.UtcNow
            };
            UnitOfWork.DeleteUsersLogs.Add(log);
        }

        public IEnumerable<DeleteUsersLogDTO> GetDeleteUsersLogs(int taskId)
        {
            return UnitOfWork.DeleteUsersLogs.Where(log => log.TaskId == taskId).Select(log => new DeleteUsersLogDTO
            {
                Id = log.Id,
                TaskId = log.TaskId,
                UserId = log.UserId,
                UserName = log.UserName,
                Status = (DeleteUsersStatus)log.Status,
                ErrorMessage = log.ErrorMessage,
                Date = log.Date
            }).ToArray();
        }

        /// <summary>
        /// Only renames users that appear in the configuration.
        /// Only renames users in current client scope.
        /// </summary>
        /// <param name="taskId">The Task ID</param>
        /// <param name="config">The users to rename, with their old and new user names</param>
        public virtual void RenameUsers(int taskId, RenameUsersConfigDTO config)
        {
            Model.ClientDatabase.User user = null;
            Model.EvsanoDatabase.UserLogin userEvsano = null;
            string oldUserName = string.Empty;
            foreach (var userToRename in config.Users)
            {
                user = null;
                if (userToRename != null)
                {
                    //If the usernames are equal, but have different case (e.g. "tYping" to "typing"), then don't bother
                    if (!string.IsNullOrEmpty(userToRename.OldUserName) && userToRename.OldUserName.Equals(userToRename.NewUserName, StringComparison.InvariantCultureIgnoreCase))
                    {
                        LogRenameUser(taskId, userToRename.Id, userToRename.OldUserName, userToRename.NewUserName, RenameUsersStatus.SkippedSameName, null);
                        continue;
                    }

                    //Always fetch the latest duplicate of the provided user, as to
                    //mirror the update code in sys4dataload - which is by granted privilege
                    if (UserNameExists(userToRename.NewUserName))
                    {
                        LogRenameUser(taskId, userToRename.Id, userToRename.OldUserName, userToRename.NewUserName, RenameUsersStatus.DuplicateUserName, null);
                        continue;
                    }

                    if (userToRename.Id.HasValue)
                    {
                        user = UnitOfWork.Users.Where(u => u.Id == userToRename.Id.Value).FirstOrDefault();
                    }

                    if (user == null)
                    {
                        user = UnitOfWork.Users.Where(u => u.UserName == userToRename.OldUserName).FirstOrDefault();
                    }

                    if (user == null)
                    {
                        LogRenameUser(taskId, userToRename.Id, userToRename.OldUserName, userToRename.NewUserName, RenameUsersStatus.NotFound, null);
                        continue;
                    }

                    try
                    {
                        // With no old name given, the user's current name is used both for the
                        // reserved-name check and for the log.
                        oldUserName = string.IsNullOrEmpty(userToRename.OldUserName) ? user.UserName : userToRename.OldUserName;
                        if (Validator.IsDirectoryServerReservedName(oldUserName))
                        {
                            LogRenameUser(taskId, userToRename.Id, oldUserName, userToRename.NewUserName, RenameUsersStatus.Error, string.Format("Cannot change reserved name {0} for user id {1} to new name {2}", oldUserName, user.Id.ToString(), userToRename.NewUserName));
                            continue;
                        }

                        userEvsano = DataContext.System.GetUser(ClientId, user.Id);
                        if (userEvsano != null)
                        {
                            // The rename goes through UpdateUser with the user's current values,
                            // so platform sync, subscriber key, cache and reporting names all
                            // follow; the null password and adAuthentication are passed through
                            // unchanged to the update calls, and locked is always false.
                            this.UpdateUser(user.Id, userToRename.NewUserName, user.Email, null/*Don't change the password*/, user.Title,
                                            user.FirstName, user.LastName, user.Description, user.Language, user.TimeZoneName, user.Active,
                                            false, ClientId, null, userEvsano.MustChangePassword, userEvsano.PasswordNeverExpires, null,
                                            user.RemoteAgentPhoneNumber, user.DefaultAudioMonitoringProject, null);

                            LogRenameUser(taskId, user.Id, oldUserName, userToRename.NewUserName, RenameUsersStatus.Successful, null);
                        }
                        else
                        {
                            LogRenameUser(taskId, userToRename.Id, oldUserName, userToRename.NewUserName, RenameUsersStatus.Error, "Could not find user login data.");
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);

                        // The log uses the old name as supplied, which may be empty when it was
                        // taken from the user instead.
                        LogRenameUser(taskId, user.Id, userToRename.OldUserName, userToRename.NewUserName, RenameUsersStatus.Error, ex.Message);
                    }
                }
            }
        }

        public IEnumerable<RenameUsersLogDTO> GetRenameUsersLogs(int taskId)
        {
            return UnitOfWork.RenameUsersLogs.Where(log => log.TaskId == taskId).Select(log => new RenameUsersLogDTO
            {
                Id = log.Id,
                TaskId = log.TaskId,
                UserId = log.UserId,
                OldUserName = log.OldUserName,
                NewUserName = log.NewUserName,
                Status = (RenameUsersStatus)log.Status,
                ErrorMessage = log.ErrorMessage,
                Date = log.Date
            }).ToArray();
        }

        /// <summary>
        /// Each log row is saved at once, so rename logs survive a later failure in the batch.
        /// </summary>
        private void LogRenameUser(int taskId, int? userId, string oldUserName, string newUserName, RenameUsersStatus status, string errorMessage)
        {
            var log = new RenameUsersLog
            {
                TaskId = taskId,
                UserId = userId,
                OldUserName = oldUserName,
                NewUserName = newUserName,
                Status = (byte)status,
                ErrorMessage = errorMessage,
                Date = DateTime.UtcNow
            };
            UnitOfWork.RenameUsersLogs.Add(log);
            UnitOfWork.SaveChanges();
        }


        private bool UserNameExists(string name)
        {
            return UnitOfWork.Users.FirstOrDefault(u => u.UserName == name) != null;
        }

        #endregion

        /// <summary>
        /// Updates the user's last login time
        /// </summary>
        /// <param name="userId">The id of the user</param>
        /// <param name="lastLoginTime">The time of the login</param>
        public virtual void UpdateLastLoginTime(int userId, DateTime lastLoginTime)
        {
            // The system store is updated even when no local user exists for the id.
            DataContext.System.UpdateLastLoginTime(ClientId, userId, lastLoginTime);

            var user = GetUserEntity(userId);
            if (user != null)
            {
                user.LastLoginTime = lastLoginTime;
                UnitOfWork.SaveChanges();
            }
        }

        public virtual void UpdateModificationDate(int userId)
        {
            var user = GetUserEntity(userId);
            if (user != null)
            {
                user.LastModificationDate = DateTime.UtcNow;
                UnitOfWork.SaveChanges();
            }
        }

        /// <summary>
        /// Update the list of last surveys accessed by the user
        /// </summary>
        /// <param name="userId">The id of the user</param>
        /// <param name="surveyId">The id of the survey accessed</param>
        public bool SetLastSurveyAccessed(int userId, int surveyId)
        {
            var record = UnitOfWork.UserRecentSurveys.Where(x => x.UserId == userId && x.SurveyId == surveyId).FirstOrDefault();
            if (record != null)
            {
                record.AccessDate = DateTime.UtcNow;
            }
            else
            {
                UnitOfWork.UserRecentSurveys.Add(new UserRecentSurvey
                {
                    SurveyId = surveyId,
                    UserId = userId,
                    AccessDate = DateTime.UtcNow
                });

                // The count includes the row just added only after save; this runs before
                // SaveChanges, so the limit of 5 is checked against the rows already stored.
                if (UnitOfWork.UserRecentSurveys.Count(x => x.UserId == userId) > 5)
                {
                    // The removal query filters by this survey id as well as the user, so it only
                    // considers rows for the survey being added.
                    foreach (var rec in UnitOfWork.UserRecentSurveys.Where(x => x.UserId == userId && x.SurveyId == surveyId).OrderBy(x => x.AccessDate).Skip(5).ToArray())
                    {
                        UnitOfWork.UserRecentSurveys.Remove(rec);
                    }
                }

                UnitOfWork.SaveChanges();
            }

            // The result is always true.
            return true;
        }

        #region Users' Groups

        /// <summary>
        /// We assume the caller has already checked that the user has permission to view or modify groups
        /// </summary>
        private void SetSecurityOnUserGroups(int userId, bool hasCC, IEnumerable<UserGroupDTO> groups)
        {
            foreach (var group in groups)
            {
                if (hasCC && group.ExternalId.HasValue)
                {
                    bool full = MultiModeContext.Current.Security.HasFeature(Evsano.API.MultiMode.FeaturePermission.Full);
                    group.CanView = full || MultiModeContext.Current.Security.HasPermission(group.ExternalId.Value, Evsano.API.MultiMode.ObjectType.UserManagementGroup, Evsano.API.MultiMode.ObjectPermission.View);
                    group.CanCreate = full || MultiModeContext.Current.Security.HasPermission(group.ExternalId.Value, Evsano.API.MultiMode.ObjectType.UserManagementGroup, Evsano.API.MultiMode.ObjectPermission.Create);
                    group.CanModify = full || MultiModeContext.Current.Security.HasPermission(group.ExternalId.Value, Evsano.API.MultiMode.ObjectType.UserManagementGroup, Evsano.API.MultiMode.ObjectPermission.Modify);
                    group.CanDelete = full || MultiModeContext.Current.Security.HasPermission(group.ExternalId.Value, Evsano.API.MultiMode.ObjectType.UserManagementGroup, Evsano.API.MultiMode.ObjectPermission.Delete);
                }
                else
                {
                    group.CanView = Context.Security.HasPermission(Features.ViewUsers, userId);
                    // Locally, create, modify and delete share the single ModifyUsers permission.
                    group.CanModify = group.CanDelete = group.CanCreate = Context.Security.HasPermission(Features.ModifyUsers, userId);
                }
            }
        }
        /// <summary>
        /// Gets all UserGroups for this client
        /// </summary>
        public IEnumerable<UserGroupDTO> GetUserGroups()
        {
            return UnitOfWork.UserGroups
                .Select(g => new UserGroupDTO
                {
                    Id = g.Id,
                    ExternalId = g.ExternalId,
                    Name = g.Name,
                    IsSystemGroup = g.IsSystemGroup,
                    MfaActive = g.MfaActive
                }).ToArray();
        }
        /// <summary>
        /// Gets all UserGroups for this client
        /// </summary>
        public IEnumerable<UserGroupDTO> GetUserGroups(int userId, bool hasCC, IEnumerable<int> externalIds = null, bool hasUsersOnly = false)
        {
            var query = GetGroupsQueryable(hasCC);

            if (externalIds != null)
            {
                // A null externalIds means no filter, while an empty list matches no group.
                query = query.Where(g => g.ExternalId.HasValue && externalIds.Contains(g.ExternalId.Value));
            }

            var groups = query.ToArray();

            // Need to filter after getting data here since we cannot implement any methods on IQueryables
            if (hasCC)
            {
                bool canUseUsm = MultiModeContext.Current.Security.HasFeature(API.MultiMode.FeaturePermission.Full);

                // In platform mode groups without an ExternalId are dropped, and the rest kept
                // only with full access or the group-operation permission.
                groups = groups.Where(g => g.ExternalId.HasValue
                    && (canUseUsm || MultiModeContext.Current.Security.HasPermission(g.ExternalId.Value, API.MultiMode.ObjectType.UserManagementGroup, API.MultiMode.ObjectPermission.UserManagementGroupOperation))).ToArray();
            }

            SetSecurityOnUserGroups(userId, hasCC, groups);

            return groups.OrderBy(g => g.Name);
        }
        /// <summary>
        /// Gets all UserGroups for this client
        /// </summary>
        public DataTableResultDTO<UserGroupDTO> GetUserGroups(int userId, bool hasCC, DataTableParamsDTO tableParams, IEnumerable<int> externalIds = null)
        {
            var query = GetGroupsQueryable(hasCC);

            if (externalIds != null)
            {
                query = query.Where(g => g.ExternalId.HasValue && externalIds.Contains(g.ExternalId.Value));
            }
            var result = tableParams.GetDataTableResult(query, false);

            SetSecurityOnUserGroups(userId, hasCC, (IEnumerable<UserGroupDTO>)result.Data);

            return result;
        }

        /// <summary>
        /// Gets the UserGroups the specified user belongs to
        /// </summary>
        /// <param name="userId">The id of the user</param>
        public IEnumerable<UserGroupDTO> GetUserGroupsForUser(int userId)
        {
            return UnitOfWork.UserGroups
                .Where(g => g.Users.Any(u => u.Id == userId))
                .Select(g => new UserGroupDTO
                {
                    Id = g.Id,
                    ExternalId = g.ExternalId,
                    Name = g.Name,
                    IsSystemGroup = g.IsSystemGroup,
                    MfaActive = g.MfaActive
                }).ToArray();
        }
        /// <summary>
        /// Checks whether the group name exists exactly
        /// </summary>
        /// <param name="name">The group name</param>
        /// <exception cref="ArgumentException">Parameter is null or empty (see message)</exception>
        /// <exception cref="DataAccessException">Failed to retrieve the user group from the database</exception>
        public bool GroupExists(string name)
        {
            // Null or blank names report false without a query; the match ignores case, so group
            // names are unique regardless of case.
            return !string.IsNullOrWhiteSpace(name)
                && UnitOfWork.UserGroups.Any(x => x.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Return a single UserGroup for the provided ID
        /// </summary>
        /// <param name="id">The ID of the user to retrieve</param>
        /// <returns>The corresponding User or NULL if not found</returns>
        public virtual UserGroupDTO GetUserGroup(int id)
        {
            Logger.Trace(id, (string)null, "GetUserGroup");
            return GetGroupsQueryableWithUsers(false)
                .FirstOrDefault(o => o.Id == id);
        }

        /// <summary>
        /// The client's groups with their member count and the names of the users who created
        /// and last modified them; with the platform (hasCC) only the groups linked to it.
        /// </summary>
        private IQueryable<UserGroupDTO> GetGroupsQueryable(bool hasCC)
        {
            return from g in UnitOfWork.UserGroups
                   where !hasCC || g.ExternalId.HasValue
                   join creator in UnitOfWork.Users on g.CreatedBy equals creator.Id into creators
                   from creator in creators.DefaultIfEmpty()
                   join modifier in UnitOfWork.Users on g.LastModifiedBy equals (int?)modifier.Id into modifiers
                   from modifier in modifiers.DefaultIfEmpty()
                   select new UserGroupDTO
                   {
                       Id = g.Id,
                       ExternalId = g.ExternalId,
                       Name = g.Name,
                       IsSystemGroup = g.IsSystemGroup,
                       MfaActive = g.MfaActive,
                       UsersCount = g.Users.Count(),
                       CreatedBy = g.CreatedBy,
                       LastModifiedBy = g.LastModifiedBy,
                       CreatedByName = creator.UserName,
                       LastModifiedByName = modifier.UserName,
                       CreationDate = g.CreationDate,
                       LastModificationDate = g.LastModificationDate
                   };
        }

        /// <summary>
        /// The groups as GetGroupsQueryable gives them, each with its members.
        /// </summary>
        private IQueryable<UserGroupDTO> GetGroupsQueryableWithUsers(bool hasCC)
        {
            return UnitOfWork.UserGroups
                .Where(g => !hasCC || g.ExternalId.HasValue)
                .Select(g => new UserGroupDTO
                {
                    Id = g.Id,
                    ExternalId = g.ExternalId,
                    Name = g.Name,
                    IsSystemGroup = g.IsSystemGroup,
                    MfaActive = g.MfaActive,
                    UsersCount = g.Users.Count(),
                    CreatedBy = g.CreatedBy,
                    LastModifiedBy = g.LastModifiedBy,
                    CreationDate = g.CreationDate,
                    LastModificationDate = g.LastModificationDate,
                    Users = g.Users.Select(u => new UserDTO
                    {
                        Id = u.Id,
                        ExternalId = u.ExternalId,
                        UserName = u.UserName,
                        Email = u.Email,
                        Firstname = u.FirstName,
                        Lastname = u.LastName,
                        Active = u.Active
                    })
                });
        }

        private Model.ClientDatabase.UserGroup GetUserGroupEntity(int id)
        {
            return UnitOfWork.UserGroups.Where(u => u.Id == id).FirstOrDefault();
        }

        /// <summary>
        /// Return a single UserGroup for the provided name
        /// </summary>
        /// <param name="name">The name of the group to retrieve</param>
        /// <returns>The corresponding group or NULL if not found</returns>
        public UserGroupDTO GetUserGroup(string name)
        {
            Logger.Trace("GetUserGroup name={0}", name);
            // Unlike GroupExists, this lookup uses Equals without a comparison argument.
            return GetGroupsQueryableWithUsers(false).FirstOrDefault(o => o.Name.Equals(name));
        }

        /// <summary>
        /// Creates a new UserGroup
        /// </summary>
        /// <param name="name">The name of the new user group</param>
        /// <param name="createdByUserId">The user creating the group</param>
        /// <returns>The newly created UserGroup</returns>
        /// <exception cref="DuplicatePropertyException"> Record with the same name already exisit</exception>
        /// <exception cref="DataAccessException">Fails when trying to insert the user information into the database</exception>
        public virtual UserGroupDTO CreateUserGroup(string name, bool mfaActive, int createdByUserId, int? groupExternalId = null, bool isSystemGroup = false)
        {
            // Turning MFA on requires the client itself to have MFA enabled; this check precedes
            // any other validation.
            ValidateMfaPermission(mfaActive);

            if (string.IsNullOrWhiteSpace(name))
            {
                throw new ApplicationException(string.Format(ErrorMessages.FieldIsRequired, Labels.Name));
            }

            // Datalayer Sanitization
            name = InputSanitizer.SanitizeRequestInput(name);

            if (GroupExists(name))
            {
                throw new ApplicationException(ErrorMessages.NameAlreadyExists);
            }

            // A group created with a given external id is assumed to exist on the platform;
            // otherwise it is created there first, so a failure here leaves no local row.
            int? externalId = groupExternalId ?? PlatformSynchronizer.DoCreate(ClientId, PlatformSynchronizer.SyncAction.Group, new { Name = name });

            var dbUserGroup = new Model.ClientDatabase.UserGroup
            {
                Name = name.Trim(), 
                CreatedBy = createdByUserId, 
                LastModifiedBy = createdByUserId, 
                CreationDate = DateTime.UtcNow, 
                LastModificationDate = DateTime.UtcNow,
                ExternalId = externalId,
                IsSystemGroup = isSystemGroup,
                MfaActive = mfaActive
            };

            UnitOfWork.UserGroups.Add(dbUserGroup);
            UnitOfWork.SaveChanges();

            return new UserGroupDTO
            {
                Id = dbUserGroup.Id,
                Name = dbUserGroup.Name,
                CreatedBy = dbUserGroup.CreatedBy,
                CreationDate = dbUserGroup.CreationDate,
                LastModificationDate = dbUserGroup.LastModificationDate,
                ExternalId = dbUserGroup.ExternalId,
                IsSystemGroup = dbUserGroup.IsSystemGroup,
                MfaActive = dbUserGroup.MfaActive
            };
        }

        /// <summary>
        /// Updates a user's group
        /// </summary>
        /// <param name="userId">The id of the user</param>
        /// <param name="userGroupIds">The ids of the groups the user must belong to</param>
        /// <exception cref="ApplicationException">A system user would leave the system group</exception>
        public void UpdateUserGroups(int userId, IEnumerable<int> userGroupIds, bool synchronize = true)
        {
            var dbUser = GetUserEntity(userId);
            if (dbUser != null)
            {
                if (dbUser.IsSystemUser)
                {
                    // Check to ensure the user still belongs to the system user group.
                    var syncGroup = dbUser.UserGroups.Any(x => x.IsSystemGroup && !userGroupIds.Contains(x.Id));
                    if (syncGroup)
                    {
                        throw new ApplicationException(ErrorMessages.CannotDeleteSystemUserGroup);
                    }
                }

                // Remove groups
                var deletedGroups = dbUser.UserGroups.Where(x => !userGroupIds.Contains(x.Id)).ToArray();
                foreach (var deletedGroup in deletedGroups)
                {
                    dbUser.UserGroups.Remove(deletedGroup);
                }

                var currentGroupdIds = dbUser.UserGroups.Select(x => x.Id).ToArray();
                // Ids of groups that do not exist are skipped, so the final membership may be
                // smaller than requested.
                foreach (var groupId in userGroupIds.Where(x => !currentGroupdIds.Contains(x)))
                {
                    // Add new groups
                    var newGroup = GetUserGroupEntity(groupId);
                    if (newGroup != null)
                    {
                        dbUser.UserGroups.Add(newGroup);
                    }
                }

                UnitOfWork.SaveChanges();

                if (synchronize)
                {
                    // Synchronize
                    if (dbUser.ExternalId.HasValue)
                    {
                        var commandCenterGroupsIds = dbUser.UserGroups.Where(x => x.ExternalId.HasValue).Select(x => x.ExternalId.Value);
                        PlatformSynchronizer.DoCreate(this.ClientId, PlatformSynchronizer.SyncAction.SetUserGroups,
                           new { UserExternalId = dbUser.ExternalId, GroupsIds = commandCenterGroupsIds });
                    }
                }
            }
        }

        public int CopyUserGroup(string newGroupName, int sourceGroupId, int userId, bool hasCC)
        {
            var newGroupId = 0;
            var sourceGroup = GetUserGroupEntity(sourceGroupId);

            if (sourceGroup != null)
            {
                // The copy takes the source's MFA setting and is created through CreateUserGroup,
                // so the name rules and platform create apply.
                newGroupId = this.CreateUserGroup(newGroupName, sourceGroup.MfaActive, userId).Id;

                var group = GetUserGroupEntity(newGroupId);

                var userIds = sourceGroup.Users.Select(user => user.Id);

                // set users
                UpdateGroupUsers(newGroupId, userIds);

                // set roles in MultimodeContext (the PermissionsAndRoles page)
                if (hasCC && group.ExternalId.HasValue && sourceGroup.ExternalId.HasValue)
                {
                    var roles = MultiModeContext.Current.User.GetRoles(sourceGroup.ExternalId.Value)
                        .Select(role => role.Id);
                    MultiModeContext.Current.User.UpdateGroupRoles(group.ExternalId.Value, roles);
                }

                var securityPermissions = Context.Security.GetPermissions(sourceGroupId);
                if (securityPermissions != null)
                {
                    foreach (var securityPermission in securityPermissions)
                    {
                        var permissions = new Evsano.Data.Security.Permissions(securityPermission.AllowedPermissions, securityPermission.DeniedPermissions);

                        // The object type is converted by name between the two enum types, so both
                        // must define the same member names.
                        ObjectTypes objectType = (ObjectTypes)Enum.Parse(typeof(ObjectTypes), securityPermission.ObjectType.Value.ToString());
                        Context.Security.SetPermission(newGroupId, objectType, null, permissions.Allowed, permissions.Denied);
                    }
                }

                UnitOfWork.SaveChanges();
            }
            return newGroupId;
        }

        /// <summary>
        /// Adds a user to a group
        /// </summary>
        /// <param name="userId">The id of the user</param>
        /// <param name="groupId">The id of the group</param>
        /// <exception cref="DataAccessException">Fails when trying to update the database</exception>
        public virtual void AddUserToGroup(int userId, int groupId)
        {
            var dbUser = GetUserEntity(userId);
            var dbGroup = GetUserGroupEntity(groupId);
            if (dbUser != null && dbGroup != null)
            {
                // Adding a group the user already has does nothing, including no sync.
                var currentGroupIds = dbUser.UserGroups.Select(g => g.Id).ToArray();
                if (!currentGroupIds.Contains(groupId))
                {
                    dbUser.UserGroups.Add(dbGroup);
                    UnitOfWork.SaveChanges();

                    if (dbUser.ExternalId.HasValue)
                    {
                        var commandCenterGroupsIds = dbUser.UserGroups.Where(x => x.ExternalId.HasValue).Select(x => x.ExternalId.Value);
                        // Unlike RemoveUserFromGroup, no sync is sent when the user has no
                        // platform-linked groups.
                        if (commandCenterGroupsIds.Count() > 0)
                        {
                            PlatformSynchronizer.DoCreate(this.ClientId, PlatformSynchronizer.SyncAction.SetUserGroups,
                                   new { UserExternalId = dbUser.ExternalId, GroupsIds = commandCenterGroupsIds });
                        }

                    }
                }
            }
        }
        /// <summary>
        /// Removes a user from a group
        /// </summary>
        /// <param name="userId">The id of the user</param>
        /// <param name="groupId">The id of the group</param>
        /// <exception cref="DataAccessException">Fails when trying to update the database</exception>
        public virtual void RemoveUserFromGroup(int userId, int groupId)
        {
            var dbUser = GetUserEntity(userId);
            var dbGroup = GetUserGroupEntity(groupId);
            if (dbUser != null && dbGroup != null)
            {
                dbUser.UserGroups.Remove(dbGroup);
                UnitOfWork.SaveChanges();
                if (dbUser.ExternalId.HasValue)
                {
                    var commandCenterGroupsIds = dbUser.UserGroups.Where(x => x.ExternalId.HasValue).Select(x => x.ExternalId.Value);
                    // The sync is sent even with an empty id list, which clears the user's groups
                    // on the platform.
                    PlatformSynchronizer.DoCreate(this.ClientId, PlatformSynchronizer.SyncAction.SetUserGroups,
                           new { UserExternalId = dbUser.ExternalId, GroupsIds = commandCenterGroupsIds });
                }
            }
        }

        /// <summary>
        /// Updates the user group name with the new name
        /// </summary>
        /// <param name="id">the user group id</param>
        /// <param name="name">the new name</param>
        public void UpdateUserGroup(int id, string name, int userId, bool? mfaActive = null)
        {
            if (mfaActive != null)
            {
                ValidateMfaPermission(mfaActive.Value);
            }

            var dbGroup = GetUserGroupEntity(id);
            if (dbGroup != null)
            {
                // Datalayer Sanitization
                name = InputSanitizer.SanitizeRequestInput(name);

                if (string.IsNullOrWhiteSpace(name))
                {
                    throw new ApplicationException(string.Format(ErrorMessages.FieldIsRequired, Labels.Name));
                }

                bool nameExists = UnitOfWork.UserGroups.Any(x => x.Id != id &&
                    x.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
                if (nameExists)
                {
                    throw new ApplicationException(ErrorMessages.NameAlreadyExists);
                }

                // System groups keep their name; only MFA and the audit fields can change for
                // them, though the platform update still sends the current name.
                if (!dbGroup.IsSystemGroup)
                {
                    if (dbGroup.Name != name)
                    {
                        // A new name must not be a reserved directory name or hold invalid
                        // characters; an unchanged name skips this check.
                        if (Validator.IsDirectoryServerReservedName(name) 
                            || Validator.HasInvalidCharacter(name))
                        {
                            throw new InvalidDirectoryServerNameException();
                        }

                        dbGroup.Name = name;
                    }
                }

                if (mfaActive != null)
                {
                    dbGroup.MfaActive = mfaActive.Value;
                }

                if (dbGroup.ExternalId.HasValue)
                {
                    PlatformSynchronizer.DoUpdate(ClientId, PlatformSynchronizer.SyncAction.Group, dbGroup.ExternalId.Value,
                        new API.MultiMode.DTO.UserGroupDTO
                        {
                            Id = dbGroup.ExternalId.Value,
                            Name = dbGroup.Name
                        });
                }

                dbGroup.LastModifiedBy = userId;
                dbGroup.LastModificationDate = DateTime.UtcNow;
                UnitOfWork.SaveChanges();
            }
        }

        /// <summary>
        /// System groups are left out so their MFA setting is never changed in bulk;
        /// ValidateMfaPermission is not called here.
        /// </summary>
        public void ToggleUserGroupsMfa(int currentUserId, bool mfaActive)
        {
            // Only non-system groups:
            var dbGroups = UnitOfWork.UserGroups.Where(ug => !ug.IsSystemGroup);
            foreach (var dbGroup in dbGroups)
            {
                dbGroup.MfaActive = mfaActive;
                dbGroup.LastModifiedBy = currentUserId;
                dbGroup.LastModificationDate = DateTime.UtcNow;
            }
            UnitOfWork.SaveChanges();
        }

        public void UpdateUserGroupExternalId(int id, int externalId)
        {
            var dbGroup = GetUserGroupEntity(id);
            if (dbGroup != null)
            {
                dbGroup.ExternalId = externalId;
                UnitOfWork.SaveChanges();
            }
        }

        public void DeleteUserGroup(int id)
        {
            var dbGroup = GetUserGroupEntity(id);
            if (dbGroup != null)
            {
                if (dbGroup.IsSystemGroup)
                {
                    throw new ApplicationException(ErrorMessages.CannotDeleteSystemUserGroup);
                }

                // Groups can only be deleted once empty, and system groups never.
                if (dbGroup.Users.Any())
                {
                    throw new ApplicationException(ErrorMessages.GroupWithUsers);
                }

                if (dbGroup.ExternalId.HasValue)
                {
                    try
                    {
                        PlatformSynchronizer.DoDelete(ClientId, PlatformSynchronizer.SyncAction.Group, dbGroup.ExternalId.Value);
                    }
                    catch (ItemNotFoundException)
                    {
                        Logger.Trace("Group ID={0} was already deleted in Command Center", dbGroup.ExternalId.Value);
                    }
                }

                UnitOfWork.UserGroups.Remove(dbGroup);
                UnitOfWork.SaveChanges();
            }
        }

        #endregion
        #region Users in a Group

        /// <summary>
        /// Updates a group users
        /// </summary>
        /// <param name="groupId">The id of the group</param>
        /// <param name="userIds">The ids of the users that must belong to the group</param>
        public void UpdateGroupUsers(int groupId, IEnumerable<int> userIds)
        {
            var dbGroup = UnitOfWork.UserGroups.FirstOrDefault(x => x.Id == groupId);
            if (dbGroup != null)
            {
                // A system user cannot be taken out of a system group through this method.
                if (dbGroup.IsSystemGroup && dbGroup.Users.Any(x => x.IsSystemUser && !userIds.Contains(x.Id)))
                {
                    throw new ApplicationException(ErrorMessages.CannotDeleteSystemUser);
                }
                var modifiedUserIds = new List<int>();

                // Remove users
                var deletedUsers = dbGroup.Users.Where(x => !userIds.Contains(x.Id)).ToArray();
                foreach (var deletedUser in deletedUsers)
                {
                    dbGroup.Users.Remove(deletedUser);
                    modifiedUserIds.Add(deletedUser.Id);
                }
                var currentUserIds = dbGroup.Users.Select(x => x.Id).ToArray();
                foreach (var userId in userIds.Where(x => !currentUserIds.Contains(x)))
                {

                    // Add new users
                    dbGroup.Users.Add(UnitOfWork.Users.FirstOrDefault(u => u.Id == userId));
                    modifiedUserIds.Add(userId);
                }

                UnitOfWork.SaveChanges();

                // Synchronize
                if (dbGroup.ExternalId != null)
                {
                    foreach (var dbUser in UnitOfWork.Users.Where(u => modifiedUserIds.Contains(u.Id))
                        .Where(u => u.ExternalId.HasValue)
                        .ToArray())
                    {
                        var commandCenterGroupsIds = dbUser.UserGroups.Where(x => x.ExternalId.HasValue).Select(x => x.ExternalId.Value).ToArray();
                        PlatformSynchronizer.DoCreate(this.ClientId, PlatformSynchronizer.SyncAction.SetUserGroups,
                           new { UserExternalId = dbUser.ExternalId, GroupsIds = commandCenterGroupsIds });
                    }
                }
            }
        }

        #endregion

        #region Templates

        /// <summary>
        /// Gets the most recent templates used by the specified user
        /// </summary>
        /// <param name="userId">The id of the user</param>
        public virtual IEnumerable<LibraryThemeDTO> GetUserRecentTemplates(int userId)
        {
            return UnitOfWork.UserRecentTemplates.Where(t => t.UserId == userId)
                .OrderByDescending(t => t.UsedDate)
                .Select(t => new LibraryThemeDTO
                {
                    Id = t.TemplateId,
                    Name = t.Name,
                    ClientId = t.PublicSource ? -1 : this.ClientId
                })
                .ToArray();
        }
        /// <summary>
        /// Registers a new recent template
        /// </summary>
        /// <param name="userId">The id of the user</param>
        /// <param name="templateId">The id of the template</param>
        /// <param name="name">The name of the template</param>
        /// <param name="publicSource">Whether the template comes from the public library</param>
        public virtual void UpdateUserRecentTemplate(int userId, int templateId, string name, bool publicSource)
        {
            // A template is keyed by user, id and source, since the same id can exist in the
            // public library and the client's own.
            var dbTemplate = UnitOfWork.UserRecentTemplates.FirstOrDefault(x => x.UserId == userId && x.TemplateId == templateId && x.PublicSource == publicSource);
            if (dbTemplate == null)
            {
                UnitOfWork.UserRecentTemplates.Add(new UserRecentTemplate
                {
                    UserId = userId,
                    TemplateId = templateId,
                    Name = name,
                    PublicSource = publicSource,
                    UsedDate = DateTime.UtcNow
                });
            }
            else
            {
                dbTemplate.Name = name; // It is possible the name has changed during sys4library's last call
                dbTemplate.UsedDate = DateTime.UtcNow;
            }

            UnitOfWork.SaveChanges();
        }
        /// <summary>
        /// Deletes all recent templates associated with the specified template
        /// </summary>
        /// <param name="templateId">The id of the template</param>
        public virtual void DeleteRecentTemplate(int templateId, bool publicSource)
        {
            var dbTemplates = UnitOfWork.UserRecentTemplates
                .Where(x => x.TemplateId == templateId && x.PublicSource==publicSource)
                .ToArray();

            if (dbTemplates.Count() > 0)
            {
                foreach (var template in dbTemplates)
                {
                    UnitOfWork.UserRecentTemplates.Remove(template);
                }
                UnitOfWork.SaveChanges();
            }
        }

        #endregion

        #region Dashboard 

        public int GetActiveUsersCount()
        {
            return UnitOfWork.Users.Count(x => x.Active);
        }

        /// <summary>
        /// Gets surveys assigned by user groups.
        /// </summary>
        /// <param name="userId">The id of the user</param>
        private IQueryable<API.Survey.SurveyDTO> GetSurveysQuery(int userId)
        {
            return UnitOfWork.Surveys
                .Where(s => s.UserGroup.Any(g => g.Users.Any(u => u.Id == userId)))
                .Select(s => new API.Survey.SurveyDTO
                {
                    Id = s.Id,
                    Name = s.Name,
                    Description = s.Description,
                    IsOffline = s.IsCAPI,
                    UserGroups = s.UserGroup.Select(g => new UserGroupDTO()
                    {
                        Id = g.Id,
                        Name = g.Name,
                        IsSystemGroup = g.IsSystemGroup
                    })
                });
        }

        public IEnumerable<API.Survey.SurveyDTO> GetSurveys(int userId)
        {
            return GetSurveysQuery(userId).ToArray();
        }

        public DataTableResultDTO GetSurveys(DataTableParamsDTO tableParams, int userId)
        {
            return tableParams.GetDataTableResult(GetSurveysQuery(userId), false);
        }

        #endregion

        /// <summary>
        /// Create user strata.
        /// </summary>
        /// <param name="userIds">The ids of the users</param>
        public void CreateUserStrata(int createdByUserId, IEnumerable<int> userIds)
        {
            // Only offline surveys reached through the users' groups get strata, and each survey
            // once even when several users share it.
            var surveyIds = userIds.Distinct().SelectMany(u => Context.User.GetSurveys(u).Where(s => s.IsOffline).Select(s => s.Id))
                .Distinct();

            foreach (var surveyId in surveyIds)
            {
                Context.Quota[surveyId].CreateUserStrata(createdByUserId);
            }
        }

        #region Notification Subscriber

        private string GetUserSubscriberKey(User user)
        {
            // The subscriber key holds the user name, so renaming a user changes the key;
            // UpdateUser moves the subscriber to the new key.
            return string.Format("Acuity_{0}_{1}", ClientId, user.UserName);
        }

        private SubscriberDTO GetSubscriberFromUser(User user)
        {
            string key = GetUserSubscriberKey(user);

            return new SubscriberDTO(ClientId.ToString(), key, user.Email, user.Language, user.Active);
        }

        /// <summary>
        /// Create the notification subscriber service for the specified user.
        /// </summary>
        /// <param name="userId">The id of the user</param>
        public SubscriberService GetSubscriberService(int userId)
        {
            User dbUser = GetUserEntity(userId);

            if (dbUser == null)
            {
                return null;
            }

            return GetSubscriberService(dbUser);
        }

        private SubscriberService GetSubscriberService(User user)
        {
            string connectionString = DataContext.Config.NotificationDBConnectionString;

            var repo = new Torrira.Notifications.Data.Repository.SubscriberRepository(connectionString);
            var subscriberDTO = GetSubscriberFromUser(user);
            
            return new SubscriberService(repo, subscriberDTO);
        }

        /// <summary>
        /// Delete the notification subscriber for the specified user.
        /// </summary>
        /// <param name="user">The user</param>
        private void DeleteNotificationSubscriber(User user)
        {
            SubscriberService service = GetSubscriberService(user);
            service.DeleteSubcriber();
        }

        /// <summary>
        /// Create OR Update the notification subscriber for the specified user.
        /// </summary>
        /// <param name="user">The user</param>
        private void UpdateSubscriber(User user)
        {
            SubscriberService service = GetSubscriberService(user);

            var dbSubscriber = GetSubscriberFromUser(user);
            service.UpdateSubscriber(dbSubscriber);
        }

        /// <summary>
        /// Create the notification subscriber for the specified user if he doesn't already have one.
        /// </summary>
        /// <param name="user">The user</param>
        private void CreateSubscriber(User user)
        {
            // Building the service is the whole step here; its result is not used further.
            SubscriberService service = GetSubscriberService(user);
        }

        private void ValidateMfaPermission(bool isMfaActive)
        {
            // Case 95002 do not allow to set MFA to true if the client is set to off in evsanodb
            if (isMfaActive && !DataContext.System.IsClientMfaActive(ClientId))
            {
                throw new PermissionDeniedException();
            }
        }

        #endregion
    }
}
