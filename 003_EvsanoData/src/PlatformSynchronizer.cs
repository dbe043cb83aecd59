/*
 * Keeps users, user groups and reporting companies, portals, groups and users of one client in
 * step between the local store reached through DataContext and the Command Center side reached
 * through MultiModeContext. DoCreate, DoUpdate and DoDelete forward a single change to Command
 * Center, and only when the client's application mode has the CommandCenterActive flag.
 * SynchronizeUsersAndGroups and SynchronizeReportingItems run a full two-way pass for one context,
 * which must belong to the client. Each pass links records by storing the other side's id as an
 * ExternalId. It matches by id first and by trimmed, case-insensitive name otherwise, and creates
 * the record on the side where no match is found. The order of the passes matters, because later
 * ones translate references through ExternalIds written by earlier ones.
 */
using Evsano.API.MultiMode.DTO;
using Evsano.API.Reporting;
using Evsano.Data.Facades;
using Evsano.Data.Facades.MultiMode;
using Evsano.Model.EvsanoDatabase;
using Torrira.Diagnostic;
using Torrira.Util;
using System;
using System.Linq;

namespace Evsano.Data
{
    /// <summary>
    /// All members are static and the class holds no fields of its own; every piece of state it
    /// reads or writes lives behind DataContext and MultiModeContext.
    /// </summary>
    public class PlatformSynchronizer
    {
        #region Synchronizer methods

        /// <summary>
        /// Returns the id Command Center gives the new record. It returns null when the mode flag
        /// is off, for SetUserGroups, and for any action without a case here, such as UserEmail or
        /// ReportingPortalTheme. obj is dynamic, so member access like obj.Name is bound at run
        /// time, and a missing member throws then.
        /// </summary>
        public static int? DoCreate(int clientId, SyncAction action, dynamic obj)
        {
            int? newId = null;
            // The mode is read on every call, so with CommandCenterActive off all three Do methods
            // do nothing.
            if (DataContext.System.GetApplicationMode(clientId).HasFlag(Framework.ApplicationMode.CommandCenterActive))
            {
                var multiModeContext = MultiModeContext.GetMultiMode(clientId);
                switch (action)
                {
                    case SyncAction.Group:
                        // Only the name is forwarded for a group, unlike the other cases, which
                        // pass the whole object.
                        newId = multiModeContext.User.CreateUserGroup(obj.Name);
                        break;

                    case SyncAction.User:
                        newId = multiModeContext.User.CreateUser(obj);
                        break;

                    case SyncAction.SetUserGroups:
                        // Assigning groups returns no id, so newId stays null for this action.
                        multiModeContext.User.UpdateUserGroups(obj.UserId, obj.GroupIds);
                        break;

                    case SyncAction.ReportingCompany:
                        newId = multiModeContext.Portal.CreateCompany(obj);
                        break;

                    case SyncAction.ReportingPortal:
                        newId = multiModeContext.Portal.CreatePortal(obj);
                        break;

                    case SyncAction.ReportingPortalImage:
                        newId = multiModeContext.Portal.CreatePortalImage(obj);
                        break;

                    case SyncAction.ReportingGroup:
                        newId = multiModeContext.Portal.CreateGroup(obj);
                        break;

                    case SyncAction.ReportingUser:
                        newId = multiModeContext.Portal.CreateUser(obj);
                        break;
                }
            }
            return newId;
        }

        /// <summary>
        /// The id argument is used only by the Reporting actions; the user actions pass only obj.
        /// SetUserGroups and ReportingGroupUsers have empty cases, so nothing is sent for them, and
        /// an action without a case is ignored.
        /// </summary>
        public static void DoUpdate(int clientId, SyncAction action, int id, dynamic obj)
        {
            if (DataContext.System.GetApplicationMode(clientId).HasFlag(Framework.ApplicationMode.CommandCenterActive))
            {
                var multiModeContext = MultiModeContext.GetMultiMode(clientId);

                switch (action)
                {
                    case SyncAction.Group:
                        multiModeContext.User.UpdateUserGroup(obj);
                        break;

                    case SyncAction.User:
                        multiModeContext.User.UpdateUser(obj);
                        break;

                    case SyncAction.UserEmail:
                        multiModeContext.User.UpdateUserEmail(obj);
                        break;

                    case SyncAction.UserStatus:
                        multiModeContext.User.UpdateUserStatus(obj);
                        break;

                    case SyncAction.SetUserGroups:
                        break;

                    case SyncAction.ReportingCompany:
                        multiModeContext.Portal.UpdateCompany(id, obj);
                        break;

                    case SyncAction.ReportingPortal:
                        multiModeContext.Portal.UpdatePortal(id, obj);
                        break;

                    case SyncAction.ReportingPortalTheme:
                        multiModeContext.Portal.UpdatePortalTheme(id, obj);
                        break;

                    case SyncAction.ReportingPortalImage:
                        multiModeContext.Portal.UpdatePortalImage(id, obj);
                        break;

                    case SyncAction.ReportingGroup:
                        multiModeContext.Portal.UpdateGroup(id, obj);
                        break;

                    case SyncAction.ReportingGroupPortals:
                        multiModeContext.Portal.UpdateGroupPortals(id, obj);
                        break;

                    case SyncAction.ReportingGroupUsers:
                        break;

                    case SyncAction.ReportingUser:
                        multiModeContext.Portal.UpdateUser(id, obj);
                        break;

                    case SyncAction.ReportingUserPortals:
                        multiModeContext.Portal.UpdateUserPortals(id, obj);
                        break;

                    case SyncAction.ReportingUserGroups:
                        multiModeContext.Portal.UpdateUserGroups(id, obj);
                        break;

                    case SyncAction.ReportingUserRights:
                        multiModeContext.Portal.UpdateUserRights(id, obj);
                        break;
                }
            }
        }

        /// <summary>
        /// Only records with their own Command Center entity are deleted. UserEmail, UserStatus,
        /// SetUserGroups, ReportingPortalTheme, ReportingGroupPortals and ReportingGroupUsers have
        /// empty cases. ReportingUserGroups, ReportingUserPortals and ReportingUserRights have no
        /// case at all. Both kinds send nothing.
        /// </summary>
        public static void DoDelete(int clientId, SyncAction action, int id)
        {
            if (DataContext.System.GetApplicationMode(clientId).HasFlag(Framework.ApplicationMode.CommandCenterActive))
            {
                var multiModeContext = MultiModeContext.GetMultiMode(clientId);
                switch (action)
                {
                    case SyncAction.Group:
                        multiModeContext.User.DeleteUserGroup(id);
                        break;

                    case SyncAction.User:
                        multiModeContext.User.DeleteUser(id);
                        break;

                    case SyncAction.UserEmail:
                    case SyncAction.UserStatus:
                    case SyncAction.SetUserGroups:
                        break;

                    case SyncAction.ReportingCompany:
                        multiModeContext.Portal.DeleteCompany(id);
                        break;

                    case SyncAction.ReportingPortal:
                        multiModeContext.Portal.DeletePortal(id);
                        break;

                    case SyncAction.ReportingPortalTheme:
                        break;

                    case SyncAction.ReportingPortalImage:
                        multiModeContext.Portal.DeletePortalImage(id);
                        break;

                    case SyncAction.ReportingGroup:
                        multiModeContext.Portal.DeleteGroup(id);
                        break;

                    case SyncAction.ReportingGroupPortals:
                    case SyncAction.ReportingGroupUsers:
                        break;

                    case SyncAction.ReportingUser:
                        multiModeContext.Portal.DeleteUser(id);
                        break;
                }
            }
        }
        #endregion Synchronizer methods

        #region Users

        /// <summary>
        /// Selects the kind of record a Do method forwards. Values from Group to SetUserGroups go
        /// to the Command Center user facade and the Reporting values to its portal facade. Not
        /// every Do method handles every value, and unhandled values are ignored.
        /// </summary>
        public enum SyncAction
        {
            Group,
            User,
            UserEmail,
            UserStatus,
            SetUserGroups,
            ReportingCompany,
            ReportingPortal,
            ReportingPortalTheme,
            ReportingPortalImage,
            ReportingGroup,
            ReportingGroupPortals,
            ReportingGroupUsers,
            ReportingUser,
            ReportingUserGroups,
            ReportingUserPortals,
            ReportingUserRights
        }

        /// <summary>
        /// Runs only when the context exists and belongs to clientId; otherwise it returns without
        /// doing anything. Groups are synchronized first so that both user passes can map
        /// memberships through group ExternalIds. The user passes log and swallow errors for a
        /// single user, but any other failure is logged here and rethrown, and then the
        /// synchronization date is not updated.
        /// </summary>
        public static void SynchronizeUsersAndGroups(int clientId, int contextId, int userId)
        {
            try
            {
                var context = MultiModeContext.System.GetContext(contextId);
                if (context != null && context.ClientId == clientId)
                {
                    SynchronizeGroups(clientId, context.Id, context.Name, userId);
                    SynchronizeAcuityUsers(clientId, context.Id, context.Name);
                    SynchronizeCommandCenterUsers(clientId, context.Id, context.Name, userId);
                    // Reached only when all three passes returned without throwing.
                    DataContext.System.UpdateClientCommandCenterSynchronizationDate(clientId);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Error synchronizing Command Center and A4S users and groups");
                throw;
            }
        }

        /// <summary>
        /// Works in two passes. First, local groups without an ExternalId are linked to, or created
        /// in, Command Center. Then Command Center groups with no local counterpart are created
        /// locally. Names are compared trimmed and ignoring case under the current culture, so "
        /// Sales" and "sales" match; the reporting passes use the invariant culture instead.
        /// </summary>
        private static void SynchronizeGroups(int clientId, int contextId, string context, int userId)
        {
            var userFacade = DataContext.Get(clientId).User;
            var a4Groups = userFacade.GetUserGroups();
            var ccGroups = MultiModeContext.Synchronization.GetUserGroups(contextId, context);

            // Create CC groups that don't already exist or update ExternalIds
            foreach (var a4Group in a4Groups.Where(g => !g.ExternalId.HasValue))
            {
                // If Command Center holds several groups with the same name, the first match wins.
                var ccGroup = ccGroups.FirstOrDefault(g => string.Equals(g.Name?.Trim(), a4Group.Name?.Trim(), StringComparison.CurrentCultureIgnoreCase));
                var externalId = 0;
                if (ccGroup != null)
                {
                    externalId = ccGroup.Id;
                }
                else
                {
                    externalId = MultiModeContext.Synchronization.CreateUserGroup(contextId, context, new UserGroupDTO { Name = a4Group.Name, IsSystemGroup = a4Group.IsSystemGroup });
                }
                // An id of zero or less is not stored, so the local group stays without an
                // ExternalId and is picked up again by this loop on the next run.
                if (externalId > 0)
                {
                    userFacade.UpdateUserGroupExternalId(a4Group.Id, externalId);
                }
            }

            // Create A4 groups that don't already exist
            const bool updateA4Users = false; // (don't update new users this time) - should not be required as users are created after groups
            // A Command Center group is skipped when any local group carries its id as ExternalId
            // or has the same trimmed name. For example, Command Center group 12 "Agents" is
            // skipped when a local group "agents" exists, even if that group has no ExternalId.
            foreach (var ccGroup in ccGroups.Where(
                ccg => !a4Groups.Any(
                    a4g => a4g.ExternalId == ccg.Id || string.Equals(a4g.Name?.Trim(), ccg.Name?.Trim(), StringComparison.CurrentCultureIgnoreCase))))
            {
                // The new local group gets the Command Center id and system-group flag, so the
                // next run finds it by ExternalId.
                userFacade.CreateUserGroup(ccGroup.Name, updateA4Users, userId, ccGroup.Id, ccGroup.IsSystemGroup);
            }
        }

        /// <summary>
        /// Pushes local users to Command Center. Each local user with a login record is matched to
        /// a Command Center user, or created there if none matches, and then gets the Command
        /// Center memberships that mirror its local groups. Users without a login record are
        /// skipped. Each user runs in its own try block, so one failure is logged and the loop
        /// moves on.
        /// </summary>
        private static void SynchronizeAcuityUsers(int clientId, int contextId, string context)
        {
            var userFacade = DataContext.Get(clientId).User;
            var userLogins = DataContext.System.GetUserLogins(clientId);
            var a4Users = userFacade.GetUsers(false); //don't include system users
            var ccUsers = MultiModeContext.Synchronization.GetUsers(contextId, context);
            // Aliases map an AliasId to the UserId of the Command Center user it stands for,
            // because a stored id may point to an alias instead of the user itself.
            var ccAliases = MultiModeContext.Synchronization.GetUsersAliases(contextId, context);

            // Create CC users that don't already exist or update ExternalIds
            foreach (var a4User in a4Users)
            {
                try
                {
                    var userLogin = userLogins.FirstOrDefault(l => l.Id == a4User.Id);
                    if (userLogin != null)
                    {
                        UserDTO ccUser = null;
                        var ccUserId = 0;
                        // The login's CommandCenterUserId takes precedence over the user's
                        // ExternalId. For example, a stored id 17 with an alias of AliasId 17 and
                        // UserId 42 resolves to Command Center user 42; without such an alias, 17
                        // is used as it is.
                        if (userLogin.CommandCenterUserId.HasValue)
                        {
                            var ccAlias = ccAliases.FirstOrDefault(m => m.AliasId == userLogin.CommandCenterUserId.Value);
                            ccUserId = ccAlias != null ? ccAlias.UserId : userLogin.CommandCenterUserId.Value;
                            ccUser = ccUsers.FirstOrDefault(u => u.Id == ccUserId);
                        }
                        else if (a4User.ExternalId.HasValue)
                        {
                            var ccAlias = ccAliases.FirstOrDefault(m => m.AliasId == a4User.ExternalId.Value);
                            ccUserId = ccAlias != null ? ccAlias.UserId : a4User.ExternalId.Value;
                            ccUser = ccUsers.FirstOrDefault(u => u.Id == ccUserId);
                        }
                        // Falls back to a username match when no id was stored or the stored id
                        // names no Command Center user in the fetched list.
                        if (ccUser == null)
                        {
                            ccUser = ccUsers.FirstOrDefault(u => string.Equals(u.UserName?.Trim(), a4User.UserName?.Trim(), StringComparison.CurrentCultureIgnoreCase));
                        }
                        if (ccUser != null)
                        {
                            ccUserId = ccUser.Id;
                        }
                        else
                        {
                            // Reset because the lookup above may have set an id that matched no
                            // user.
                            ccUserId = 0;
                            // The stored password is decrypted and re-encrypted with
                            // EncryptForCommandCenter, so the new Command Center user gets the
                            // same password in the form Command Center receives.
                            var password = userLogin != null ? Encrypter.Decrypt(userLogin.Password) : string.Empty;
                            // Trusted and the password policy flags come from the login record;
                            // the other fields come from the user record.
                            ccUser = new UserDTO
                            {
                                Active = a4User.Active,
                                UserName = a4User.UserName,
                                Firstname = a4User.Firstname,
                                Lastname = a4User.Lastname,
                                Email = a4User.Email,
                                Title = a4User.Title,
                                Language = a4User.Language,
                                TimeZoneName = a4User.TimeZoneName,
                                Password = Encrypter.EncryptForCommandCenter(password),
                                IsSystemUser = a4User.IsSystemUser,
                                MustChangePassword = userLogin.MustChangePassword,
                                PasswordNeverExpires = userLogin.PasswordNeverExpires,
                                RemoteAgentPhoneNumber = a4User.RemoteAgentPhoneNumber,
                                DefaultAudioMonitoringProject = a4User.DefaultAudioMonitoringProject,
                                Trusted = userLogin.UseADAuthentication
                            };
                            ccUserId = MultiModeContext.Synchronization.CreateUser(contextId, context, ccUser);
                        }
                        // A create result of zero or less leaves the local user unlinked and its
                        // memberships unsent.
                        if (ccUserId > 0)
                        {
                            // userName is passed as null here, unlike the reverse pass, which
                            // passes the Command Center username.
                            UpdateUserCommandCenterInfo(clientId, a4User.Id, ccUserId, null, ccUser.RemoteAgentPhoneNumber, ccUser.DefaultAudioMonitoringProject);

                            // Only local groups linked by SynchronizeGroups carry an ExternalId,
                            // so unlinked groups are left out of the Command Center membership
                            // list.
                            var a4GroupIds = userFacade.GetUserGroupsForUser(a4User.Id).Where(g => g.ExternalId.HasValue).Select(g => g.ExternalId.Value);
                            MultiModeContext.Synchronization.UpdateUserGroups(contextId, context, ccUserId, a4GroupIds);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, $"Error synchronizing A4S user (id: {a4User.Id}, username: {a4User.UserName}");
                }
            }
        }

        /// <summary>
        /// Pulls Command Center users into local storage. Lookups are tried in order until one
        /// gives a non-zero local id: login by CommandCenterUserId, login by alias id, user
        /// ExternalId, ExternalId equal to the alias id, username, and then email as username.
        /// Unmatched users are created locally. The user's local memberships are then set to the
        /// local groups linked to its Command Center groups. Failures are logged per user and the
        /// loop continues.
        /// </summary>
        private static void SynchronizeCommandCenterUsers(int clientId, int contextId, string context, int userId)
        {
            var userFacade = DataContext.Get(clientId).User;
            var userLogins = DataContext.System.GetUserLogins(clientId);
            var a4Users = userFacade.GetUsers(false); //don't include system users
            // Limited to groups with an ExternalId, so ExternalId.Value is safe in the mapping
            // below. It is read after SynchronizeGroups has run in SynchronizeUsersAndGroups.
            var a4Groups = userFacade.GetUserGroups().Where(g => g.ExternalId.HasValue);
            var ccUsers = MultiModeContext.Synchronization.GetUsers(contextId, context);
            var ccAliases = MultiModeContext.Synchronization.GetUsersAliases(contextId, context);

            // Create A4 users that don't already exist
            foreach (var ccUser in ccUsers)
            {
                try
                {
                    // Fetched per user because both the email fallback and the membership mapping
                    // need this user's groups.
                    var ccGroups = MultiModeContext.Synchronization.GetUserGroups(contextId, context, ccUser.Id);
                    var a4UserId = 0;
                    var userLogin = userLogins.FirstOrDefault(l => l.CommandCenterUserId == ccUser.Id);
                    // Here the alias is looked up by UserId, the reverse of the push pass, to find
                    // the alias id a login may have stored instead.
                    var ccAlias = ccAliases.FirstOrDefault(m => m.UserId == ccUser.Id);
                    if (userLogin == null && ccAlias != null && ccAlias != null)
                    {
                        userLogin = userLogins.FirstOrDefault(l => l.CommandCenterUserId == ccAlias.AliasId);
                    }
                    if (userLogin != null)
                    {
                        a4UserId = userLogin.Id;
                    }
                    if (a4UserId == 0)
                    {
                        a4UserId = a4Users.FirstOrDefault(user => user.ExternalId == ccUser.Id)?.Id ?? 0;
                    }
                    if (a4UserId == 0 && ccAlias != null)
                    {
                        a4UserId = a4Users.FirstOrDefault(user => user.ExternalId == ccAlias.AliasId)?.Id ?? 0;
                    }
                    if (a4UserId == 0)
                    {
                        a4UserId = a4Users.FirstOrDefault(user => string.Equals(user.UserName?.Trim(), ccUser.UserName?.Trim(), StringComparison.CurrentCultureIgnoreCase))?.Id ?? 0;
                    }
                    if (a4UserId == 0)
                    {
                        // The email is compared with local usernames only for a user in at least
                        // one group flagged AcuitySync; otherwise that match is never tried.
                        if (ccGroups.Any(g => g.AcuitySync))
                        {
                            a4UserId = a4Users.FirstOrDefault(user => string.Equals(user.UserName?.Trim(), ccUser.Email?.Trim(), StringComparison.CurrentCultureIgnoreCase))?.Id ?? 0;
                        }
                    }
                    if (a4UserId == 0)
                    {
                        // The Command Center id is passed in, so the new user is linked when it is
                        // created and the next run matches it by ExternalId.
                        a4UserId = userFacade.CreateUser(ccUser.UserName, ccUser.Email, ccUser.UserName, ccUser.Title, ccUser.Firstname, ccUser.Lastname,
                            ccUser.Description, ccUser.Language, ccUser.TimeZoneName, ccUser.Active, userId, ccUser.Trusted, ccUser.MustChangePassword,
                            ccUser.PasswordNeverExpires, ccUser.RemoteAgentPhoneNumber, ccUser.DefaultAudioMonitoringProject, ccUser.Id,
                            clientId, ccUser.IsSystemUser);
                    }
                    else
                    {
                        // Refreshes the stored Command Center id, username, remote agent number
                        // and default project on the matched local user.
                        UpdateUserCommandCenterInfo(clientId, a4UserId, ccUser.Id, ccUser.UserName, ccUser.RemoteAgentPhoneNumber, ccUser.DefaultAudioMonitoringProject);
                    }

                    // A zero id from CreateUser skips the membership step.
                    if (a4UserId > 0)
                    {
                        var ccGroupIds = ccGroups.Select(g => g.Id); //add user to same groups they are assigned in CC 
                        // Example: with Command Center groups 5 and 8, a local group 3 with
                        // ExternalId 5, and no local group linked to 8, the user gets local group
                        // 3 only.
                        var a4GroupIds = a4Groups.Where(a4Group => ccGroupIds.Contains(a4Group.ExternalId.Value)).Select(g => g.Id);
                        userFacade.UpdateUserGroups(a4UserId, a4GroupIds, false);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, $"Error synchronizing CC user (id: {ccUser.Id}, username: {ccUser.UserName}");
                }
            }
        }

        /// <summary>
        /// Writes the Command Center id both to the client's user record and through
        /// DataContext.System, the store the user logins are read from. This way the lookups by
        /// ExternalId and by login in the passes above see the same link.
        /// </summary>
        private static void UpdateUserCommandCenterInfo(int clientId, int userId, int externalId, string userName, string remoteAgentNumber, int? defaultAudioMonitoringProject)
        {
            DataContext.Get(clientId).User.UpdateUserCommandCenterInfo(userId, externalId, userName, remoteAgentNumber, defaultAudioMonitoringProject);
            DataContext.System.UpdateUserExternalId(clientId, userId, externalId, userName);
        }

        #endregion Users

        #region Reporting

        /// <summary>
        /// Runs only for a context that exists and belongs to clientId. Companies and portals come
        /// first because groups refer to portals, and users refer to companies, portals and groups,
        /// through ExternalIds. There is no error handling here, so the first exception stops the
        /// remaining steps and reaches the caller.
        /// </summary>
        public static void SynchronizeReportingItems(int clientId, int contextId)
        {
            var context = MultiModeContext.System.GetContext(contextId);
            if (context != null && context.ClientId == clientId)
            {
                SynchronizeReportingCompanies(clientId, contextId, context.Name);
                SynchronizeReportingPortals(clientId, contextId, context.Name);
                SynchronizeReportingGroups(clientId, contextId, context.Name);
                SynchronizeReportingUsers(clientId, contextId, context.Name);
            }
        }

        /// <summary>
        /// Follows the same two-pass pattern as the group pass, but compares names ignoring case
        /// under the invariant culture. The id returned for every local company without an
        /// ExternalId is stored whatever its value.
        /// </summary>
        private static void SynchronizeReportingCompanies(int clientId, int contextId, string context)
        {
            var reportingFacade = DataContext.Get(clientId).Portal;

            var a4Companies = reportingFacade.GetCompanies();
            var ccCompanies = MultiModeContext.Synchronization.GetCompanies(contextId, context);

            // Create CC companies that don't already exist or update ExternalIds
            foreach (var a4Company in a4Companies.Where(c => !c.ExternalId.HasValue))
            {
                int externalId;

                var ccCompany = ccCompanies.FirstOrDefault(c => string.Equals(c.Name?.Trim(), a4Company.Name?.Trim(), StringComparison.InvariantCultureIgnoreCase));
                if (ccCompany == null)
                {
                    externalId = MultiModeContext.Synchronization.CreateCompany(contextId, context, a4Company);
                }
                else
                {
                    externalId = ccCompany.Id;
                }
                reportingFacade.UpdateCompanyExternalId(a4Company.Id, externalId);
            }

            // Create A4 companies that don't already exist
            a4Companies = reportingFacade.GetCompanies();
            // The companies are read again before this loop, so the ExternalIds written above
            // count as links and those companies are not created a second time.
            foreach (var ccCompany in ccCompanies)
            {
                if (!a4Companies.Any(a => a.ExternalId == ccCompany.Id))
                {
                    // The Command Center id is kept here because ccCompany.Id is overwritten next
                    // and then carries the local id.
                    var externalId = ccCompany.Id;

                    var a4Company = a4Companies.FirstOrDefault(c => string.Equals(c.Name?.Trim(), ccCompany.Name?.Trim(), StringComparison.InvariantCultureIgnoreCase));
                    if (a4Company == null)
                    {
                        // Id 0 stands for no local name match, and a local id for the company it
                        // matched. Example: Command Center company 9 "North" with a local "north"
                        // of id 3 is passed with Id 3, and the returned id then gets ExternalId 9.
                        ccCompany.Id = 0;
                    }
                    else
                    {
                        ccCompany.Id = a4Company.Id;
                    }
                    var newExternalId = reportingFacade.CreateOrUpdateCompany(ccCompany);
                    // The return value is used as the local company id, matching the first
                    // argument of UpdateCompanyExternalId in the first loop.
                    reportingFacade.UpdateCompanyExternalId(newExternalId, externalId);
                }
            }
        }

        /// <summary>
        /// Mirrors the company pass for portals: the same name matching, a reload before the second
        /// loop, and the same Id swap before CreateOrUpdatePortal.
        /// </summary>
        private static void SynchronizeReportingPortals(int clientId, int contextId, string context)
        {
            var reportingFacade = DataContext.Get(clientId).Portal;

            var a4Portals = reportingFacade.GetPortals();
            var ccPortals = MultiModeContext.Synchronization.GetPortals(contextId, context);

            // Create CC portals that don't already exist or update ExternalIds
            foreach (var a4Portal in a4Portals.Where(p => !p.ExternalId.HasValue))
            {
                int externalId;

                var ccPortal = ccPortals.FirstOrDefault(c => string.Equals(c.Name?.Trim(), a4Portal.Name?.Trim(), StringComparison.InvariantCultureIgnoreCase));
                if (ccPortal == null)
                {
                    externalId = MultiModeContext.Synchronization.CreatePortal(contextId, context, a4Portal);
                }
                else
                {
                    externalId = ccPortal.Id;
                }
                reportingFacade.UpdatePortalExternalId(a4Portal.Id, externalId);
            }

            // Create A4 portals that don't already exist
            a4Portals = reportingFacade.GetPortals();
            foreach (var ccPortal in ccPortals)
            {
                if (!a4Portals.Any(p => p.ExternalId == ccPortal.Id))
                {
                    // Kept before ccPortal.Id is replaced by the local id or 0.
                    var externalId = ccPortal.Id;

                    var a4Portal = a4Portals.FirstOrDefault(p => string.Equals(p.Name?.Trim(), ccPortal.Name?.Trim(), StringComparison.InvariantCultureIgnoreCase));
                    if (a4Portal == null)
                    {
                        ccPortal.Id = 0;
                    }
                    else
                    {
                        ccPortal.Id = a4Portal.Id;
                    }
                    var newExternalId = reportingFacade.CreateOrUpdatePortal(ccPortal);
                    reportingFacade.UpdatePortalExternalId(newExternalId, externalId);
                }
            }
        }

        /// <summary>
        /// Like the company pass, but also copies portal assignments in both directions. Portal ids
        /// are translated through the ExternalIds set by SynchronizeReportingPortals, and portals
        /// without an ExternalId are left out.
        /// </summary>
        private static void SynchronizeReportingGroups(int clientId, int contextId, string context)
        {
            var reportingFacade = DataContext.Get(clientId).Portal;

            var a4Groups = reportingFacade.GetUserGroups();
            var ccGroups = MultiModeContext.Synchronization.GetGroups(contextId, context);
            // Read once, after the portal pass, and used by both loops.
            var a4Portals = reportingFacade.GetPortals();

            //Create CC groups that don't already exist or update ExternalIds
            foreach (var a4Group in a4Groups.Where(g => !g.ExternalId.HasValue))
            {
                int externalId;

                var ccGroup = ccGroups.FirstOrDefault(g => string.Equals(g.Name?.Trim(), a4Group.Name?.Trim(), StringComparison.InvariantCultureIgnoreCase));
                externalId = ccGroup != null ? ccGroup.Id : MultiModeContext.Synchronization.CreateGroup(contextId, context, a4Group);
                reportingFacade.UpdateGroupExternalId(a4Group.Id, externalId);

                // Sent for matched and newly created groups alike; a group with null PortalIds
                // sends nothing. Example: PortalIds {4, 6}, where portal 4 has ExternalId 20 and
                // portal 6 has none, sends {20}.
                if (a4Group.PortalIds != null)
                {
                    var a4PortalIds = a4Portals.Where(p => a4Group.PortalIds.Contains(p.Id) && p.ExternalId.HasValue).Select(p => p.ExternalId.Value);
                    MultiModeContext.Synchronization.UpdateGroupPortals(contextId, context, externalId, a4PortalIds);
                }
            }

            //Create A4 groups that don't already exist
            a4Groups = reportingFacade.GetUserGroups();
            foreach (var ccGroup in ccGroups)
            {
                if (!a4Groups.Any(g => g.ExternalId == ccGroup.Id))
                {
                    var externalId = ccGroup.Id;

                    var a4Group = a4Groups.FirstOrDefault(g => string.Equals(g.Name?.Trim(), ccGroup.Name?.Trim(), StringComparison.InvariantCultureIgnoreCase));
                    ccGroup.Id = a4Group == null ? 0 : a4Group.Id;

                    //Get group portals
                    var groupPortals = MultiModeContext.Synchronization.GetGroupPortals(contextId, context, externalId);
                    // The fetch above uses the Command Center id kept in externalId, because
                    // ccGroup.Id now holds a local id or 0. When the result is null, PortalIds is
                    // left unchanged.
                    if (groupPortals != null)
                    {
                        ccGroup.PortalIds = a4Portals.Where(p => p.ExternalId.HasValue && groupPortals.Contains(p.ExternalId.Value)).Select(p => p.Id);
                    }

                    var newExternalId = reportingFacade.CreateOrUpdateUserGroup(ccGroup);
                    reportingFacade.UpdateGroupExternalId(newExternalId, externalId);
                }
            }
        }

        /// <summary>
        /// Like the other reporting passes, but references are translated in both directions:
        /// company, portal, default portal and group ids are swapped between local ids and
        /// ExternalIds. Portal and group links are pushed for every local user that had no
        /// ExternalId.
        /// </summary>
        private static void SynchronizeReportingUsers(int clientId, int contextId, string context)
        {
            var reportingFacade = DataContext.Get(clientId).Portal;

            var a4Users = reportingFacade.GetUsers();
            var ccUsers = MultiModeContext.Synchronization.GetPortalUsers(contextId, context);
            var a4Companies = reportingFacade.GetCompanies();
            var a4Portals = reportingFacade.GetPortals();
            // Read after the earlier reporting passes, so their ExternalIds are available for
            // translation.
            var a4Groups = reportingFacade.GetUserGroups();

            //Create CC users that don't already exist or update ExternalIds
            foreach (var a4User in a4Users.Where(p => !p.ExternalId.HasValue))
            {
                int externalId;

                var ccUser = ccUsers.FirstOrDefault(c => string.Equals(c.UserName?.Trim(), a4User.UserName?.Trim(), StringComparison.InvariantCultureIgnoreCase));
                if (ccUser == null)
                {
                    // Changes the in-memory user: CompanyId becomes the company's ExternalId, or
                    // null when the company is not found or not linked.
                    a4User.CompanyId = a4Companies.FirstOrDefault(c => c.Id == a4User.CompanyId)?.ExternalId;
                    var password = reportingFacade.GetUserPassword(a4User.Id);
                    // The stored password is decrypted and re-encrypted for Command Center before
                    // the user is created there.
                    a4User.Password = Encrypter.EncryptForCommandCenter(Encrypter.Decrypt(password));
                    externalId = MultiModeContext.Synchronization.CreatePortalUser(contextId, context, a4User);
                }
                else
                {
                    externalId = ccUser.Id;
                }
                reportingFacade.UpdateUserExternalId(a4User.Id, externalId);

                // Runs for users matched by username too, so their portal and group links are also
                // pushed to Command Center.
                var portalIds = a4User.Portals.Select(p => p.Id);
                var a4PortalIds = a4Portals.Where(p => portalIds.Contains(p.Id) && p.ExternalId.HasValue).Select(p => p.ExternalId.Value);
                MultiModeContext.Synchronization.UpdatePortalUserPortals(contextId, context, externalId, a4PortalIds);

                var a4UserGroupIds = a4Groups.Where(g => a4User.GroupIds.Contains(g.Id) && g.ExternalId.HasValue).Select(g => g.ExternalId.Value);
                MultiModeContext.Synchronization.UpdatePortalUserGroups(contextId, context, externalId, a4UserGroupIds);
            }

            //Create A4 users that don't already exist
            a4Users = reportingFacade.GetUsers();
            // The users are read again just before this loop, so users linked in the first loop
            // are not created a second time.
            foreach (var ccUser in ccUsers)
            {
                if (!a4Users.Any(a => a.ExternalId == ccUser.Id))
                {
                    // Kept because ccUser.Id becomes the local id or 0, and the Command Center id
                    // is still needed to fetch this user's portals and groups.
                    var externalId = ccUser.Id;

                    var a4User = a4Users.FirstOrDefault(u => string.Equals(u.UserName?.Trim(), ccUser.UserName?.Trim(), StringComparison.InvariantCultureIgnoreCase));
                    ccUser.Id = a4User == null ? 0 : a4User.Id;

                    var userPortals = MultiModeContext.Synchronization.GetPortalUserPortals(contextId, context, externalId);
                    var userGroups = MultiModeContext.Synchronization.GetPortalUserGroups(contextId, context, externalId);

                    // Each reference becomes a local id or null. For example, CompanyId 9 becomes
                    // 3 when local company 3 has ExternalId 9, and becomes null when no local
                    // company is linked to 9.
                    ccUser.CompanyId = a4Companies.FirstOrDefault(c => c.ExternalId.HasValue && c.ExternalId == ccUser.CompanyId)?.Id;
                    // Portals and groups without a local counterpart are dropped.
                    ccUser.Portals = a4Portals.Where(p => p.ExternalId.HasValue && userPortals.Contains(p.ExternalId.Value)).Select(p => new PortalDTO { Id = p.Id }); ;
                    ccUser.DefaultPortalId = a4Portals.FirstOrDefault(p => p.ExternalId.HasValue && p.ExternalId == ccUser.DefaultPortalId)?.Id;

                    ccUser.GroupIds = a4Groups.Where(g => g.ExternalId.HasValue && userGroups.Contains(g.ExternalId.Value)).Select(g => g.Id);

                    var newExternalId = reportingFacade.CreateOrUpdateUser(ccUser);
                    reportingFacade.UpdateUserExternalId(newExternalId, externalId);
                }
            }
        }

        #endregion Reporting
    }
}
