/*
 * Runs the reporting setup screens, where portal users, user groups, portals and companies are
 * listed, edited and deleted. Each list page gets a ReportingModel that says whether the session
 * may modify reporting. Edit screens follow a GET/POST pair: GET fills a view model from the
 * portal facade, and POST maps it to a DTO and saves it with CreateOrUpdate*. In SaaS sessions the
 * returned id is then used to repeat the save through the matching CommandCenter call. Grid,
 * drop-down and bulk actions return JSON, and invitation mails for users or a group go through a
 * shared helper that decrypts each stored password into the message.
 */
using Evsano.API.Client.DTO;
using Evsano.API.DTO;
using Evsano.API.Enums;
using Evsano.API.Exceptions;
using Evsano.API.Reporting;
using Evsano.Data;
using Evsano.Data.Facades.Reporting;
using Evsano.Framework;
using Evsano.Framework.Configuration;
using Evsano.Framework.Extensions;
using Evsano.Framework.Security;
using Evsano.Model.EvsanoDatabase;
using A4Survey.Areas.Settings.Models;
using A4Survey.Helpers;
using A4Survey.Results;
using A4Survey.Filters;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web.Mvc;
using Torrira.Diagnostic;
using Torrira.Util;

namespace A4Survey.Controllers.Settings.Reporting
{
    /// <summary>
    /// Every action is subject to this filter, which is given both the SaaS reporting feature and
    /// the ViewReportingSetup feature; actions that change data also carry
    /// ReportingPermissionFilter.
    /// </summary>
    [ApplicationFeatureFilter(Evsano.API.MultiMode.FeaturePermission.USM_CC_USE_REPORTING, Evsano.API.Enums.Security.Features.ViewReportingSetup)]
    public class ReportingController : Controller
    {
        /// <summary>
        /// Turns a comma-separated id string, as posted by the edit forms, into integers. For
        /// example "3,x,7" gives 3 and 7. Duplicates are kept, and null or blank input gives an
        /// empty sequence. Because it uses yield, the string is parsed again each time the result
        /// is enumerated, so DTOs hold a deferred sequence rather than a list.
        /// </summary>
        private IEnumerable<int> ParseIdsArray(string ids)
        {
            if (!String.IsNullOrWhiteSpace(ids))
            {
                string[] idsArr = ids.Split(',');
                foreach (var idStr in idsArr)
                {
                    int id = 0;
                    // Tokens that don't parse are skipped without error; int.TryParse with default
                    // styles accepts surrounding spaces, so "1, 2" yields 1 and 2.
                    if (int.TryParse(idStr, out id))
                    {
                        yield return id;
                    }
                }
            }
        }

        #region Permissions and models

        /// <summary>
        /// SaaS is checked first, so a session flagged as both SaaS and EvsanoSurvey is judged by
        /// the SaaS feature alone. A session with neither flag can never modify.
        /// </summary>
        private bool CanModifyReporting()
        {
            if (Session.HasFlag(ApplicationMode.SaaS))
            {
                return MultiModeContext.Current.Security.HasFeature(Evsano.API.MultiMode.FeaturePermission.USM_CC_USE_REPORTING);
            }
            else if (Session.HasFlag(ApplicationMode.EvsanoSurvey))
            {
                // In EvsanoSurvey mode the check is a per-user permission on ModifyReportingSetup
                // for the session's user.
                return DataContext.Current.Security.HasPermission(Evsano.API.Enums.Security.Features.ModifyReportingSetup, Session.User.Id);
            }
            return false;
        }

        /// <summary>
        /// Shared by the list pages (Index, UserGroups, Portals, Companies) so their views know the
        /// deployment type and whether to offer edit controls.
        /// </summary>
        private ReportingModel GetReportingModel()
        {
            return new ReportingModel()
            {
                IsSaas = ConfigManager.ApplicationConfig.IsSaaS,
                ModifyReportingAccess = CanModifyReporting()
            };
        }

        #endregion
        #region Reporting Actions

        public ActionResult Index()
        {
            var model = GetReportingModel();
            return View(model);
        }

        [ReportingPermissionFilter]
        public ActionResult EditUser(int id = 0)
        {
            PortalUserModel model;
            // An id of 0 or less means a new user, so an empty model is built instead of loading
            // one.
            if (id > 0)
            {
                var user = DataContext.Current.Portal.GetUser(id, true);
                model = new PortalUserModel(user);
            }
            else
            {
                model = new PortalUserModel();
            }
            // These are set after both branches, so a loaded user's Active value and time zone are
            // replaced by true and the session's time zone.
            model.Active = true;
            model.TimeZone = this.Session.TimeZone.Id;
            // The language and time zone lists are needed for the view's selectors and must be
            // filled on every render.
            model.SetSupportedUILanguages(DataContext.System.GetSupportedUILanguages());
            model.SetSupportedUITimeZones(DataContext.System.GetTimeZones().AsEnumerable());

            return View(model);
        }

        [HttpPost]
        [ReportingPermissionFilter]
        [CloseDialogFilter]
        public ActionResult EditUser(PortalUserModel model)
        {
            // The lookup lists are refilled before validation because they are not posted back,
            // and the same view is returned on success and on failure.
            var supportedLanguages = DataContext.System.GetSupportedUILanguages();
            var timeZones = DataContext.System.GetTimeZones().AsEnumerable();
            model.SetSupportedUILanguages(supportedLanguages);
            model.SetSupportedUITimeZones(timeZones);

            if (ModelState.IsValid)
            {
                try
                {
                    // Group and portal ids arrive as comma-separated strings and go through
                    // ParseIdsArray. Null right collections become empty sequences, so the DTO
                    // never carries null rights.
                    PortalUserDTO dto = new PortalUserDTO()
                    {
                        Id = model.Id,
                        UserName = model.UserName,
                        FirstName = model.FirstName,
                        MiddleName = model.MiddleName,
                        LastName = model.LastName,
                        Email = model.Email,
                        CompanyId = model.CompanyId,
                        DefaultPortalId = model.DefaultPortalId,
                        Language = model.Language,
                        TimeZone = model.TimeZone,
                        Password = model.Password,
                        Active = model.Active,
                        GroupIds = ParseIdsArray(model.GroupIds),
                        Portals = ParseIdsArray(model.PortalIds).Select(i => new PortalDTO() { Id = i }),
                        SurveyRights = model.A4SRights != null ? model.A4SRights.Select(r => r.ToString()) : Enumerable.Empty<string>(),
                        ProjectRights = model.CCRights != null ? model.CCRights.Select(r => r.ToString()) : Enumerable.Empty<string>(),
                        HasPIIAccess = model.HasPIIAccess,
                    };

                    // The id returned here is the stored user's id, which matters for new users
                    // whose model Id is 0; the command center copy is keyed on it.
                    var userId = DataContext.Current.Portal.CreateOrUpdateUser(dto);
                    if (Session.HasFlag(ApplicationMode.SaaS))
                    {
                        DataContext.Current.Portal.CreateOrUpdateCommandCenterUser(userId, dto);
                    }
                }
                catch (ItemAlreadyExistsException ex)
                {
                    // Only a duplicate is turned into a field error, attached to UserName; any
                    // other exception leaves the action.
                    ModelState.AddModelError("UserName", ex.Message);
                }
            }

            return View(model);
        }

        /// <summary>
        /// Builds the selector's preset user list. When portalId is positive it takes precedence
        /// over groupId. When neither is positive, users stays null and UserIds is left unset.
        /// </summary>
        public ActionResult UserSelector(int portalId = 0, int groupId = 0)
        {
            IEnumerable<PortalUserDTO> users = null;
            if (portalId > 0)
            {
                users = DataContext.Current.Portal.GetPortalUsers(portalId);
            }
            else if (groupId > 0)
            {
                users = DataContext.Current.Portal.GetGroupUsers(groupId);
            }

            var model = new PortalUserSelectorModel
            {
                GroupId = groupId,
                PortalId = portalId
            };
            if (users != null)
            {
                // Joined with commas, for example users 4 and 9 give "4,9", the same format
                // ParseIdsArray reads.
                model.UserIds = String.Join(",", users.Select(u => u.Id));
            }

            return View(model);
        }

        public ActionResult UserGroups()
        {
            var model = GetReportingModel();
            return View(model);
        }

        [ReportingPermissionFilter]
        public ActionResult EditUserGroup(int id = 0)
        {
            // For an id of 0 the model stays empty and the form creates a new group.
            var model = new PortalUserGroupModel();
            if (id > 0)
            {
                var group = DataContext.Current.Portal.GetUserGroup(id);
                model.Id = group.Id;
                model.Name = group.Name;
                model.Description = group.Description;
                // Portal ids are flattened to a comma-separated string for the form; the POST
                // action parses them back with ParseIdsArray.
                model.PortalIds = String.Join(",", group.PortalIds);
            }
            return View(model);
        }

        [HttpPost]
        [ReportingPermissionFilter]
        [CloseDialogFilter]
        public ActionResult EditUserGroup(PortalUserGroupModel model)
        {
            if (ModelState.IsValid)
            {
                try
                {
                    PortalUserGroupDTO dto = new PortalUserGroupDTO()
                    {
                        Id = model.Id,
                        Name = model.Name,
                        Description = model.Description,
                        PortalIds = ParseIdsArray(model.PortalIds)
                    };

                    var userGroupId = DataContext.Current.Portal.CreateOrUpdateUserGroup(dto);
                    if (Session.HasFlag(ApplicationMode.SaaS))
                    {
                        DataContext.Current.Portal.CreateOrUpdateCommandCenterUserGroup(userGroupId, dto);
                    }
                }
                catch (ItemAlreadyExistsException ex)
                {
                    // A duplicate group is reported against the Name field.
                    ModelState.AddModelError("Name", ex.Message);
                }
            }

            return View(model);
        }

        public ActionResult Portals()
        {
            var model = GetReportingModel();
            return View(model);
        }

        [ReportingPermissionFilter]
        public ActionResult EditPortal(int id = 0)
        {
            // New portals default to active and to the default theme; for an existing portal these
            // defaults are overwritten from the stored values.
            var model = new PortalModel();
            model.Active = true;
            model.UseDefaultTheme = true;

            if (id > 0)
            {
                var portal = DataContext.Current.Portal.GetPortal(id);
                model.Id = portal.Id;
                model.Name = portal.Name;
                model.Description = portal.Description;
                model.Active = portal.Active;
                model.UseDefaultTheme = portal.UseDefaultTheme;
                // Style values are copied only when the stored portal has a style, so a portal
                // without one shows the model's default style fields.
                if (portal.Style != null)
                {
                    model.Style.HeaderLogoImageId = portal.Style.HeaderLogoImageId;
                    model.Style.HeaderLogoAlign = portal.Style.HeaderLogoAlign;
                    model.Style.HeaderBackgroundColor = portal.Style.HeaderBackgroundColor;
                    model.Style.HeaderBackgroundImageId = portal.Style.HeaderBackgroundImageId;
                    model.Style.HeaderBackgroundImageRepeat = portal.Style.HeaderBackgroundImageRepeat;
                    model.Style.FooterHtml = portal.Style.FooterHtml;
                    model.Style.FooterTextAlignment = portal.Style.FooterTextAlignment;
                    model.Style.FooterTextColor = portal.Style.FooterTextColor;
                    model.Style.FooterLinkColor = portal.Style.FooterLinkColor;
                    model.Style.FooterBackgroundColor = portal.Style.FooterBackgroundColor;
                }
            }

            return View(model);
        }

        [HttpPost]
        [ReportingPermissionFilter]
        [CloseDialogFilter]
        public ActionResult EditPortal(PortalModel model)
        {
            if (ModelState.IsValid)
            {
                try
                {
                    PortalFacade facade = DataContext.Current.Portal;
                    PortalDTO dto = new PortalDTO()
                    {
                        Id = model.Id,
                        Name = model.Name,
                        Description = model.Description,
                        Active = model.Active,
                        UseDefaultTheme = model.UseDefaultTheme,
                    };

                    // A custom style is only sent when the default theme is off; otherwise
                    // dto.Style stays unset.
                    if (!model.UseDefaultTheme && model.Style != null)
                    {
                        // A removal flag forces the image id to null. Otherwise UpdatePortalImage
                        // either stores a newly uploaded file or keeps the existing id.
                        int? headerLogoImageId = !model.Style.RemoveHeaderLogoImage
                            ? UpdatePortalImage(model.Style.HeaderLogoImageId, model.Style.HeaderLogoImage)
                            : null;
                        int? headerBackgroundImageId = !model.Style.RemoveHeaderBackgroundImage
                            ? UpdatePortalImage(model.Style.HeaderBackgroundImageId, model.Style.HeaderBackgroundImage)
                            : null;

                        var style = new PortalStyleDTO()
                        {
                            HeaderLogoImageId = headerLogoImageId,
                            HeaderLogoAlign = model.Style.HeaderLogoAlign,
                            HeaderBackgroundColor = model.Style.HeaderBackgroundColor,
                            HeaderBackgroundImageId = headerBackgroundImageId,
                            HeaderBackgroundImageRepeat = model.Style.HeaderBackgroundImageRepeat,
                            FooterHtml = model.Style.FooterHtml,
                            FooterTextAlignment = model.Style.FooterTextAlignment,
                            FooterTextColor = model.Style.FooterTextColor,
                            FooterLinkColor = model.Style.FooterLinkColor,
                            FooterBackgroundColor = model.Style.FooterBackgroundColor,
                        };
                        dto.Style = style;
                    }

                    // The portal is saved before any image is deleted, so a removed image's id is
                    // already null in the saved style when the delete runs.
                    var portalId = facade.CreateOrUpdatePortal(dto);
                    if (Session.HasFlag(ApplicationMode.SaaS))
                    {
                        facade.CreateOrUpdateCommandCenterPortal(portalId, dto);
                    }

                    // Deletion uses the image id the form posted, which is the id the portal
                    // pointed to before this save.
                    if (model.Style.RemoveHeaderLogoImage && model.Style.HeaderLogoImageId.HasValue)
                    {
                        facade.DeleteImage(model.Style.HeaderLogoImageId.Value);
                    }
                    if (model.Style.RemoveHeaderBackgroundImage && model.Style.HeaderBackgroundImageId.HasValue)
                    {
                        facade.DeleteImage(model.Style.HeaderBackgroundImageId.Value);
                    }
                }
                catch (ItemAlreadyExistsException ex)
                {
                    ModelState.AddModelError("Name", ex.Message);
                }
            }

            return View(model);
        }

        /// <summary>
        /// Returns the image id the portal should reference. With no file or an empty file the
        /// given id comes back unchanged, which may be null. Otherwise the upload is read into
        /// memory and sent with Id set to the existing id, or 0 when there is none. For example,
        /// existing id 12 with a 2048-byte upload sends Id 12 and HashKey 2048, and the facade's
        /// returned id is used.
        /// </summary>
        private int? UpdatePortalImage(int? imageId, System.Web.HttpPostedFileBase file)
        {
            if (file != null && file.ContentLength > 0)
            {
                using (var ms = new MemoryStream())
                {
                    file.InputStream.CopyTo(ms);
                    // HashKey is filled with the file's byte length.
                    var image = new PortalImageDTO { Id = imageId ?? 0, Content = ms.ToArray(), HashKey = file.ContentLength };
                    return DataContext.Current.Portal.CreateOrUpdateImage(image);
                }
            }
            return imageId;
        }

        public ActionResult Companies()
        {
            var model = GetReportingModel();
            return View(model);
        }

        [ReportingPermissionFilter]
        public ActionResult EditCompany(int id = 0)
        {
            var model = new CompanyModel();
            if (id > 0)
            {
                var company = DataContext.Current.Portal.GetCompany(id);
                model.Id = company.Id;
                model.Name = company.Name;
                model.FirstName = company.FirstName;
                model.LastName = company.LastName;
                model.Email = company.Email;
                model.PhoneNumber = company.PhoneNumber;
            }
            return View(model);
        }

        [HttpPost]
        [ReportingPermissionFilter]
        [CloseDialogFilter]
        public ActionResult EditCompany(CompanyModel model)
        {
            if (ModelState.IsValid)
            {
                try
                {
                    CompanyDTO dto = new CompanyDTO()
                    {
                        Id = model.Id,
                        Name = model.Name,
                        FirstName = model.FirstName,
                        LastName = model.LastName,
                        Email = model.Email,
                        PhoneNumber = model.PhoneNumber
                    };

                    var companyId = DataContext.Current.Portal.CreateOrUpdateCompany(dto);
                    if (Session.HasFlag(ApplicationMode.SaaS))
                    {
                        DataContext.Current.Portal.CreateOrUpdateCommandCenterCompany(companyId, dto);
                    }
                }
                catch (ItemAlreadyExistsException ex)
                {
                    ModelState.AddModelError("Name", ex.Message);
                }
            }

            return View(model);
        }

        /// <summary>
        /// Returns the facade's drop-down data as JSON through JsonNetActionResult.
        /// </summary>
        public JsonNetActionResult GetCompaniesForDropDown()
        {
            var dal = DataContext.Current.Portal;
            var companies = dal.GetCompaniesForDropDown();
            return new JsonNetActionResult(companies);
        }

        public JsonNetActionResult GetPortalsForDropDown()
        {
            var dal = DataContext.Current.Portal;
            var companies = dal.GetPortalsForDropDown();
            return new JsonNetActionResult(companies);
        }

        /// <summary>
        /// With a portalId the list is narrowed to that portal; without one the facade's unfiltered
        /// overload is used.
        /// </summary>
        public JsonNetActionResult GetUsersForDropDown(int? portalId = null)
        {
            var dal = DataContext.Current.Portal;
            if (portalId.HasValue)
            {
                return new JsonNetActionResult(dal.GetUsersForDropDown(portalId.Value));
            }
            return new JsonNetActionResult(dal.GetUsersForDropDown());
        }

        /// <summary>
        /// Same pattern as GetUsersForDropDown: an optional portal filter chooses the overload.
        /// </summary>
        public JsonNetActionResult GetGroupsForDropDown(int? portalId = null)
        {
            var dal = DataContext.Current.Portal;
            if (portalId.HasValue)
            {
                return new JsonNetActionResult(dal.GetGroupsForDropDown(portalId.Value));
            }
            return new JsonNetActionResult(dal.GetGroupsForDropDown());
        }

        /// <summary>
        /// Paging, sorting and search come in through DataTableParamsDTO and are passed to the
        /// facade unchanged.
        /// </summary>
        public JsonNetGridActionResult GetUsers(DataTableParamsDTO tableParams)
        {
            return new JsonNetGridActionResult(DataContext.Current.Portal.GetUsers(tableParams));
        }

        [ReportingPermissionFilter]
        public JsonNetActionResult DeleteUsers(IEnumerable<int> ids)
        {
            // The acting user's id is passed along with the ids to delete, as in the other bulk
            // delete actions.
            DataContext.Current.Portal.DeleteUsers(Session.User.Id, ids);
            return new JsonNetActionResult(new { success = true });
        }

        [ReportingPermissionFilter]
        public JsonNetActionResult SendEmailInvitationToUsers(IEnumerable<int> ids)
        {
            // Users are loaded by id so the mail has each user's email, names, user name and
            // stored password. Any failure thrown by the helper leaves this action without the
            // success result.
            var users = DataContext.Current.Portal.GetUsers(ids);
            SendPortalInvitationEmail(users);
            return new JsonNetActionResult(new { success = true });
        }

        public JsonNetGridActionResult GetUserGroups(DataTableParamsDTO tableParams)
        {
            return new JsonNetGridActionResult(DataContext.Current.Portal.GetUserGroups(tableParams));
        }

        [ReportingPermissionFilter]
        public JsonNetActionResult DeleteUserGroups(IEnumerable<int> ids)
        {
            DataContext.Current.Portal.DeleteUserGroups(Session.User.Id, ids);
            return new JsonNetActionResult(new { success = true });
        }

        [ReportingPermissionFilter]
        public JsonNetActionResult UpdateGroupUsers(int groupId, IEnumerable<int> userIds)
        {
            // Sets the group's members from the posted ids; the facade decides how existing
            // members are treated.
            DataContext.Current.Portal.UpdateGroupUsers(groupId, userIds);
            return new JsonNetActionResult(new { success = true });
        }

        [ReportingPermissionFilter]
        public JsonNetActionResult SendEmailInvitationToGroup(int groupId)
        {
            // The whole group is invited, using the same helper as the per-user action.
            var users = DataContext.Current.Portal.GetGroupUsers(groupId);
            SendPortalInvitationEmail(users);
            return new JsonNetActionResult(new { success = true });
        }

        public JsonNetGridActionResult GetPortals(DataTableParamsDTO tableParams, bool? active)
        {
            // Active is a nullable filter, so null passes no preference on to the facade.
            return new JsonNetGridActionResult(DataContext.Current.Portal.GetPortals(tableParams, active));
        }

        [ReportingPermissionFilter]
        public JsonNetActionResult DeletePortals(IEnumerable<int> ids)
        {
            DataContext.Current.Portal.DeletePortals(Session.User.Id, ids);
            return new JsonNetActionResult(new { success = true });
        }

        [ReportingPermissionFilter]
        public JsonNetActionResult UpdatePortalUsers(int portalId, IEnumerable<int> userIds)
        {
            // Sets the portal's users from the posted ids, like UpdateGroupUsers does for groups.
            DataContext.Current.Portal.UpdatePortalUsers(portalId, userIds);
            return new JsonNetActionResult(new { success = true });
        }

        public JsonNetGridActionResult GetCompanies(DataTableParamsDTO tableParams)
        {
            return new JsonNetGridActionResult(DataContext.Current.Portal.GetCompanies(tableParams));
        }

        [ReportingPermissionFilter]
        public JsonNetActionResult DeleteCompanies(IEnumerable<int> ids)
        {
            DataContext.Current.Portal.DeleteCompanies(Session.User.Id, ids);
            return new JsonNetActionResult(new { success = true });
        }

        #endregion

        #region Helpers
        /// <summary>
        /// Sends each user an invitation with the portal link, their user name and their decrypted
        /// password. Recipient-specific SMTP failures are collected and reported together after the
        /// loop. Any other failure stops the loop at once with a generic error, so users earlier in
        /// the list have already been mailed.
        /// </summary>
        private void SendPortalInvitationEmail(IEnumerable<PortalUserDTO> users)
        {
            // The portal link is the site's base URL followed by Portal and the session's client
            // id as a query parameter.
            var portalUrl = String.Format("{0}Portal?clientId={1}", SitesInfo.Current.A4SurveyUrl, Session.ClientId);
            var failedUserNames = new List<string>();
            var currentUser = DataContext.Current.User.GetUser(Session.User.Id);
            // When the current user record can't be found, mails are signed "Admin" and
            // senderEmail stays null.
            var sender = "Admin";
            string senderEmail = null;
            if (currentUser != null)
            {
                sender = string.Format("{0} {1}", currentUser.Firstname, currentUser.Lastname);
                senderEmail = currentUser.Email;
            }
            // A null or empty user list sends nothing and throws nothing.
            if (users != null && users.Count() > 0)
            {
                foreach (var user in users)
                {
                    try
                    {
                        var email = user.Email.ToString();
                        // A user with no stored password gets an empty string in that slot of the
                        // message.
                        var password = (!string.IsNullOrEmpty(user.Password)) ? Encrypter.Decrypt(user.Password) : string.Empty;
                        var userName = string.Format("{0} {1}", user.FirstName, user.LastName);

                        // Format arguments are, in order, the full name, portal link, user name,
                        // password and sender name, matching slots 0 to 4 of the body text.
                        var mailBody = string.Format(Resources.BlockTexts.PortalEmailInvitationBody, userName, portalUrl, user.UserName, password, sender);

                        EmailHelper.SendCustomEmail(Session.ClientId, Resources.BlockTexts.PortalEmailInvitationSubject, mailBody, email, senderEmail, sender);
                    }
                    catch (System.Net.Mail.SmtpFailedRecipientException smtpEx)
                    {
                        // Only this case lets the loop continue. It must come before the
                        // SmtpException catch because it derives from SmtpException.
                        failedUserNames.Add(user.UserName);
                        Logger.Warning("Failed sending invitation to {0} : {1}", user.UserName, smtpEx.Message);
                    }
                    catch (System.Net.Mail.SmtpException smtpEx)
                    {
                        Logger.Warning("Failed sending invitation to {0}. StatusCode={1} : {2}", user.UserName, smtpEx.StatusCode.ToString(), smtpEx.Message);
                        // Any other SMTP failure aborts the whole send with a generic message
                        // after the status code is logged.
                        throw new ApplicationException(Resources.ErrorMessages.FailedSendingEmail);
                    }
                    catch (Exception ex)
                    {
                        Logger.Warning("Failed sending invitation to {0} : {1}", user.UserName, ex.Message);
                        throw new ApplicationException(Resources.ErrorMessages.FailedSendingEmail);
                    }
                }
            }
            // After the loop, recipient failures become one exception listing the user names, for
            // example the message, a colon and a newline, then "ann, bob".
            if (failedUserNames.Count() > 0)
            {
                throw new ApplicationException(Resources.ErrorMessages.FailedSendingEmailToSomeUsers + ":\n" + String.Join(", ", failedUserNames));
            }
        }
        #endregion
    }
}
