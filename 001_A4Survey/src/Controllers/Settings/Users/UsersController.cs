/*
 * Actions for managing users, user groups, roles and their permissions. They behave in one of two
 * ways, chosen by the application-mode flags on the session. In SingleMode, feature checks go
 * through DataContext. In MultiMode, roles and features come from MultiModeContext, and local
 * groups are linked to roles through their ExternalId. GET actions build a view model, and POST
 * actions write through DataContext or MultiModeContext and then redisplay the same model, most of
 * them under CloseDialogFilter. The private guards CanModifyPermissions, ValidateGroupPermission
 * and ValidateRolePermission run before specific groups or roles are read or written, and throw
 * ApplicationException to stop the request. PermissionsEditor and UpdateItemPermissions write
 * group permissions and then clear PermissionCache for each member user.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;
using System.Web.Mvc;
using Evsano.API;
using Evsano.API.Client.DTO;
using Evsano.API.DTO;
using Evsano.API.DTO.Security;
using Evsano.API.Enums.Security;
using Evsano.API.Exceptions;
using Evsano.API.MultiMode;
using Evsano.Data;
using Evsano.Framework;
using Evsano.Model.EvsanoDatabase;
using Evsano.Resources;
using A4Survey.Filters;
using A4Survey.Helpers;
using A4Survey.Models;
using A4Survey.Results;
using Evsano.Framework.Configuration;
using Evsano.Framework.StateManagement;
using Evsano.Model.ClientDatabase;
using A4Survey.Areas.Settings.Models;
using Torrira.Diagnostic;
using Permission = Evsano.Data.Security.DTO.PermissionDTO;
using RoleDTO = Evsano.API.MultiMode.DTO.RoleDTO;
using RoleModel = A4Survey.Areas.Project.Models.RoleModel;
using Torrira.Util;
using A4Survey.StateManagement;

namespace A4Survey.Controllers.Settings.Users
{
    /// <summary>
    /// The class declares no fields. Every action reads the session and the data contexts afresh on
    /// each request, and each action carries its own permission filter.
    /// </summary>
    public class UsersController : Controller
    {
        #region Security methods
        /// <summary>
        /// Decides whether the current user may edit user and group permissions. In MultiMode the
        /// USM feature on the command-center security object decides. In SingleMode the
        /// ModifyUsersAndGroups feature for the session user decides. A session with neither flag
        /// gets false.
        /// </summary>
        private Boolean CanModifyPermissions()
        {
            var hasPermission = false;
            if (Context.Current.Session.HasFlag(ApplicationMode.MultiMode))
            {
                hasPermission = MultiModeContext.Current.Security.HasFeature(FeaturePermission.USM_CC_CAN_USE_USM);
            }
            else if (Context.Current.Session.HasFlag(ApplicationMode.SingleMode))
            {
                hasPermission = DataContext.Current.Security.HasPermission(Features.ModifyUsersAndGroups, Session.User.Id);
            }

            return hasPermission;
        }

        /// <summary>
        /// Loads the group by id and refuses system groups with a PermissionDenied
        /// ApplicationException. Note that the SingleMode test here reads the configured
        /// application mode, not the session flags.
        /// </summary>
        private void ValidateGroupPermission(Int32 groupId, Boolean validateAcuityFlag = false)
        {
            // && binds tighter than ||, so this reads IsSystemGroup || (validateAcuityFlag && not
            // SingleMode). With validateAcuityFlag false, only system groups are refused. With it
            // true, a configuration without the SingleMode flag also refuses every group.
            if (DataContext.Current.User.GetUserGroup(groupId).IsSystemGroup || validateAcuityFlag && !ConfigManager.ApplicationConfig.ApplicationMode.HasFlag(ApplicationMode.SingleMode))
            {
                throw new ApplicationException(ErrorMessages.PermissionDenied);
            }
        }

        /// <summary>
        /// Overload for a comma-separated list. Each piece is parsed and checked in order, so for
        /// "3,x,5" group 3 is checked, then Int32.Parse("x") throws FormatException before 5 is
        /// reached. The first system group ends the loop with PermissionDenied.
        /// </summary>
        private void ValidateGroupPermission(String groupIds)
        {
            groupIds.Split(',').ToList().ForEach(id =>
            {
                this.ValidateGroupPermission(Int32.Parse(id));
            });
        }

        /// <summary>
        /// Loads the role from MultiModeContext. It refuses a role whose Id is 0, and also a system
        /// role unless validateSystem is false. EditRoleGroups passes false so that system roles
        /// can still be opened there.
        /// </summary>
        private void ValidateRolePermission(Int32 roleId, Boolean validateSystem = true)
        {
            var role = MultiModeContext.Current.User.GetRole(roleId);
            if (role.Id == 0 || (validateSystem && role.IsSystemRole))
            {
                throw new ApplicationException(ErrorMessages.PermissionDenied);
            }
        }
        #endregion

        #region Index and properties

        /// <summary>
        /// Fills the four ViewData flags read by the Index view. In MultiMode each flag is true
        /// when CanModifyPermissions is true, and otherwise falls back to a specific permission. In
        /// SingleMode all four simply equal CanModifyPermissions.
        /// </summary>
        [A4Survey.Filters.UsersAndGroupsPermissionFilter(ObjectType.UserManagementGroup, ObjectPermission.View, Features.ViewUsersAndGroups)]
        public ActionResult Index()
        {
            var canEditPermissions = CanModifyPermissions();
            if (Context.Current.Session.HasFlag(ApplicationMode.MultiMode))
            {
                // The view-all check is made against the root node for the Users object type. The
                // create checks further down pass no context.
                var context = MultiModeContext.Current.Security.GetRootForObjectType(ObjectType.Users);
                ViewData["CanModifyPermissions"] = canEditPermissions;
                ViewData["CanViewAllUsers"] = canEditPermissions || MultiModeContext.Current.Security.HasPermission(context, ObjectType.Users, ObjectPermission.View);
                ViewData["CanCreateUsers"] = canEditPermissions || MultiModeContext.Current.Security.HasPermission(ObjectType.Users, ObjectPermission.Create);
                ViewData["CanCreateGroups"] = canEditPermissions || MultiModeContext.Current.Security.HasPermission(ObjectType.UserManagementGroup, ObjectPermission.Create);
            }
            else
            {
                ViewData["CanModifyPermissions"] = canEditPermissions;
                ViewData["CanViewAllUsers"] = canEditPermissions;
                ViewData["CanCreateUsers"] = canEditPermissions;
                ViewData["CanCreateGroups"] = canEditPermissions;
            }
            // True only when the session's MarketSight account id contains non-whitespace text.
            ViewData["HasMarketSight"] = !String.IsNullOrWhiteSpace(A4Survey.StateManagement.Context.Current.Session.MarketSight.AccountId);

            return View();
        }

        /// <summary>
        /// groupId 0 means a new group, and Roles is preselected from roleId: roleId 7 gives "7",
        /// and no roleId gives String.Empty. Any other id must first pass ValidateGroupPermission,
        /// so system groups are refused. The group's fields are then copied into the model.
        /// </summary>
        [A4Survey.Filters.UsersAndGroupsPermissionFilter(ObjectType.UserManagementGroup, ObjectPermission.View, Features.ViewUsersAndGroups)]
        public ActionResult GroupProperties(Int32? roleId, Int32 groupId = 0)
        {
            var model = new UserGroupModel();
            if (groupId == 0)
            {
                model.Roles = roleId.HasValue ? roleId.Value.ToString() : String.Empty;
            }
            else
            {
                ValidateGroupPermission(groupId);
                var userGroup = DataContext.Current.User.GetUserGroup(groupId);
                model.Id = userGroup.Id;
                model.Name = userGroup.Name;
                model.MfaActive = userGroup.MfaActive;
                model.IsSystemGroup = userGroup.IsSystemGroup;
                // Role ids are loaded only in MultiMode with the USM feature. They are looked up
                // by the group's ExternalId and joined as a list such as "2,5,9", which the POST
                // splits back into ids.
                if (Context.Current.Session.HasFlag(Evsano.Framework.ApplicationMode.MultiMode) && MultiModeContext.Current.Security.HasFeature(FeaturePermission.USM_CC_CAN_USE_USM))
                {
                    model.Roles = String.Join(",", MultiModeContext.Current.User.GetRoles(userGroup.ExternalId).Select(r => r.Id));
                }
                model.CreatedBy = userGroup.CreatedByName;
                // Creation and modification dates are stored in UTC and are shown converted to the
                // session time zone.
                model.CreatedOn = TimeZoneInfo.ConvertTimeFromUtc(userGroup.CreationDate, Session.TimeZone);
                // A group never modified since creation leaves ModifiedBy and ModifiedOn unset.
                // LastModificationDate.Value is only read inside this check.
                if (userGroup.LastModifiedBy.HasValue)
                {
                    model.ModifiedBy = userGroup.LastModifiedByName;
                    model.ModifiedOn = TimeZoneInfo.ConvertTimeFromUtc(userGroup.LastModificationDate.Value, Session.TimeZone);
                }
            }

            // When CanModifyPermissions is false, the Users Modify permission from
            // MultiModeContext decides CanModify.
            model.CanModify = this.CanModifyPermissions() || MultiModeContext.Current.Security.HasPermission(ObjectType.Users, ObjectPermission.Modify);
            model.CanViewRoles = Context.Current.Session.HasFlag(Evsano.Framework.ApplicationMode.MultiMode) && MultiModeContext.Current.Security.HasFeature(FeaturePermission.USM_CC_CAN_USE_USM);
            // MfaEnabled reflects MFA for the whole client. The group's own MfaActive flag is a
            // separate value.
            model.MfaEnabled = DataContext.System.IsClientMfaActive(Session.ClientId);

            return View(model);
        }

        /// <summary>
        /// An Id above 0 updates an existing group after the system-group guard, then reloads it so
        /// that ExternalId and IsSystemGroup are current. Any other Id creates a new group. An
        /// ApplicationException from either path, including PermissionDenied, becomes a model error
        /// on Name, and the same model is redisplayed.
        /// </summary>
        [HttpPost]
        [CloseDialogFilter]
        [A4Survey.Filters.UsersAndGroupsPermissionFilter(ObjectType.UserManagementGroup, ObjectPermission.Modify, Features.ModifyUsersAndGroups)]
        public ActionResult GroupProperties(UserGroupModel model)
        {
            try
            {
                if (ModelState.IsValid)
                {
                    UserGroupDTO userGroup;

                    if (model.Id > 0)
                    {
                        ValidateGroupPermission(model.Id);
                        DataContext.Current.User.UpdateUserGroup(model.Id, model.Name, Session.User.Id, model.MfaActive);
                        userGroup = DataContext.Current.User.GetUserGroup(model.Id);
                    }
                    else
                    {
                        userGroup = DataContext.Current.User.CreateUserGroup(model.Name, model.MfaActive, Session.User.Id);
                    }

                    // Role links are written only in MultiMode, and only for a group that has an
                    // ExternalId and is not a system group.
                    if (Context.Current.Session.HasFlag(Evsano.Framework.ApplicationMode.MultiMode) && userGroup.ExternalId.HasValue && !userGroup.IsSystemGroup)
                    {
                        // A null Roles value sends an empty set, which the update receives as no
                        // roles. "2,5" sends roles 2 and 5. A non-numeric entry throws
                        // FormatException, which the ApplicationException handler below does not
                        // catch.
                        var roles = model.Roles != null ? model.Roles.Split(',').Select(x => Int32.Parse(x)) : Enumerable.Empty<int>();
                        MultiModeContext.Current.User.UpdateGroupRoles(userGroup.ExternalId.Value, roles);
                    }
                }
            }
            catch (ApplicationException ex)
            {
                ModelState.AddModelError("Name", ex.Message);
            }
            return View(model);
        }

        /// <summary>
        /// Carries the selected user ids, comma-separated, into the dialog. The dialog supplies the
        /// group ids for the POST.
        /// </summary>
        [A4Survey.Filters.UsersAndGroupsPermissionFilter(ObjectType.UserManagementGroup, ObjectPermission.Modify, Features.ModifyUsersAndGroups)]
        public ActionResult AddUsersToGroups(string userIds)
        {
            var model = new GroupsUsersModel
            {
                UserIds = userIds
            };
            return View(model);
        }
        /// <summary>
        /// Adds every selected user to every selected group. For users "1,2" and groups "10,11",
        /// AddUserToGroup runs four times: (1,10), (1,11), (2,10), (2,11). CreateUserStrata then
        /// runs once for all the users.
        /// </summary>
        [HttpPost]
        [CloseDialogFilter]
        [A4Survey.Filters.UsersAndGroupsPermissionFilter(ObjectType.UserManagementGroup, ObjectPermission.Modify, Features.ModifyUsersAndGroups)]
        public ActionResult AddUsersToGroups(GroupsUsersModel model)
        {
            if (ModelState.IsValid)
            {
                // Both id lists are lazy LINQ queries. groupIds is re-split and re-parsed for
                // every user, and userIds is enumerated again when passed to CreateUserStrata.
                var groupIds = model.GroupIds.Split(',').Select(g => Int32.Parse(g));
                var userIds = model.UserIds.Split(',').Select(u => Int32.Parse(u));
                foreach (var userId in userIds)
                {
                    foreach (var groupId in groupIds)
                    {
                        DataContext.Current.User.AddUserToGroup(userId, groupId);
                    }
                }
                DataContext.Current.User.CreateUserStrata(Session.User.Id, userIds);
            }
            return View(model);
        }

        /// <summary>
        /// System groups are refused before anything is loaded. The model gets every stored
        /// permission row for the group, the isGroup flag, and CanModify taken from
        /// CanModifyPermissions.
        /// </summary>
        [ApplicationFeatureFilter(FeaturePermission.USM_CC_CAN_USE_USM, Features.ViewUsersAndGroups)]
        public ActionResult PermissionsEditor(Int32 groupId, String name, Boolean isGroup = false)
        {
            ValidateGroupPermission(groupId);
            var model = new PermissionsModel(groupId, name, DataContext.Current.Security.GetPermissions(groupId), isGroup)
            {
                CanModify = CanModifyPermissions()
            };
            return View(model);
        }

        /// <summary>
        /// Writes one allowed/denied pair per object type, all with a null object id, so these are
        /// group-wide settings rather than settings for a specific item. The system-group guard
        /// runs first, so nothing is written for a system group.
        /// </summary>
        [HttpPost]
        [CloseDialogFilter]
        [A4Survey.Filters.ApplicationFeatureFilter(FeaturePermission.USM_CC_CAN_USE_USM, Features.ModifyUsersAndGroups)]
        public ActionResult PermissionsEditor(PermissionsModel model)
        {
            ValidateGroupPermission(model.UserGroupId);
            DataContext.Current.Security.SetPermission(model.UserGroupId, Evsano.API.Enums.Security.ObjectTypes.Feature, null, model.FeatureAllowed, model.FeatureDenied);
            DataContext.Current.Security.SetPermission(model.UserGroupId, Evsano.API.Enums.Security.ObjectTypes.Library, null, model.LibraryPermissions.Allowed, model.LibraryPermissions.Denied);
            DataContext.Current.Security.SetPermission(model.UserGroupId, Evsano.API.Enums.Security.ObjectTypes.Survey, null, model.SurveyPermissions.Allowed, model.SurveyPermissions.Denied);
            DataContext.Current.Security.SetPermission(model.UserGroupId, Evsano.API.Enums.Security.ObjectTypes.Report, null, model.ReportPermissions.Allowed, model.ReportPermissions.Denied);
            DataContext.Current.Security.SetPermission(model.UserGroupId, Evsano.API.Enums.Security.ObjectTypes.Report, null, model.ReportPermissions.Allowed, model.ReportPermissions.Denied);
            DataContext.Current.Security.SetPermission(model.UserGroupId, Evsano.API.Enums.Security.ObjectTypes.Panel, null, model.PanelAllowed, model.PanelDenied);
            DataContext.Current.Security.SetPermission(model.UserGroupId, Evsano.API.Enums.Security.ObjectTypes.AdvancedAnalytics, null, model.AdvancedAnalyticsPermissions.Allowed, model.AdvancedAnalyticsPermissions.Denied);
            var users = DataContext.Current.User.GetUsers(model.UserGroupId, false, false, false);
            // Each member user's cached permissions are cleared. Without this step, values already
            // held in PermissionCache for those users would stay in use after the change.
            foreach (var userId in users.Select(x => x.Id))
            {
                PermissionCache.ClearUserPermissions(userId);
            }
            return View(model);
        }

        /// <summary>
        /// On-premises installs (IsSaaS false) show Active Directory settings from the client
        /// record. In SaaS the EnableMfa client setting decides: when it is off, CloseDialog is set
        /// and no settings are shown; when it is on, MFA settings are copied from the client, with
        /// apply-to-all and enabled forced to true.
        /// </summary>
        [ApplicationFeatureFilter(FeaturePermission.USM_CC_CAN_USE_USM, Features.ViewUsersAndGroups)]
        public ActionResult AuthenticationSettings()
        {
            var model = new AuthenticationSettingsModel
            {
                IsSaaS = ConfigManager.ApplicationConfig.IsSaaS
            };

            var client = DataContext.System.GetClient(Session.ClientId, false);

            if (!model.IsSaaS)
            {
                model.UseADAuthentication = client.UseADAuthentication;
                model.ADDomain = client.ADDomain;
            }
            else
            {
                var saasFlag = DataContext.Current.Configuration.GetClientSetting(FeatureToggleKey.EnableMfa.ToString(), false);
                if (!saasFlag)
                {
                    ViewBag.CloseDialog = true;
                }
                else
                {
                    model.CanModify = this.CanModifyPermissions() || MultiModeContext.Current.Security.HasPermission(ObjectType.Users, ObjectPermission.Modify);
                    model.MfaSettings = new Evsano.API.DTO.Security.MfaSettings
                    {
                        MfaActive = client.MfaActive,
                        MfaTokenLifespanMinutes = client.MfaTokenLifespanMinutes,
                        MfaApplyToAllUserGroups = true,
                        MfaEnabled = true,
                        MfaSenderEmailAddress = client.MfaSenderEmailAddress,
                        MfaSenderName = client.MfaSenderName
                    };
                    // The stored outgoing mail configuration id is put on the model only when a
                    // configuration with that id is found for this client. Otherwise the model's
                    // id stays unset.
                    if (client.MfaOutgoingMailConfigurationId.HasValue)
                    {
                        var mailconfig = DataContext.System.GetOutgoingMailConfigurationForClient(client.Id, client.MfaOutgoingMailConfigurationId.Value);
                        if (mailconfig != null)
                        {
                            model.MfaSettings.MfaOutgoingMailConfigurationId = mailconfig.Id;
                        }
                    }
                }
            }

            return View(model);
        }

        /// <summary>
        /// Saves the AD settings and the MFA settings in one call. An InvalidDomainException is
        /// shown against ADDomain and the model is redisplayed. Other exceptions are not caught
        /// here.
        /// </summary>
        [HttpPost]
        [CloseDialogFilter]
        [ApplicationFeatureFilter(FeaturePermission.USM_CC_CAN_USE_USM, Features.ModifyUsersAndGroups)]
        public ActionResult AuthenticationSettings(AuthenticationSettingsModel model)
        {
            try
            {
                if (ModelState.IsValid)
                {
                    DataContext.System.UpdateClientAuthenticationSettings(Session.ClientId, Session.User.Id, model.UseADAuthentication, model.ADDomain, true, model.MfaSettings);
                }
            }
            catch (InvalidDomainException ex)
            {
                ModelState.AddModelError("ADDomain", ex.Message);
            }
            return View(model);
        }

        [ApplicationFeatureFilter(FeaturePermission.USM_CC_CAN_USE_USM, Features.ViewUsersAndGroups)]
        public ActionResult PasswordPolicy()
        {
            // The model takes its current policy values from the client record.
            var model = new PasswordPolicyModel(DataContext.System.GetClient(Session.ClientId, true));
            return View(model);
        }

        [HttpPost]
        [CloseDialogFilter]
        [ApplicationFeatureFilter(FeaturePermission.USM_CC_CAN_USE_USM, Features.ModifyUsersAndGroups)]
        public ActionResult PasswordPolicy(PasswordPolicyModel model)
        {
            // Invalid model state skips the save and redisplays the values as entered. Otherwise
            // every policy field is passed, together with whether the session is in MultiMode.
            if (ModelState.IsValid)
            {
                DataContext.System.UpdatePasswordPolicy(Session.ClientId, Context.Current.Session.HasFlag(Evsano.Framework.ApplicationMode.MultiMode),
                    model.PasswordMinLength, model.PasswordContainsDigitsAndLetters, model.PasswordContainUpperAndLowerCase, model.PasswordLifeLength,
                    model.EnforcePasswordHistory, model.MinimumPasswordAge, model.PasswordChangeAfterCreation, model.MaxLoginAttempts, model.LockedOutPeriod);
            }
            return View(model);
        }

        /// <summary>
        /// A user id that does not resolve leaves UserId and UserName at their defaults, and the
        /// view still renders.
        /// </summary>
        public ActionResult Surveys(Int32 userId)
        {
            var user = DataContext.Current.User.GetUser(userId);
            var model = new UserSurveysModel();
            if (user != null)
            {
                model.UserId = user.Id;
                model.UserName = user.UserName;
            }

            return View(model);
        }

        public JsonNetGridActionResult GetSurveys(DataTableParamsDTO tableParams, Int32 userId)
        {
            return new JsonNetGridActionResult(DataContext.Current.User.GetSurveys(tableParams, userId), true, "g");
        }

        /// <summary>
        /// Removes users one at a time. A failure part way through leaves the earlier removals in
        /// place, is logged, and is rethrown as an ApplicationException that carries only the
        /// message.
        /// </summary>
        [A4Survey.Filters.UsersAndGroupsPermissionFilter(ObjectType.UserManagementGroup, ObjectPermission.Modify, Features.ModifyUsersAndGroups)]
        public JsonNetActionResult RemoveUsersFromGroup(Int32 groupId, Int32[] userIds)
        {
            try
            {
                foreach (var id in userIds)
                {
                    DataContext.Current.User.RemoveUserFromGroup(id, groupId);
                }
                return new JsonNetSuccessActionResult("");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw new ApplicationException(ex.Message);
            }
        }

        /// <summary>
        /// Activates all the ids in one call, passing the session user id. It is guarded by the
        /// Users Delete permission, the same as deletion.
        /// </summary>
        [A4Survey.Filters.UsersAndGroupsPermissionFilter(ObjectType.Users, ObjectPermission.Delete, Features.ModifyUsersAndGroups)]
        public JsonNetActionResult ActivateUsers(Int32[] ids)
        {
            try
            {
                DataContext.Current.User.UpdateUsersStatus(ids, true, Session.User.Id);
                return new JsonNetSuccessActionResult("");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw new ApplicationException(ex.Message);
            }
        }

        /// <summary>
        /// Mirror of ActivateUsers with false as the status. It has the same filter and the same
        /// error handling.
        /// </summary>
        [A4Survey.Filters.UsersAndGroupsPermissionFilter(ObjectType.Users, ObjectPermission.Delete, Features.ModifyUsersAndGroups)]
        public JsonNetActionResult DeactivateUsers(Int32[] ids)
        {
            try
            {
                DataContext.Current.User.UpdateUsersStatus(ids, false, Session.User.Id);
                return new JsonNetSuccessActionResult("");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw new ApplicationException(ex.Message);
            }
        }

        /// <summary>
        /// Deletes users one at a time, with true as the second argument. The first failure stops
        /// the loop, and the users deleted before it stay deleted.
        /// </summary>
        [A4Survey.Filters.UsersAndGroupsPermissionFilter(ObjectType.Users, ObjectPermission.Delete, Features.ModifyUsersAndGroups)]
        public JsonNetActionResult DeleteUsers(Int32[] ids)
        {
            try
            {
                foreach (var id in ids)
                {
                    DataContext.Current.User.DeleteUser(id, true);
                }
                return new JsonNetSuccessActionResult("");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw new ApplicationException(ex.Message);
            }
        }

        [A4Survey.Filters.UsersAndGroupsPermissionFilter(ObjectType.Users, ObjectPermission.Create, Features.ModifyUsersAndGroups)]
        public ActionResult ImportUsers(String groupIds)
        {
            // Opens the upload dialog for a csv file. groupIds is carried through so that the
            // imported users can be added to those groups.
            return View(new ImportFileModel("csv", groupIds));
        }

        [HttpPost]
        [A4Survey.Filters.UsersAndGroupsPermissionFilter(ObjectType.Users, ObjectPermission.Create, Features.ModifyUsersAndGroups)]
        public ActionResult ImportUsers(ImportFileModel model)
        {
            if (ModelState.IsValid)
            {
                try
                {
                    Dictionary<String, String> results = new Dictionary<String, String>();
                    String[] groupIds = new String[] { };

                    if (!String.IsNullOrWhiteSpace(model.GroupIds))
                    {
                        groupIds = model.GroupIds.Split(',');
                    }

                    // results is passed by ref because the helper may replace it with the CSV
                    // reader's own error dictionary.
                    if (this.ImportUsers(model.File.InputStream, ref results, groupIds, Session.User.Id))
                    {
                        ViewBag.CloseDialog = true;
                    }
                    else
                    {
                        // The dictionary holds one entry per processed row. Entries with a message
                        // become lines such as "<br/>user1: message". Entries with an empty
                        // message add to errorCount, and that count is formatted into
                        // ImportUserCompletedWithErrors.
                        var errorCount = 0;
                        var cErrorDetails = new StringBuilder();
                        foreach (var item in results.Keys)
                        {
                            var errorDetail = results[item];
                            if (!String.IsNullOrWhiteSpace(errorDetail))
                                cErrorDetails.AppendLine("<br/>" + item + ": " + errorDetail);
                            else
                                errorCount++;
                        }
                        // The combined summary text is HTML-decoded before it is put on the model.
                        model.ImportSummary = WebUtility.HtmlDecode(String.Format(ErrorMessages.ImportUserCompletedWithErrors, errorCount) + " " + cErrorDetails.ToString());
                    }
                }
                catch (ApplicationException ex)
                {
                    ModelState.AddModelError("File", ex.Message);
                }
            }

            return View(model);
        }

        /// <summary>
        /// Reads the CSV, passing "username" in the reader's column list, with validators for the
        /// email, time zone and language columns. Any reader error ends the import before a single
        /// user is created and returns the reader's errors. Otherwise each row is created
        /// independently. A failed row records its message under that user name and sets the result
        /// to false, but later rows still run. The result is true only when every row succeeded.
        /// </summary>
        private Boolean ImportUsers(Stream csvFileContent, ref Dictionary<String, String> results, String[] groupIds, Int32 createdByUserId)
        {
            Logger.Trace("ImportUsers");
            Boolean retVal = true;

            var validators = new Dictionary<String, CsvColumnValidator>();
            validators.Add("EMAILADDRESS", new EmailColumnValidator());
            validators.Add("TIMEZONE", new TimeZoneColumnValidator());
            validators.Add("LANGUAGE", new LanguageColumnValidator());

            CsvReader csvReader = new CsvReader(csvFileContent, ',', new[] { "username" }, validators);
            DataTable userData = csvReader.GetCsvData(false);
            if (csvReader.Errors.Count > 0)
            {
                results = csvReader.Errors;
                retVal = false;
            }
            else
            {
                // Absent optional columns are added as string columns, so every later dr[...]
                // lookup finds its column. The cells of an added column hold DBNull, and DBNull's
                // ToString gives an empty string.
                if (!userData.Columns.Contains("Password"))
                    userData.Columns.Add("Password", Type.GetType("System.String"));
                if (!userData.Columns.Contains("EmailAddress"))
                    userData.Columns.Add("EmailAddress", Type.GetType("System.String"));
                if (!userData.Columns.Contains("FirstName"))
                    userData.Columns.Add("FirstName", Type.GetType("System.String"));
                if (!userData.Columns.Contains("LastName"))
                    userData.Columns.Add("LastName", Type.GetType("System.String"));
                if (!userData.Columns.Contains("Title"))
                    userData.Columns.Add("Title", Type.GetType("System.String"));
                if (!userData.Columns.Contains("Language"))
                    userData.Columns.Add("Language", Type.GetType("System.String"));
                if (!userData.Columns.Contains("TimeZone"))
                    userData.Columns.Add("TimeZone", Type.GetType("System.String"));
                if (!userData.Columns.Contains("Description"))
                    userData.Columns.Add("Description", Type.GetType("System.String"));
                if (!userData.Columns.Contains("Status"))
                    userData.Columns.Add("Status", Type.GetType("System.String"));
                if (!userData.Columns.Contains("RemoteAgentPhoneNumber"))
                    userData.Columns.Add("RemoteAgentPhoneNumber", Type.GetType("System.String"));
                if (!userData.Columns.Contains("Trusted"))
                    userData.Columns.Add("Trusted", Type.GetType("System.String"));

                try
                {
                    // The client is loaded once, outside the row loop. If that call fails, the
                    // outer handler records the message under key "0" and no rows are processed.
                    var client = DataContext.System.GetClient(Session.ClientId, true);

                    foreach (DataRow dr in userData.Rows)
                    {
                        try
                        {
                            // Status defaults to active when it is missing or blank. Any other
                            // non-blank text except "active" (in any case) makes the user
                            // inactive, so "Inactive" and "disabled" both give false.
                            var active = dr["Status"] != DBNull.Value && !String.IsNullOrWhiteSpace((String)dr["Status"]) ? dr["Status"].ToString().Equals("active", StringComparison.OrdinalIgnoreCase) : true;
                            // isTursted is true only for a non-SaaS client that uses AD
                            // authentication, and only when Trusted holds "true" (in any case) or
                            // "1". The ternary gives false whenever a precondition fails, so "yes"
                            // also gives false.
                            var isTursted = !ConfigManager.ApplicationConfig.IsSaaS && client.UseADAuthentication && dr["Trusted"] != DBNull.Value && !String.IsNullOrWhiteSpace((String)dr["Trusted"]) ? dr["Trusted"].ToString().Equals("true", StringComparison.OrdinalIgnoreCase) || dr["Trusted"].ToString() == "1" : false;
                            // Password rules are checked only for a non-blank password on an
                            // untrusted user, and only when the client has password policies and
                            // does not force a change at creation. The messages are joined with
                            // commas and thrown, so the row's catch records them.
                            if (!String.IsNullOrWhiteSpace(dr["Password"].ToString()) && !isTursted && client.HasPasswordPolicies && !client.MustChangePasswordOnCreate)
                            {
                                var errors = DataContext.System.GetPasswordFormattingErrorMessages(client, dr["UserName"].ToString(), dr["Password"].ToString());
                                if (errors.Count() > 0)
                                    throw new Exception(String.Join(",", errors));
                            }
                            String phoneNumber = dr["RemoteAgentPhoneNumber"].ToString();

                            // Splits the number on spaces, hyphens and dots and rejoins the
                            // pieces, so "555-123 4567" becomes "5551234567". A value that yields
                            // one piece keeps its original text, so " 555" keeps its leading
                            // space. Other characters, such as parentheses, remain.
                            var digits = phoneNumber.Split(" -.".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                            if (digits.Length > 1)
                            {
                                phoneNumber = digits.Aggregate(String.Empty, (_current, _t) => _current + _t);
                            }
                            // A blank Language or TimeZone falls back to the importing session's
                            // language and time zone id. MustChangePasswordOnCreate is passed
                            // through from the client.
                            var userId = DataContext.Current.User.CreateUser(dr["UserName"].ToString(), dr["EmailAddress"].ToString(), dr["Password"].ToString(), dr["Title"].ToString(), dr["FirstName"].ToString(), dr["LastName"].ToString(), dr["Description"].ToString(),
                                dr["Language"] != DBNull.Value && !String.IsNullOrWhiteSpace((String)dr["Language"]) ? (String)dr["Language"] : Session.Language,
                                dr["TimeZone"] != DBNull.Value && !String.IsNullOrWhiteSpace((String)dr["TimeZone"]) ? (String)dr["TimeZone"] : Session.TimeZone.Id,
                                active, createdByUserId, isTursted, client.MustChangePasswordOnCreate, false, phoneNumber);

                            if (groupIds.Any())
                            {
                                foreach (String sgId in groupIds)
                                {
                                    Int32 groupId = 0;
                                    // Group ids that fail to parse, or that are not positive, are
                                    // skipped without failing the row.
                                    if (Int32.TryParse(sgId, out groupId)
                                        && groupId > 0)
                                    {
                                        DataContext.Current.User.AddUserToGroup(userId: userId, groupId: groupId);
                                    }
                                }
                            }
                            // results is keyed by user name. A second row with the same name makes
                            // Add throw ArgumentException, either here or in the catch below. That
                            // exception reaches the outer handler, is recorded under key "0", and
                            // stops processing of the remaining rows.
                            results.Add(dr["UserName"].ToString(), "");

                        }
                        catch (Exception ex)
                        {
                            results.Add(dr["UserName"].ToString(), ex.Message);
                            retVal = false;
                        }
                    }
                }
                catch (Exception ex)
                {
                    results.Add("0", ex.Message);
                    retVal = false;
                }
            }

            return retVal;
        }

        [A4Survey.Filters.UsersAndGroupsPermissionFilter(ObjectType.UserManagementGroup, ObjectPermission.View, Features.ViewUsersAndGroups)]
        public JsonNetActionResult LoadGroupPermissions(Int32 groupId)
        {
            // Renders the _GroupPermissionsPanel partial to a string from the group's stored
            // permissions and returns it inside JSON.
            var model = new PermissionsModel(groupId, String.Empty, DataContext.Current.Security.GetPermissions(groupId), false);
            return new JsonNetActionResult(AjaxHelpers.RenderRazorViewToString(this.ControllerContext, "_GroupPermissionsPanel", model));
        }

        [A4Survey.Filters.UsersAndGroupsPermissionFilter(ObjectType.UserManagementGroup, ObjectPermission.Modify, Features.ModifyUsersAndGroups)]
        public ActionResult EditGroupUsers(Int32 groupId)
        {
            // Preloads the member ids as a comma list such as "4,8,15". UpdateGroupUsers later
            // receives the edited list.
            var userGroup = DataContext.Current.User.GetUserGroup(groupId);
            var model = new GroupUsersModel
            {
                GroupId = groupId,
                GroupName = userGroup.Name,
                UserIds = String.Join(",", userGroup.Users.Select(x => x.Id))
            };
            return View(model);
        }

        [A4Survey.Filters.UsersAndGroupsPermissionFilter(ObjectType.UserManagementGroup, ObjectPermission.Modify, Features.ModifyUsersAndGroups)]
        public JsonNetActionResult UpdateGroupUsers(Int32 groupId, String userIds)
        {
            // A null or empty string sends an empty set. ToArray parses the list once, so both
            // calls see the same ids and a bad id throws before anything is written.
            var ids = String.IsNullOrEmpty(userIds) ? Enumerable.Empty<Int32>() : userIds.Split(',').Select(str => Int32.Parse(str)).ToArray();
            DataContext.Current.User.UpdateGroupUsers(groupId, ids);
            DataContext.Current.User.CreateUserStrata(Session.User.Id, ids);
            return new JsonNetActionResult(new { success = true });
        }

        [A4Survey.Filters.UsersAndGroupsPermissionFilter(ObjectType.UserManagementGroup, ObjectPermission.View, Features.ViewUsersAndGroups)]
        public JsonNetActionResult GetUserGroups(Boolean hasUsersOnly = false)
        {
            var isMultiMode = Context.Current.Session.HasFlag(Evsano.Framework.ApplicationMode.MultiMode);
            return new JsonNetActionResult(DataContext.Current.User.GetUserGroups(Session.User.Id, isMultiMode, null, hasUsersOnly));
        }

        [A4Survey.Filters.UsersAndGroupsPermissionFilter(ObjectType.UserManagementGroup, ObjectPermission.View, Features.ViewUsersAndGroups)]
        public JsonNetGridActionResult GetUsers(DataTableParamsDTO tableParams, Int32? groupId = null, Boolean unassigned = false, Boolean sysadmins = false)
        {
            var isMultiMode = Context.Current.Session.HasFlag(Evsano.Framework.ApplicationMode.MultiMode);
            DataTableResultDTO result;
            // System administrators come from MultiModeContext only when three things hold: the
            // session is in MultiMode, sysadmins is requested, and the command-center user is a
            // sysadmin. Any other request, including sysadmins=true from a non-sysadmin, gets the
            // normal user list, with groupId and unassigned passed through.
            if (isMultiMode && sysadmins && Context.Session.CommandCenterUser.IsSysAdmin)
            {
                result = MultiModeContext.System.GetSysAdmins(tableParams);
            }
            else
            {
                result = DataContext.Current.User.GetUsers(Session.User.Id, isMultiMode, tableParams, groupId, unassigned);
            }
            return new JsonNetGridActionResult(result);
        }

        [MultiModeFeatureFilter(FeaturePermission.USM_CC_CAN_USE_USM)]
        public ActionResult EditSysAdmin(Int32 userId)
        {
            // A userId of 0 or below opens an empty sysadmin for creation. Any other id loads the
            // user from MultiModeContext.
            var user = userId > 0 ? MultiModeContext.Current.User.GetUser(userId) : new Evsano.API.MultiMode.DTO.UserDTO();
            var model = new UserSettingsEditorModel(user, Session.Language);
            return View(model);
        }

        [HttpPost]
        [MultiModeFeatureFilter(FeaturePermission.USM_CC_CAN_USE_USM)]
        public ActionResult EditSysAdmin(UserSettingsEditorModel model)
        {
            if (ModelState.IsValid)
            {
                // The password is encrypted for the command center before it is sent, and
                // PasswordNeverExpires is always true for these accounts.
                var user = new Evsano.API.MultiMode.DTO.UserDTO
                {
                    Id = model.Id,
                    UserName = model.Username,
                    Firstname = model.FirstName,
                    Lastname = model.LastName,
                    Email = model.Email,
                    Title = model.Title,
                    Description = model.Description,
                    Language = model.Language,
                    TimeZoneName = model.TimeZone,
                    Password = Encrypter.EncryptForCommandCenter(model.Password),
                    Active = model.Active,
                    PasswordNeverExpires = true
                };

                // Id 0 creates the sysadmin with the session user passed as creator. Any other Id
                // updates. CloseDialog is set only after a valid save, and exceptions from these
                // calls are not caught here.
                if (model.Id == 0)
                {
                    MultiModeContext.System.CreateSysAdmin(user, Session.User.Id);
                }
                else
                {
                    MultiModeContext.System.UpdateSysAdmin(user);
                }
                ViewBag.CloseDialog = true;
            }
            return View(model);
        }

        [MultiModeFeatureFilter(FeaturePermission.USM_CC_CAN_USE_USM)]
        public ActionResult Groups()
        {
            return View();
        }

        [MultiModeFeatureFilter(FeaturePermission.USM_CC_CAN_USE_USM)]
        public ActionResult RoleProperties(Int32 roleId = 0)
        {
            var model = new RoleModel();
            // A positive roleId must pass ValidateRolePermission, so system roles are refused.
            // roleId 0 opens an empty form for a new role.
            if (roleId > 0)
            {
                ValidateRolePermission(roleId);
                var role = MultiModeContext.Current.User.GetRole(roleId);
                model.Id = role.Id;
                model.Name = role.Name;
            }

            return View(model);
        }

        [HttpPost]
        [CloseDialogFilter]
        [MultiModeFeatureFilter(FeaturePermission.USM_CC_CAN_USE_USM)]
        public ActionResult RoleProperties(RoleModel model)
        {
            if (ModelState.IsValid)
            {
                if (MultiModeContext.Current.User.IsRoleNameUnique(model.Name))
                {
                    ModelState.AddModelError("Name", ErrorMessages.DuplicateRoleName);
                    return View(model);
                }

                // A positive Id updates the role after the role guard. Any other Id creates a new
                // role from the name alone.
                if (model.Id > 0)
                {
                    ValidateRolePermission(model.Id);
                    MultiModeContext.Current.User.UpdateRole(new RoleDTO { Id = model.Id, Name = model.Name });
                }
                else
                {
                    MultiModeContext.Current.User.CreateRole(new RoleDTO { Name = model.Name });
                }
            }
            return View(model);
        }

        [MultiModeFeatureFilter(FeaturePermission.USM_CC_CAN_USE_USM)]
        public JsonNetActionResult GetRoles()
        {
            return new JsonNetActionResult(MultiModeContext.Current.User.GetRoles());
        }

        [MultiModeFeatureFilter(FeaturePermission.USM_CC_CAN_USE_USM)]
        public JsonNetGridActionResult GetGroups(DataTableParamsDTO tableParams, Int32? roleId = null)
        {
            IEnumerable<Int32> groupIds = null;
            var isMultiMode = Context.Current.Session.HasFlag(Evsano.Framework.ApplicationMode.MultiMode);
            // With a roleId, only the groups linked to that role are requested. The id selection
            // is lazy and is evaluated by GetUserGroups. Without a roleId, null is passed.
            if (roleId != null)
            {
                groupIds = MultiModeContext.Current.User.GetRoleGroups(roleId.Value).Select(g => g.Id);
            }
            return new JsonNetGridActionResult(DataContext.Current.User.GetUserGroups(Session.User.Id, isMultiMode, tableParams, groupIds));
        }

        [A4Survey.Filters.UsersAndGroupsPermissionFilter(ObjectType.UserManagementGroup, ObjectPermission.Modify, Features.ModifyUsersAndGroups)]
        public JsonNetActionResult CopyGroup(Int32 groupId, String name)
        {
            try
            {
                // The new name is Labels.CopyOf formatted with the given name. success is true
                // when CopyUserGroup returns non-zero, and newName is returned in either case.
                var copyName = String.Format(Labels.CopyOf, name);
                var isMultiMode = Context.Current.Session.HasFlag(Evsano.Framework.ApplicationMode.MultiMode);
                return new JsonNetActionResult(new { success = DataContext.Current.User.CopyUserGroup(copyName, groupId, Session.User.Id, isMultiMode) != 0, newName = copyName });
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw new ApplicationException(ex.Message);
            }
        }

        [A4Survey.Filters.UsersAndGroupsPermissionFilter(ObjectType.UserManagementGroup, ObjectPermission.Modify, Features.ModifyUsersAndGroups)]
        public JsonNetActionResult DeleteGroup(Int32 groupId)
        {
            try
            {
                // Errors are logged and rethrown as an ApplicationException that carries only the
                // message.
                DataContext.Current.User.DeleteUserGroup(groupId);
                return new JsonNetSuccessActionResult("");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw new ApplicationException(ex.Message);
            }
        }

        [MultiModeFeatureFilter(FeaturePermission.USM_CC_CAN_USE_USM)]
        public JsonNetActionResult DeleteGroups(Int32[] groupIds)
        {
            try
            {
                // Deletes groups in order. A failure stops the loop, and the groups deleted before
                // it stay deleted.
                foreach (var id in groupIds)
                {
                    DataContext.Current.User.DeleteUserGroup(id);
                }
                return new JsonNetSuccessActionResult("");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw new ApplicationException(ex.Message);
            }
        }

        [MultiModeFeatureFilter(FeaturePermission.USM_CC_CAN_USE_USM)]
        public JsonNetActionResult CopyRole(Int32 sourceRoleId, String name)
        {
            // The source role must pass the guard, so it cannot be a system role or resolve to Id
            // 0. The copy's name is built from Labels.CopyOf, and when IsRoleNameUnique returns
            // true the copy is refused with DuplicateRoleName. Exceptions here are not logged.
            ValidateRolePermission(sourceRoleId);
            var roleName = String.Format(Labels.CopyOf, name);

            if (MultiModeContext.Current.User.IsRoleNameUnique(roleName))
            {
                throw new ApplicationException(ErrorMessages.DuplicateRoleName);
            }

            MultiModeContext.Current.User.CopyRole(sourceRoleId, new RoleDTO { Name = roleName });
            return new JsonNetActionResult(new { success = true, newName = roleName });
        }

        [MultiModeFeatureFilter(FeaturePermission.USM_CC_CAN_USE_USM)]
        public JsonNetActionResult DeleteRoles(Int32[] itemIds)
        {
            try
            {
                foreach (var id in itemIds)
                {
                    // Each role is validated just before its own deletion. A system role in the
                    // middle of the list stops the loop after the earlier roles are already
                    // deleted, and the PermissionDenied is logged and rethrown.
                    ValidateRolePermission(id);
                    MultiModeContext.Current.User.DeleteRole(id);
                }
                return new JsonNetSuccessActionResult("");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw new ApplicationException(ex.Message);
            }
        }

        [MultiModeFeatureFilter(FeaturePermission.USM_CC_CAN_USE_USM)]
        public ActionResult AddGroupsToRoles(string groupIds)
        {
            // Every listed group must pass the system-group guard before the dialog opens.
            ValidateGroupPermission(groupIds);
            var model = new RolesGroupsModel
            {
                GroupIds = groupIds
            };
            return View(model);
        }

        [HttpPost]
        [CloseDialogFilter]
        [MultiModeFeatureFilter(FeaturePermission.USM_CC_CAN_USE_USM)]
        public ActionResult AddGroupsToRoles(RolesGroupsModel model)
        {
            // The guard runs before the ModelState check, so a system group is refused even when
            // the input is invalid.
            ValidateGroupPermission(model.GroupIds);
            if (ModelState.IsValid)
            {
                // Every role is added to each group that has an ExternalId, and groups without one
                // are skipped. roleIds is lazy, so it is re-parsed for every group.
                var groupIds = model.GroupIds.Split(',').Select(g => Int32.Parse(g));
                var roleIds = model.RoleIds.Split(',').Select(g => Int32.Parse(g));
                foreach (var groupId in groupIds)
                {
                    var group = DataContext.Current.User.GetUserGroup(groupId);
                    if (group.ExternalId.HasValue)
                    {
                        MultiModeContext.Current.User.AddRolesToGroup(group.ExternalId.Value, roleIds);
                    }
                }
            }
            return View(model);
        }

        [MultiModeFeatureFilter(FeaturePermission.USM_CC_CAN_USE_USM)]
        public JsonNetActionResult RemoveGroupsFromRole(Int32 roleId, Int32[] groupIds)
        {
            try
            {
                foreach (var id in groupIds)
                {
                    var group = DataContext.Current.User.GetUserGroup(id);
                    // Groups without an ExternalId are skipped, because role links are made
                    // through the external id.
                    if (group.ExternalId.HasValue)
                    {
                        MultiModeContext.Current.User.RemoveRoleFromGroup(group.ExternalId.Value, roleId);
                    }
                }
                return new JsonNetSuccessActionResult("");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw new ApplicationException(ex.Message);
            }
        }

        [MultiModeFeatureFilter(FeaturePermission.USM_CC_CAN_USE_USM)]
        public ActionResult EditRoleGroups(Int32 roleId)
        {
            // validateSystem is false here, so system roles can be opened. IsSystemRole is passed
            // on to the view.
            ValidateRolePermission(roleId, false);
            var role = MultiModeContext.Current.User.GetRole(roleId);
            // The role's linked ids are resolved through GetUserGroups, and the ids of the groups
            // it returns are joined into the comma list.
            var ids = MultiModeContext.Current.User.GetRoleGroups(roleId).Select(x => x.Id);
            var isMultiMode = Context.Current.Session.HasFlag(Evsano.Framework.ApplicationMode.MultiMode);
            var model = new RoleGroupsModel
            {
                RoleId = roleId,
                RoleName = role.Name,
                IsSystemRole = role.IsSystemRole,
                GroupIds = String.Join(",", DataContext.Current.User.GetUserGroups(Session.User.Id, isMultiMode, ids).Select(g => g.Id))
            };
            return View(model);
        }

        [MultiModeFeatureFilter(FeaturePermission.USM_CC_CAN_USE_USM)]
        public JsonNetActionResult UpdateRoleGroups(Int32 roleId, String groupIds)
        {
            // A null or empty string gives an empty set.
            var groups = String.IsNullOrEmpty(groupIds) ? Enumerable.Empty<Int32>() : groupIds.Split(',').Select(str => Int32.Parse(str)).ToArray();
            // Converts local group ids to external ids and drops groups without one. For "3,4"
            // where only group 3 has ExternalId 30, the result is [30]. The query is lazy and runs
            // inside UpdateRoleGroups.
            var groupExtIds = groups.Select(i => DataContext.Current.User.GetUserGroup(i)).Where(g => g.ExternalId.HasValue).Select(g => g.ExternalId.Value);


            // Nothing is written when GetRole returns null.
            if (MultiModeContext.Current.User.GetRole(roleId) != null)
            {
                MultiModeContext.Current.User.UpdateRoleGroups(roleId, groupExtIds);
            }
            return new JsonNetSuccessActionResult("");
        }

        [MultiModeFeatureFilter(FeaturePermission.USM_CC_CAN_USE_USM)]
        public JsonNetActionResult DeleteSysAdmins(Int32[] ids)
        {
            try
            {
                foreach (var id in ids)
                {
                    // For each id the command-center sysadmin is deleted first. Then the matching
                    // local system user, if one is found, is deleted with false as the second
                    // argument. A failure stops the loop, and the ids before it are already
                    // processed.
                    MultiModeContext.System.DeleteSysAdmin(id);
                    var user = DataContext.System.GetCommandCenterSystemUser(id);
                    if (user != null)
                    {
                        DataContext.Current.User.DeleteUser(user.Id, false);
                    }
                }
                return new JsonNetSuccessActionResult("");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw new ApplicationException(ex.Message);
            }
        }
        #endregion

        #region Item Permissions

        [A4Survey.Filters.UsersAndGroupsPermissionFilter(ObjectType.UserManagementGroup, ObjectPermission.View, Features.ViewUsersAndGroups)]
        public ActionResult ItemPermissionsEditor(Int32 id, String name, ObjectTypes objectType, Int32? userGroupId = null)
        {
            // Loads every group permission row stored for one item of the given type.
            var model = new ItemPermissionsModel(id, name, DataContext.Current.Security.GetItemPermissions(id, objectType), objectType);
            return View(model);
        }

        /// <summary>
        /// ChildActionOnly means this can only be rendered from another view and not requested
        /// directly. It passes the allowed and denied values, the mode, the group and the CSS class
        /// straight into the model.
        /// </summary>
        [ChildActionOnly]
        public ActionResult AddItemPermissions(Int64 allowed, Int64 denied, Int64 featuresAllowed, Int64 featuresDenied, ObjectTypes objectType, Boolean exclusionMode = false, Int32 groupId = 0, String cssClass = "")
        {
            return View(new ItemPermissionModel(allowed, denied, featuresAllowed, featuresDenied, objectType, exclusionMode, groupId, cssClass));
        }

        [A4Survey.Filters.UsersAndGroupsPermissionFilter(ObjectType.UserManagementGroup, ObjectPermission.View, Features.ViewUsersAndGroups)]
        public JsonNetActionResult GetGroupItemPermissions(ObjectTypes objectType, Int32 groupId, Int32? folderId = null)
        {
            // Feature permissions for the folder default to 0 allowed and 0 denied when no row is
            // stored.
            var featurePermission = DataContext.Current.Security.GetPermission(groupId, ObjectTypes.Feature, folderId).FirstOrDefault() ?? new VSM_UserGroupPermission
            {
                AllowedPermissions = 0,
                DeniedPermissions = 0
            };


            var itemPermission = DataContext.Current.Security.GetPermission(groupId, objectType, folderId).FirstOrDefault();
            // Item permissions fall back in three steps. First the row for the folder is used. If
            // none exists, the group-wide row with a null object is used. If that is missing too,
            // AllowedPermissions is 1. For example, with folderId 12 and no row for 12 but a
            // group-wide row present, the group-wide values are used.
            if (itemPermission == null)
            {
                itemPermission = DataContext.Current.Security.GetPermission(groupId, objectType, null).FirstOrDefault() ?? new VSM_UserGroupPermission
                {
                    AllowedPermissions = 1
                };
            }
            // The panel is rendered in exclusion mode with the "hidden" class, as a string inside
            // JSON.
            var model = new ItemPermissionModel(itemPermission.AllowedPermissions, itemPermission.DeniedPermissions, featurePermission.AllowedPermissions, featurePermission.DeniedPermissions, objectType, true, groupId, "hidden");
            return new JsonNetActionResult(AjaxHelpers.RenderRazorViewToString(this.ControllerContext, "AddItemPermissions", model));
        }

        [HttpPost]
        [A4Survey.Filters.ApplicationFeatureFilter(FeaturePermission.USM_CC_CAN_USE_USM, Features.ModifyUsersAndGroups)]
        public JsonNetActionResult UpdateItemPermissions(ObjectTypes objectType, IEnumerable<Permission> permissions, IEnumerable<Permission> features, Int32 itemId, IEnumerable<Int32> deletedGroups)
        {
            // Each posted permission is written with its own ObjectId, and itemId is used only for
            // the removals.
            var groupIdsToUpdate = deletedGroups ?? Enumerable.Empty<Int32>();
            if (deletedGroups != null)
            {
                foreach (var groupId in deletedGroups)
                {
                    DataContext.Current.Security.RemovePermission(groupId, objectType, itemId);
                }
            }
            if (permissions != null)
            {
                foreach (var permission in permissions)
                {
                    DataContext.Current.Security.SetPermission(permission.GroupId, objectType, permission.ObjectId, permission.AllowedPermissions, permission.DeniedPermissions);
                }
                // Union drops repeated group ids, so a group that is both removed and updated is
                // processed once. A user who belongs to two affected groups has the cache cleared
                // twice.
                groupIdsToUpdate = groupIdsToUpdate.Union(permissions.Select(permission => permission.GroupId));
            }
            // Clears cached permissions for every user of each affected group, so that the new
            // values are read on their next check.
            foreach (var user in groupIdsToUpdate.SelectMany(groupId => DataContext.Current.User.GetUsers(groupId, false, false, false).Select(user => user.Id)))
            {
                PermissionCache.ClearUserPermissions(user);
            }

            return new JsonNetSuccessActionResult("");
        }
        #endregion

        #region Role Permissions

        [A4Survey.Filters.UsersAndGroupsPermissionFilter(ObjectType.UserManagementGroup, ObjectPermission.View, Features.ViewUsersAndGroups)]
        public JsonNetActionResult GetRoleNodes(Int32 roleId, String typeName = "CONTEXT", String id = null)
        {
            // Without an id, the tree starts at the command-center user's context from the
            // session.
            if (id == null)
            {
                id = Session.CommandCenterUser.Context;
            }
            return new JsonNetActionResult(MultiModeContext.Current.Security.GetRoleNodes(roleId, typeName, id));
        }

        [A4Survey.Filters.UsersAndGroupsPermissionFilter(ObjectType.UserManagementGroup, ObjectPermission.View, Features.ViewUsersAndGroups)]
        public ActionResult RolePermissionsEditor(Int32 roleId, String name, String value = null)
        {
            // System roles are refused before the editor opens. The value is passed to the model
            // as given.
            ValidateRolePermission(roleId);
            var model = new RoleNodesModel(roleId, name, value);
            return View(model);
        }

        [A4Survey.Filters.UsersAndGroupsPermissionFilter(ObjectType.UserManagementGroup, ObjectPermission.View, Features.ViewUsersAndGroups)]
        public JsonNetActionResult GetNodePermissions(Int32 roleId, String name, String value, String label, Boolean isRoot)
        {
            // Permissions are sorted by action type position, then action type id, level and
            // label, before the _RolePermissions partial is rendered to a string.
            var permissions = MultiModeContext.Current.Security.GetRoleNodePermissions(roleId, name, value).OrderBy(x => x.ActionTypePosition).ThenBy(x => x.ActionTypeId).ThenBy(x => x.Level).ThenBy(x => x.Label);
            var model = new RoleNodePermissionsModel(roleId, name, label, isRoot, permissions ?? Enumerable.Empty<Evsano.API.MultiMode.DTO.NodePermission>());
            return new JsonNetActionResult(AjaxHelpers.RenderRazorViewToString(this.ControllerContext, "_RolePermissions", model));
        }

        [A4Survey.Filters.UsersAndGroupsPermissionFilter(ObjectType.UserManagementGroup, ObjectPermission.View, Features.ViewUsersAndGroups)]
        public JsonNetActionResult GetFeatures(Int32 roleId, String name, String value)
        {
            // Returns the same node permissions as GetNodePermissions, without sorting, as plain
            // JSON.
            return new JsonNetActionResult(MultiModeContext.Current.Security.GetRoleNodePermissions(roleId, name, value));
        }

        [A4Survey.Filters.UsersAndGroupsPermissionFilter(ObjectType.UserManagementGroup, ObjectPermission.Modify, Features.ModifyUsersAndGroups)]
        public JsonNetActionResult UpdateNodePermissions(Int32 roleId, String name, String value, Evsano.API.MultiMode.DTO.NodePermission[] nodes)
        {
            // System roles and roles that resolve to Id 0 are refused before the posted nodes are
            // sent for this role and node.
            ValidateRolePermission(roleId);
            MultiModeContext.Current.Security.UpdateNodePermissions(roleId, name, value, nodes);
            return new JsonNetSuccessActionResult("");
        }
        #endregion
    }
}
