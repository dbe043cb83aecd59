/*
 * Serves MVC actions shared across the survey application: viewing and saving user profiles,
 * issuing API access keys, browsing and uploading media, editing run schedules, storing per-user
 * grid and list settings, and reporting session timeout timing. Media actions work against one of
 * two stores: the client's own multimedia library through DataContext.Current, or the image store
 * of MultiModeContext.Current. Most actions read the client, user, language and time zone from the
 * controller's Session, and several choose their security check by whether the session carries the
 * MultiMode flag. The schedule editors share one pattern. The GET action loads the stored
 * schedule, or a new ScheduleDefinition in the session's time zone. The POST action validates it,
 * keeps a blank FTP password from replacing the saved one, works out the first run time and saves
 * the task with a matching schedule type and status.
 */
using System;
using System.Configuration;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web;
using System.Web.Mvc;
using System.Web.UI;
using Evsano.API.DTO;
using Evsano.API.Enums;
using Evsano.API.Enums.Security;
using Evsano.API.Exceptions;
using Evsano.API.Library;
using Evsano.API.MultiMode;
using Evsano.API.Multimedia;
using Evsano.API.Schedule;
using Evsano.Data;
using Evsano.Data.Facades.Multimedia;
using Evsano.Framework.Configuration;
using Evsano.Framework.Extensions;
using Evsano.Framework.StateManagement;
using Evsano.Framework.Security;
using Evsano.Model.ClientDatabase;
using Evsano.API.Security;
using A4Survey.Filters;
using A4Survey.Helpers;
using A4Survey.Models;
using A4Survey.Results;
using A4Survey.StateManagement;
using Evsano.Model.Panel;
using Torrira.A4Panel.Services;
using Newtonsoft.Json;
using Torrira.Business.DataProcessing;
using System.Text.RegularExpressions;
using System.Data;
using Torrira.Util;
using Torrira.Notifications.Services;
using Evsano.Framework;
using System.IO;
using Evsano.API.Projects;
using Resources;
using ScheduleType = Evsano.API.Enums.ScheduleType;

namespace A4Survey.Controllers.Home
{
    /// <summary>
    /// Holds no per-request fields of its own; results reach the views through the model and
    /// through the ViewBag flags CloseDialog and RefreshParent, which are set only after a save
    /// succeeds.
    /// </summary>
    public class SharedController : Controller
    {
        /// <summary>
        /// Lazily matches one angle-bracketed tag. The (.|\n) alternative lets a tag span line
        /// breaks, since a plain dot does not match a newline. In "a&lt;b&gt;c&lt;/b&gt;" it yields
        /// "&lt;b&gt;" and "&lt;/b&gt;" as separate matches, because *? stops at the first '&gt;'.
        /// </summary>
        protected static Regex htmlTagsPattern = new Regex("<(.|\n)*?>");

        [HttpGet]
        [UsersAndGroupsPermissionFilter(ObjectType.Users, ObjectPermission.Modify, Features.ModifyUsersAndGroups)]
        public ActionResult EditProfile(int userId, bool newUser = false, int defaultGroupId = 0)
        {
            // Sends the admin edit path into UserProfile with profileDisplayMode set to false.
            // That forces the permission check even for the caller's own id and lets the AD
            // checkbox appear.
            return RedirectToAction("UserProfile", new { userId = userId, newUser = newUser, profileDisplayMode = false, defaultGroupId = defaultGroupId });
        }

        /// <summary>
        /// Throws PermissionDeniedException when the caller may not modify users. Because
        /// &amp;&amp; binds tighter than ||, only one branch is evaluated, chosen by the MultiMode
        /// flag. Outside multi-mode the client's ModifyUsersAndGroups feature is checked; inside
        /// it, Modify permission on the Users object type is checked.
        /// </summary>
        private void ValidateUserProfilePermissions()
        {
            var security = DataContext.Get(Session.ClientId).Security;
            // The caller's feature permissions are fetched once and handed to HasPermission,
            // instead of being looked up again inside that call.
            var ClientObjectPermissions = security.GetFeaturePermissions(ObjectTypes.Feature, Session.User.Id);
            if (!Session.HasFlag(ApplicationMode.MultiMode) && !security.HasPermission(Features.ModifyUsersAndGroups, ClientObjectPermissions, Session.User.Id)
                || Session.HasFlag(ApplicationMode.MultiMode) && !MultiModeContext.Current.Security.HasPermission(ObjectType.Users, ObjectPermission.Modify))
            {
                throw new PermissionDeniedException();
            }
        }


        [HttpGet]
        public ActionResult UserProfile(int userId = 0, bool newUser = false, bool profileDisplayMode = true, int defaultGroupId = 0)
        {
            // A userId of 0 means "the signed-in user", and the view is flagged as showing general
            // user properties.
            if (userId == 0)
            {
                userId = Session.User.Id;
                ViewBag.IsGeneralUserProperties = true;
            }

            // Viewing one's own profile needs no extra right. Editing another user, creating a
            // user or opening the admin edit mode all require it.
            if (userId != Session.User.Id || newUser || !profileDisplayMode)
            {
                ValidateUserProfilePermissions();
            }

            // A new user gets empty entities. An existing one is read from the client database,
            // and its login record from the system database; that record may be null.
            var user = newUser ? new Evsano.Model.ClientDatabase.User() : DataContext.Current.User.GetUserEntity(userId);
            var userLogin = newUser ? new Evsano.Model.EvsanoDatabase.UserLogin() : DataContext.System.GetUser(Session.ClientId, userId);

            // A missing user entity falls through to the ItemNotFound ApplicationException at the
            // end.
            if (user != null)
            {
                var APIAccessKey = string.Empty;
                DateTime? APITokenLastModification = null;

                if (!newUser && userLogin != null)
                {
                    // The API key is shown only on the caller's own profile and only with the
                    // APIAccess feature. It is rebuilt on each view by encrypting a ticket made of
                    // the client id, the user id and the stored API token.
                    if (DataContext.Current.Security.HasPermission(Features.APIAccess, userId) && userId == Session.User.Id)
                    {
                        var authorizationTicket = new AuthorizationTicket(Session.ClientId, userId, userLogin.APIToken);
                        APIAccessKey = SecurityTicketEncrypter.Instance.EncryptClientTicket(authorizationTicket);
                        APITokenLastModification = userLogin.APITokenLastModification;
                    }
                }

                // Audit names are looked up only when the ids are set; otherwise they stay empty
                // strings.
                var createdBy = user.CreatedBy.HasValue ? DataContext.Current.User.GetUserName(user.CreatedBy.Value) : string.Empty;
                var lastModifiedBy = user.LastModifiedBy.HasValue ? DataContext.Current.User.GetUserName(user.LastModifiedBy.Value) : string.Empty;

                // New users start with the editing user's time zone and language.
                if (newUser)
                {
                    user.TimeZoneName = Session.TimeZone.Id;
                    user.Language = Session.Language;
                }
                var model = new UserSettingsEditorModel(user, userLogin, APIAccessKey, APITokenLastModification, createdBy, lastModifiedBy, Session.Language, profileDisplayMode);

                // New users start active. A positive defaultGroupId preselects that single group,
                // written in the same comma-separated form the POST action splits; for example, 7
                // becomes "7".
                if (newUser)
                {
                    model.Active = true;
                    if (defaultGroupId > 0)
                    {
                        model.GroupIds = defaultGroupId.ToString();
                    }
                }

                // The AD option applies only to non-SaaS installs whose client has AD
                // authentication on. The checkbox is editable only in admin mode. New users
                // default to AD, while existing users take the value from their login record.
                if (!ConfigManager.ApplicationConfig.IsSaaS)
                {
                    var client = DataContext.System.GetClient(Session.ClientId, true);
                    if (client != null && client.UseADAuthentication)
                    {
                        model.DisplayUseADAuthentication = !profileDisplayMode;
                        model.UseADAuthentication = (newUser || userLogin != null && userLogin.UseADAuthentication);
                    }
                }
                // Creating (Id 0) or editing oneself is always allowed. Otherwise, multi-mode
                // needs FullControl on the user's ExternalId or the USM feature, and plain mode
                // needs ModifyUsersAndGroups.
                model.CanModify = user.Id == 0 || user.Id == Session.User.Id;
                if (!model.CanModify)
                {
                    if (StateManagement.Context.Current.Session.HasFlag(ApplicationMode.MultiMode))
                    {
                        model.CanModify = MultiModeContext.Current.Security.HasPermission(user.ExternalId.Value, ObjectType.Users, ObjectPermission.FullControl) || MultiModeContext.Current.Security.HasFeature(FeaturePermission.USM_CC_CAN_USE_USM);
                    }
                    else
                    {
                        model.CanModify = DataContext.Current.Security.HasPermission(Features.ModifyUsersAndGroups, StateManagement.Context.Current.Session.User.Id);
                    }
                }
                // MarketSight fields appear only when the session has a MarketSight account id.
                if (!string.IsNullOrWhiteSpace(Session.MarketSight.AccountId))
                {
                    model.DisplayMarketSight = true;
                    model.MarketSightActive = user.MarketSightActive;
                }

                return View(model);
            }
            throw new ApplicationException(ErrorMessages.ItemNotFound);
        }

        public JsonNetActionResult GetUsersForAutoComplete(bool multiModeOnly = false)
        {
            // Returns the client's user list; multiModeOnly is passed through to the data layer
            // unchanged.
            var Users = DataContext.Current.User.GetUsersList(null, false, false, multiModeOnly);
            return new JsonNetActionResult(Users);
        }

        public JsonNetActionResult GetGroupsAndUsersForAutocomplete(bool multiModeOnly = false)
        {
            // The session's multi-mode state and the caller's id go to the data layer, which
            // builds the combined group and user list.
            var multiModeSession = StateManagement.Context.Current.Session.HasFlag(ApplicationMode.MultiMode);
            var result = DataContext.Current.User.GetUsersAndGroups(Session.User.Id, multiModeSession, multiModeOnly);
            return new JsonNetActionResult(result);
        }

        [HttpPost]
        public ActionResult UserProfile(UserSettingsEditorModel userModel)
        {
            // Uses the same rule as the GET action. A new user posts Id 0, which differs from any
            // non-zero session user id, so creating a user also goes through the check. This check
            // runs before the try block, so its exception is not caught by the handlers below.
            if (userModel.Id != Session.User.Id || !userModel.ProfileDisplayMode)
            {
                ValidateUserProfilePermissions();
            }
            // Globalization lists and monitoring modules are rebuilt so the view can render again
            // if validation or saving fails.
            userModel.InitializeGlobalizationLists();
            userModel.InitializeMonitoringModules();

            // A null password becomes an empty string before it reaches the create or update call.
            userModel.Password = userModel.Password ?? string.Empty;

            var newUser = userModel.Id == 0;
            var closeAdminDialog = true;

            if (ModelState.IsValid)
            {
                // Create or update user
                try
                {
                    // A true AD flag turns off forced password change and sets the password to
                    // never expire. A null or false flag leaves the posted values as they are.
                    if (userModel.UseADAuthentication != null)
                    {
                        if (userModel.UseADAuthentication.Value)
                        {
                            userModel.MustChangePassword = false;
                            userModel.PasswordNeverExpires = true;
                        }
                    }
                    // MarketSight - username needs to be upadted even if not visible in UI (special case from MarketSight)
                    // Local profile - email becomes username if username not visible in UI
                    var username = string.IsNullOrEmpty(userModel.Username) ? userModel.Email : userModel.Username;
                    // An empty project field becomes null; anything else must parse as an int, or
                    // int.Parse throws a FormatException.
                    int? audioMonitoringProject = string.IsNullOrEmpty(userModel.DefaultAudioMonitoringProject)
                        ? (int?)null : int.Parse(userModel.DefaultAudioMonitoringProject);
                    if (newUser)
                    {
                        // The new id is written back to the model so the group, strata and cache
                        // steps below act on the created user. A null AD flag is saved as false.
                        userModel.Id = DataContext.Current.User.CreateUser(username, userModel.Email ?? string.Empty, userModel.Password,
                            userModel.Title, userModel.FirstName, userModel.LastName, userModel.Description, userModel.Language,
                            userModel.TimeZone, userModel.Active, Session.User.Id, userModel.UseADAuthentication.GetValueOrDefault(), userModel.MustChangePassword,
                            userModel.PasswordNeverExpires, userModel.RemoteAgentPhoneNumber, audioMonitoringProject, null, null,
                            marketSightActive: userModel.MarketSightActive);
                    }
                    else
                    {
                        // The API token is passed on only for the caller's own profile, and only
                        // when the posted key decrypts to a ticket; in every other case null goes
                        // to UpdateUser. The ticket is assigned inside the condition, so the
                        // decryption runs only after the first two tests pass.
                        string APIToken = null;
                        AuthorizationTicket decryptedClientTicket;
                        if (!string.IsNullOrWhiteSpace(userModel.APIAccessKey) && userModel.Id == Session.User.Id && (decryptedClientTicket = SecurityTicketEncrypter.Instance.DecryptClientTicket(userModel.APIAccessKey)) != null)
                        {
                            APIToken = decryptedClientTicket.APIToken;
                        }
                        DataContext.Current.User.UpdateUser(userModel.Id, username, userModel.Email ?? string.Empty, userModel.Password,
                                userModel.Title, userModel.FirstName, userModel.LastName, userModel.Description, userModel.Language,
                                userModel.TimeZone, userModel.Active, userModel.Locked, Session.User.Id, userModel.UseADAuthentication,
                                userModel.MustChangePassword, userModel.PasswordNeverExpires, APIToken, userModel.RemoteAgentPhoneNumber, audioMonitoringProject,
                                userModel.MarketSightActive);

                        // For one's own profile, the session name, language and time zone are
                        // updated at once, and the parent page is asked to refresh.
                        if (userModel.Id == Session.User.Id)
                        {
                            Session.User.Name = username;
                            Session.Language = userModel.Language;
                            Session.TimeZone = System.TimeZoneInfo.FindSystemTimeZoneById(userModel.TimeZone);
                            ViewBag.RefreshParent = true;
                        }
                    }

                    // Group membership changes only in admin mode, and only for a new user or when
                    // GroupsChanged is set. A GroupIds value of "3,7" becomes [3, 7]. Strata are
                    // then created for the user, and the user's cached permissions are cleared so
                    // the new group rights apply.
                    if (!userModel.ProfileDisplayMode && (newUser || userModel.GroupsChanged))
                    {
                        var groupIds = string.IsNullOrEmpty(userModel.GroupIds) ? Enumerable.Empty<int>() : userModel.GroupIds.Split(',').Select((str) => int.Parse(str)).ToArray();
                        DataContext.Current.User.UpdateUserGroups(userModel.Id, groupIds, true);

                        DataContext.Current.User.CreateUserStrata(Session.User.Id, new List<int> { userModel.Id });

                        PermissionCache.ClearUserPermissions(userModel.Id, Session.CommandCenterUser.Id);
                    }
                    else if (Session.Language != userModel.Language || !Session.TimeZone.Equals(System.TimeZoneInfo.FindSystemTimeZoneById(userModel.TimeZone)))
                    {
                        // On one's own profile the session was just updated, so the test above is
                        // false there and RefreshParent is already set. For another user, it
                        // compares the edited language and time zone with the editor's own
                        // session.
                        ViewBag.RefreshParent = true;
                    }

                    // This line is reached only when nothing above threw, so CloseDialog is set
                    // only after a successful save.
                    ViewBag.CloseDialog = closeAdminDialog;
                }
                catch (PermissionDeniedException)
                {
                    // A PermissionDeniedException raised while saving is reported as a license
                    // violation on the MarketSightActive field, and the dialog stays open.
                    closeAdminDialog = false;
                    ModelState.AddModelError("MarketSightActive", ErrorMessages.LicenseViolation);
                }
                catch (ItemAlreadyExistsException)
                {
                    closeAdminDialog = false;
                    // The duplicate-name error is attached to whichever field supplied the
                    // username: Email when Username was blank.
                    ModelState.AddModelError(string.IsNullOrEmpty(userModel.Username) ? "Email" : "Username", ErrorMessages.UsernameAlreadyExist);
                }
                catch (ApplicationException ax)
                {
                    // Item already exists or cannot be deleted and it is ok,
                    // just display an error
                    closeAdminDialog = false;
                    // Catch blocks are tried in order, so the two specific exceptions above are
                    // handled before this general one. Any other ApplicationException message is
                    // shown as a model-level error.
                    ModelState.AddModelError(string.Empty, ax.Message);
                }

            }

            // The same model is rendered whether or not the save succeeded, so errors and the
            // ViewBag flags reach one view.
            return View(userModel);
        }

        public JsonNetActionResult GenerateAPIAcessKey()
        {
            // Without the APIAccess feature, the JSON result is null.
            string encryptedClientTicket = null;
            if (DataContext.Current.Security.HasPermission(Features.APIAccess, Session.User.Id))
            {
                // Use encription on client
                var authorizationTicket = new AuthorizationTicket(Session.ClientId, Session.User.Id, Convert.ToBase64String(Guid.NewGuid().ToByteArray()));
                encryptedClientTicket = SecurityTicketEncrypter.Instance.EncryptClientTicket(authorizationTicket);
            }
            return new JsonNetActionResult(encryptedClientTicket);
        }

        //-------- Link Manager for HTML Editor Controls users

        public ActionResult MediaSelector(int selectedItemId = 0, MediaType mediaType = MediaType.Image, string errorMessage = null)
        {
            IMultimediaFacade sectionFacade = DataContext.Current.Multimedia;
            // Lists categories from the client's own multimedia library, as opposed to the
            // external selector further down.
            var categories = sectionFacade.GetMultimediaCategories().ToArray();

            string webPath = sectionFacade.GetWebPath(Session.ClientId, Session.User.Id, 0);
            // The httpRuntime maxRequestLength value, which ASP.NET measures in kilobytes, is
            // passed to the model so the upload form can limit file size.
            var maxRequestLength = (ConfigurationManager.GetSection("system.web/httpRuntime") as System.Web.Configuration.HttpRuntimeSection).MaxRequestLength;
            var model = new MediaSelectorModel(categories, mediaType, false, webPath, selectedItemId, maxRequestLength);

            // An error message arrives here through the redirects from the upload and update
            // actions when a license limit is hit.
            if (errorMessage != null)
            {
                ModelState.AddModelError(@"", errorMessage);
            }

            return View(model);
        }

        [LibraryAuthorizationFilter(Libraries.ViewImageLibrary)]
        public JsonNetActionResult GetMultimediaFiles(int? categoryId, MediaType mediaType, string search, int pageStart, int pageLength)
        {
            // The final argument is true only for video requests.
            var result = DataContext.Current.Multimedia.GetMultimediaFiles(Session.User.Id, mediaType, categoryId, search,
                                                    pageStart, pageLength, mediaType == MediaType.Video);

            return new JsonNetActionResult(result);
        }

        [LibraryAuthorizationFilter(Libraries.ViewImageLibrary)]
        public JsonNetActionResult GetMultimediaFilesCount(int? categoryId, MediaType mediaType, string search)
        {
            // Uses the same filters as the paged query above, with the video flag set the same
            // way.
            var result = DataContext.Current.Multimedia.GetMultimediaFilesCount(Session.User.Id, mediaType, categoryId, search, mediaType == MediaType.Video);
            return new JsonNetActionResult(result);
        }

        [HttpPost]
        [LibraryAuthorizationFilter(Libraries.ModifyImageLibrary)]
        [SkipValidateJsonAntiForgeryToken]
        public JsonNetActionResult UpdloadFileFromRichTextEditor(HttpPostedFileBase @file, int mediaTypeId, bool overwriteExistingFile = false)
        {
            // Rich-text uploads go into a category named "Uploaded", which is created the first
            // time it is missing.
            var imageCategory = DataContext.Current.Multimedia.GetMultimediaCategory("Uploaded");
            var categoryId = 0;

            if (imageCategory != null)
            {
                categoryId = imageCategory.Id;
            }
            else
            {
                categoryId = DataContext.Current.Multimedia.CreateCategory("Uploaded");
            }

            // Only image/... and video/... content types are accepted. Anything else returns a
            // JSON error object instead of throwing.
            var contentType = MimeTypesHelper.GetContentType(file);

            if (!(contentType.StartsWith("image") || contentType.StartsWith("video")))
            {
                return new JsonNetActionResult(new { Error = "The file type uploaded is not supported!" });
            }

            // The path is stripped before the name is rebuilt. For "C:\pics\logo.png", fileName is
            // "logo" and fileFullName is "logo.png".
            var fileName = Path.GetFileNameWithoutExtension(file.FileName);
            var fileFullName = $"{fileName}{Path.GetExtension(file.FileName)}";
            var location = IsExternalUrl(fileFullName) ? MultimediaFilesHelper.UrlUploadTypes.Item1 : "Local";

            var facade = DataContext.Current.Multimedia;

            var existingFileId = 0;

            // With overwrite on, an existing file is looked up by its name without the extension.
            // If found, it is replaced through UpdateMedia with the posted file; if not, a new
            // file is created. With overwrite off, a new file is always created.
            if (overwriteExistingFile)
            {
                existingFileId = facade.GetFileId(fileName);

                if (existingFileId > 0)
                {
                    facade.UpdateMedia(Session.User.Id, existingFileId, fileName, mediaTypeId, categoryId,
                                   string.Empty, location, file, fileFullName);
                }
                else
                {
                    facade.CreateFile(Session.User.Id, fileName, mediaTypeId, categoryId, 0,
                                       string.Empty, GetFileContent(file), fileFullName);
                }
            }
            else
            {
                facade.CreateFile(Session.User.Id, fileName, mediaTypeId, categoryId, 0,
                                       string.Empty, GetFileContent(file), fileFullName);
            }

            // The editor receives the library's web path with the full file name appended.
            return new JsonNetActionResult(new
            {
                url = $"{DataContext.Current.Multimedia.GetWebPath(Session.ClientId, Session.User.Id, 0)}{fileFullName}"
            });
        }

        private bool IsExternalUrl(string _fileUrl)
        {
            return (_fileUrl.ToLower().StartsWith(@"http://") ||
                    _fileUrl.ToLower().StartsWith(@"https://"));
        }

        /// <summary>
        /// Reads the whole upload into memory and returns it as a byte array.
        /// </summary>
        private byte[] GetFileContent(HttpPostedFileBase file)
        {
            using (var ms = new MemoryStream())
            {
                file.InputStream.CopyTo(ms);
                return ms.ToArray();
            }
        }

        [LibraryAuthorizationFilter(Libraries.ModifyImageLibrary)]
        public RedirectToRouteResult UploadNewMedia(string Name, string Description, int CategoryId, int MediaTypeId,
                                          string Location, HttpPostedFileBase file = null, string ExternalUrl = null)
        {
            byte[] fileData = null;
            int newFileId = 0;
            string originalName;
            // MediaTypeId is cast to byte first. In C#'s default unchecked context only the low 8
            // bits remain, so 257 would become 1.
            MediaType mediaType = (MediaType)(byte)MediaTypeId;
            try
            {
                // A "Local" upload reads the posted file's bytes and keeps its file name. Any
                // other location sends no bytes and uses the external URL as the original name.
                if (Location == "Local")
                {
                    using (var ms = new MemoryStream())
                    {
                        file.InputStream.CopyTo(ms);
                        fileData = ms.ToArray();
                    }
                    originalName = file.FileName;
                }
                else
                {
                    originalName = ExternalUrl;
                }
                // newFileId stays 0 if CreateFile throws, so the error redirect selects nothing.
                newFileId = DataContext.Current.Multimedia.CreateFile(Session.User.Id, Name, MediaTypeId, CategoryId, 0,
                                                      Description, fileData, originalName);
            }
            catch (OutOfLicenseException x)
            {
                // A license failure sends the user back to the selector with the exception message
                // shown as an error.
                return RedirectToAction("MediaSelector", "Shared", new { selectedItemId = newFileId, mediaType = mediaType, errorMessage = x.Message });
            }
            return RedirectToAction("MediaSelector", "Shared", new { selectedItemId = newFileId, mediaType = mediaType });
        }

        [LibraryAuthorizationFilter(Libraries.ModifyImageLibrary)]
        public RedirectToRouteResult UpdateMedia(int FileId, string Name, int MediaTypeId, int CategoryId,
                                         string Description, string Location, HttpPostedFileBase file = null, string ExternalUrl = null)
        {
            // Follows the same flow as UploadNewMedia, except that the existing FileId is kept in
            // both redirects.
            byte[] fileData = null;
            string originalName;
            MediaType mediaType = (MediaType)(byte)MediaTypeId;
            try
            {
                if (Location == "Local")
                {
                    using (var ms = new MemoryStream())
                    {
                        file.InputStream.CopyTo(ms);
                        fileData = ms.ToArray();
                    }
                    originalName = file.FileName;
                }
                else
                {
                    originalName = ExternalUrl;
                }
                DataContext.Current.Multimedia.UpdateFile(Session.User.Id, FileId, Name, MediaTypeId, CategoryId, 0,
                                          Description, fileData, originalName);
            }
            catch (OutOfLicenseException x)
            {
                return RedirectToAction("MediaSelector", "Shared", new { selectedItemId = FileId, mediaType = mediaType, errorMessage = x.Message });
            }
            return RedirectToAction("MediaSelector", "Shared", new { selectedItemId = FileId, mediaType = mediaType });
        }

        /// <summary>
        /// Returns the image id for the image file name.
        /// </summary>
        [LibraryAuthorizationFilter(Libraries.ViewImageLibrary)]
        [SkipValidateJsonAntiForgeryToken]
        public JsonNetActionResult VerifyFileNameIdExists(string fileName)
        {
            // Only the id from the name lookup in the client library is returned.
            var result = DataContext.Current.Multimedia.GetFileId(fileName);

            return new JsonNetActionResult(result);
        }

        public ActionResult MediaExternalSelector(int selectedItemId = 0, MediaType mediaType = MediaType.Image, string errorMessage = null, bool includeBaseCategory = false)
        {
            // Categories come from the multi-mode image store; includeBaseCategory decides whether
            // the base category is listed.
            var categories = MultiModeContext.Current.Media.GetImageCategories(includeBaseCategory);

            // Every "/A4S" in the survey site URL, matched case-insensitively, is replaced by "/",
            // and "Torrira.Image.Manager/" is appended to form the web path for images.
            string webPath = string.Format("{0}Torrira.Image.Manager/", Regex.Replace(SitesInfo.Current.A4SurveyUrl, "/A4S", @"/", RegexOptions.IgnoreCase));
            var maxRequestLength = (ConfigurationManager.GetSection("system.web/httpRuntime") as System.Web.Configuration.HttpRuntimeSection).MaxRequestLength;
            // The true argument marks the model as using the external store.
            var model = new MediaSelectorModel(categories, mediaType, true, webPath, selectedItemId, maxRequestLength);

            if (errorMessage != null)
            {
                ModelState.AddModelError(@"", errorMessage);
            }

            return View("MediaSelector", model);
        }

        public JsonNetActionResult GetMediaExternalCategories()
        {
            var categories = MultiModeContext.Current.Media.GetImageCategories(true);
            // Both sets are returned: Categories without the base category, and AllCategories with
            // it.
            return new JsonNetActionResult(new { Categories = categories.Where(x => !x.IsBaseCategory), AllCategories = categories });
        }

        [LibraryAuthorizationFilter(Libraries.ViewImageLibrary)]
        public JsonNetActionResult GetExternalMultimediaFiles(int? categoryId, MediaType mediaType, string search,
                                            int pageStart, int pageLength, int pageIndex = 0)
        {
            // Paging uses pageIndex and pageLength, and a null categoryId is sent as 0.
            var result = MultiModeContext.Current.Media.GetImages(categoryId ?? 0, pageIndex, pageLength, search);
            return new JsonNetActionResult(result);
        }

        [LibraryAuthorizationFilter(Libraries.ViewImageLibrary)]
        public JsonNetActionResult GetExternalMultimediaFilesCount(int? categoryId, MediaType mediaType, string search)
        {
            // The count is taken by enumerating the images returned for page 0 with length 0.
            var result = MultiModeContext.Current.Media.GetImages(categoryId ?? 0, 0, 0, search).Count();
            return new JsonNetActionResult(result);
        }

        [LibraryAuthorizationFilter(Libraries.ModifyImageLibrary)]
        public RedirectToRouteResult UploadNewExternalMedia(string Name, string Description, int CategoryId, int MediaTypeId,
                                          string Location, HttpPostedFileBase file = null, string ExternalUrl = null)
        {
            byte[] fileData = null;
            var newFileId = 0;
            // The same byte cast as in UploadNewMedia applies here.
            var mediaType = (MediaType)(byte)MediaTypeId;
            try
            {
                // Only a "Local" upload sends bytes; for any other location, fileData stays null
                // when AddImage is called.
                if (Location == "Local")
                {
                    using (var ms = new MemoryStream())
                    {
                        file.InputStream.CopyTo(ms);
                        fileData = ms.ToArray();
                    }
                }

                newFileId = MultiModeContext.Current.Media.AddImage(Session.User.Id, Name, CategoryId, fileData);
            }
            catch (OutOfLicenseException x)
            {
                // Both redirects set includeBaseCategory, so after an upload the selector also
                // lists the base category.
                return RedirectToAction("MediaExternalSelector", "Shared", new { selectedItemId = newFileId, mediaType = mediaType, errorMessage = x.Message, includeBaseCategory = true });
            }

            return RedirectToAction("MediaExternalSelector", "Shared", new { selectedItemId = newFileId, mediaType = mediaType, includeBaseCategory = true });
        }

        [LibraryAuthorizationFilter(Libraries.ModifyImageLibrary)]
        public RedirectToRouteResult UpdateExternalMedia(int FileId, string Name, int MediaTypeId, int CategoryId,
                                       string Description, string Location, HttpPostedFileBase file = null, string ExternalUrl = null)
        {
            byte[] fileData = null;
            var mediaType = (MediaType)(byte)MediaTypeId;
            try
            {
                if (Location == "Local")
                {
                    using (var ms = new MemoryStream())
                    {
                        file.InputStream.CopyTo(ms);
                        fileData = ms.ToArray();
                    }
                }

                // The existing FileId is kept for the redirects whether or not the update throws.
                MultiModeContext.Current.Media.UpdateImage(Session.User.Id, FileId, Name, CategoryId, fileData);
            }
            catch (OutOfLicenseException x)
            {
                return RedirectToAction("MediaExternalSelector", "Shared", new { selectedItemId = FileId, mediaType = mediaType, errorMessage = x.Message, includeBaseCategory = true });
            }
            return RedirectToAction("MediaExternalSelector", "Shared", new { selectedItemId = FileId, mediaType = mediaType, includeBaseCategory = true });
        }

        /// <summary>
        /// Returns the image id for the image file name.
        /// </summary>
        [LibraryAuthorizationFilter(Libraries.ViewImageLibrary)]
        public JsonNetActionResult VerifyExternalFileNameIdExists(string fileName)
        {
            // Searches the images returned by GetImages(0, int.MaxValue, 0) for a case-insensitive
            // name match. If there is none, 0 is returned.
            var result = MultiModeContext.Current.Media.GetImages(0, int.MaxValue, 0).FirstOrDefault(x => x.Name.Equals(fileName, StringComparison.OrdinalIgnoreCase));
            return new JsonNetActionResult(result?.Id ?? 0);
        }

        [LibraryAuthorizationFilter(Libraries.ModifyImageLibrary)]
        public JsonNetActionResult DeleteExternalImage(int imageId)
        {
            // Always answers done = true once DeleteImage returns.
            MultiModeContext.Current.Media.DeleteImage(imageId);
            return new JsonNetActionResult(new { done = true });
        }
        //End - Media Manager

        //Begin - Message

        public JsonNetActionResult GetUnreadMessagesCount()
        {
            int count = 0;
            // Unread messages are counted only in multi-mode; otherwise the count stays 0.
            if (StateManagement.Context.Current.Session.HasFlag(ApplicationMode.MultiMode))
            {
                count = MultiModeContext.Current.Messaging.GetMessagesCount();
            }
            return new JsonNetActionResult(count);
        }

        public JsonNetActionResult GetUnreadNotificationsCount()
        {
            // The count comes from the signed-in user's subscriber service.
            return new JsonNetActionResult(DataContext.Current.User.GetSubscriberService(Session.User.Id).GetUnreadEventsCount());
        }

        //END - Message
        public ActionResult TaskHistory(int extractionId, string name)
        {
            return View(new TaskHistoryModel(extractionId, name));
        }

        [SurveyAuthorizationFilter(Permissions.ExtractResults)]
        public JsonNetGridActionResult GetTaskHistory(DataTableParamsDTO tableParams, int taskId)
        {
            // Task history rows are fetched with the grid's paging parameters and the session
            // language.
            return new JsonNetGridActionResult(DataContext.Current.Task.GetTaskHistory(tableParams, taskId, Session.Language));
        }

        public JsonNetActionResult GetScheduleSummary(DateTime? startDate, ScheduleFrequence frequence, bool repeat,
           ScheduleForType type, int? interval, DateTime? endDate, int? hours, bool mo, bool tu, bool wed, bool th, bool fr, bool sa, bool su)
        {
            // Weekdays ORs together the flag of each ticked day, so ticking only mo and fr gives
            // Monday | Friday, and ticking none gives 0. A null interval or hours becomes 0.
            // repeat selects Recurring instead of Once, and the session time zone is used
            // throughout.
            var schedule = new ScheduleDefinition(Context.Current.Session.TimeZone)
            {
                StartDate = startDate,
                EndDate = endDate,
                Weekdays = ((su ? (int)ScheduleWeekdays.Sunday : 0) |
                           (mo ? (int)ScheduleWeekdays.Monday : 0) |
                           (tu ? (int)ScheduleWeekdays.Tuesday : 0) |
                           (wed ? (int)ScheduleWeekdays.Wednesday : 0) |
                           (th ? (int)ScheduleWeekdays.Thursday : 0) |
                           (fr ? (int)ScheduleWeekdays.Friday : 0) |
                           (sa ? (int)ScheduleWeekdays.Saturday : 0)),
                FrequenceInterval = interval ?? 0,
                Frequence = frequence,
                ScheduleType = repeat ? Evsano.API.Schedule.ScheduleType.Recurring : Evsano.API.Schedule.ScheduleType.Once,
                HourInterval = hours ?? 0
            };

            var summary = new
            {
                Summary = schedule.GetSummary(type)
            };

            return new JsonNetActionResult(summary);
        }

        public ActionResult ScheduleEditor(int surveyId, int exportId)
        {
            // The task's XML configuration is deserialized using its stored type name and cast to
            // the export configuration. A missing task gives an empty name and a new schedule.
            var task = DataContext.Current.Task.GetTask(exportId);
            var taskConfig = task == null ? null : (DTSBaseExportTaskConfiguration)Serializer.Deserialize(task.XMLConfiguration, task.ConfigurationType);
            var taskName = string.Empty;
            if (task != null)
                taskName = task.Name;
            var scheduleDefinition = taskConfig != null && taskConfig.Schedule != null ? taskConfig.Schedule :
                new ScheduleDefinition(Context.Current.Session.TimeZone);

            return View(new ScheduleDefinitionModel(surveyId, exportId, taskName, scheduleDefinition,
                ConfigManager.ApplicationConfig.IsSaaS, ScheduleForType.Export, "ScheduleEditor"));
        }

        [HttpPost]
        public ActionResult ScheduleEditor(ScheduleDefinitionModel model)
        {
            var task = DataContext.Current.Task.GetTask(model.Id);

            // ValidDefinition is called first, so its errors reach ModelState even when the task
            // does not exist.
            if (model.ValidDefinition(ModelState) && task != null)
            {
                var savedConfig = (DTSBaseExportTaskConfiguration)Serializer.Deserialize(task.XMLConfiguration, task.ConfigurationType);

                // A blank FTP password is restored from the saved schedule before the posted
                // definition is finalized and copied into the saved configuration.
                UpdateSchedulePassword(model.Schedule, savedConfig.Schedule);
                model.UpdateDefinition();
                savedConfig.Schedule = model.Schedule;

                // If schedule does not have the initial date, set the status being reschedule to recalculate the initial/next date
                var runTime = model.GetInitialScheduleDate(Context.Session.TimeZone);
                // A computed first run means a Recurring, Pending task. Without one, the task is
                // saved as NotScheduled and keeps its current status.
                var scheduleType = runTime.HasValue ? ScheduleType.Recurring : ScheduleType.NotScheduled;
                var status = runTime.HasValue ? TaskStatus.Pending : task.StatusEnum;

                // The export task is saved with an empty description. The import editor below
                // passes task.Description instead.
                DataContext.Current.Task.UpdateTask(Session.User.Id, model.SurveyId, model.Id, task.Name, string.Empty,
                    scheduleType, runTime, status, Serializer.Serialize(savedConfig), savedConfig.GetType().ToString(),
                    TaskApplication.ResultExtraction, savedConfig.DataFormat, null, Session.TimeZone);

                ViewBag.CloseDialog = true;
            }

            return View(model);
        }

        [SurveyAuthorizationFilter(Permissions.ViewDistribution)]
        public ActionResult DistributionScheduleEditor(int surveyId, int distributionId)
        {
            var distribution = DataContext.Current.Distribute.GetDistribution(distributionId);
            // A distribution stores its schedule as JSON. A null, empty or missing schedule falls
            // back to a new ScheduleDefinition.
            var jsonScheduleDefinition = (distribution == null || string.IsNullOrEmpty(distribution.Schedule)) ? null : distribution.Schedule;
            var distributionSchedule = jsonScheduleDefinition != null ? JsonConvert.DeserializeObject<ScheduleDefinition>(jsonScheduleDefinition) : null;
            string distributionName = distribution != null ? distribution.Name : string.Empty;

            distributionSchedule = distributionSchedule ?? new ScheduleDefinition(Context.Current.Session.TimeZone);

            return View("ScheduleEditor", new ScheduleDefinitionModel(surveyId, distributionId, distributionName, distributionSchedule,
                ConfigManager.ApplicationConfig.IsSaaS, ScheduleForType.Email, "DistributionScheduleEditor"));
        }

        [HttpPost]
        [SurveyAuthorizationFilter(Permissions.ModifyDistribution)]
        public ActionResult DistributionScheduleEditor(ScheduleDefinitionModel model)
        {
            var distribution = DataContext.Current.Distribute.GetDistribution(model.Id);

            if (model.ValidDefinition(ModelState) && distribution != null)
            {
                // The FTP password is carried over only when a schedule was stored before.
                if (distribution.Schedule != null)
                {
                    UpdateSchedulePassword(model.Schedule, JsonConvert.DeserializeObject<ScheduleDefinition>(distribution.Schedule));
                }

                model.UpdateDefinition();
                var schedule = JsonConvert.SerializeObject(model.Schedule);

                var runTime = model.GetInitialScheduleDate(Context.Session.TimeZone);
                // Distributions use OneTimeOnly and Scheduled where tasks use Recurring and
                // Pending. Without a run time they become NotScheduled and keep their current
                // status.
                var scheduleType = runTime.HasValue ? ScheduleType.OneTimeOnly : ScheduleType.NotScheduled;
                var status = runTime.HasValue ? TaskStatus.Scheduled : (TaskStatus)distribution.Status;

                // Status, run time, schedule type and the JSON schedule are saved in a single
                // call.
                DataContext.Current.Distribute.UpdateDistributionStatus(Session.User.Id, distribution.Id, status, runTime, scheduleType, schedule);
                ViewBag.CloseDialog = true;
            }

            return View("ScheduleEditor", model);
        }

        [SurveyAuthorizationFilter(Permissions.ImportSample)]
        public ActionResult ImportScheduleEditor(int surveyId, int importId)
        {
            var task = DataContext.Current.Task.GetTask(importId);
            var taskConfig = task == null ? null : (DTSBaseImportTaskConfiguration)Serializer.Deserialize(task.XMLConfiguration, task.ConfigurationType);
            var taskName = string.Empty;
            if (task != null)
                taskName = task.Name;
            var scheduleDefinition = taskConfig != null && taskConfig.Schedule != null ? taskConfig.Schedule :
                new ScheduleDefinition(Context.Current.Session.TimeZone);

            // The FTP connection is always created so the import editor has an object to bind its
            // FTP fields to.
            if (scheduleDefinition.FTPConnection == null)
            {
                scheduleDefinition.FTPConnection = new FTPConnection();
            }

            return View("ScheduleEditor", new ScheduleDefinitionModel(surveyId, importId, taskName, scheduleDefinition,
                ConfigManager.ApplicationConfig.IsSaaS, ScheduleForType.Import, "ImportScheduleEditor"));
        }

        [HttpPost]
        [SurveyAuthorizationFilter(Permissions.ImportSample)]
        public ActionResult ImportScheduleEditor(ScheduleDefinitionModel model)
        {
            var task = DataContext.Current.Task.GetTask(model.Id);

            if (model.ValidDefinition(ModelState) && task != null)
            {
                // Follows the same flow as the export editor, but with the import configuration
                // type and the SampleImportation application.
                var savedConfig = (DTSBaseImportTaskConfiguration)Serializer.Deserialize(task.XMLConfiguration, task.ConfigurationType);

                UpdateSchedulePassword(model.Schedule, savedConfig.Schedule);
                model.UpdateDefinition();
                savedConfig.Schedule = model.Schedule;

                // If schedule does not have the initial date, set the status being reschedule to recalculate the initial/next date
                var runTime = model.GetInitialScheduleDate(Context.Session.TimeZone);
                var scheduleType = runTime.HasValue ? ScheduleType.Recurring : ScheduleType.NotScheduled;
                var status = runTime.HasValue ? TaskStatus.Pending : task.StatusEnum;

                DataContext.Current.Task.UpdateTask(Session.User.Id, model.SurveyId, model.Id, task.Name, task.Description,
                    scheduleType, runTime, status, Serializer.Serialize(savedConfig), savedConfig.GetType().ToString(),
                    TaskApplication.SampleImportation, savedConfig.DataFormat, null, Session.TimeZone);

                ViewBag.CloseDialog = true;
            }

            return View("ScheduleEditor", model);
        }

        /// <summary>
        /// Copies the saved FTP password into the new schedule when the posted password is empty or
        /// whitespace but not null, and the saved password is non-empty. A posted "" over a saved
        /// "x" becomes "x". A posted null or a non-blank password is left as it is.
        /// </summary>
        public void UpdateSchedulePassword(ScheduleDefinition newSchedule, ScheduleDefinition savedConfig)
        {
            if (newSchedule != null
                && newSchedule.FTPConnection != null
                && newSchedule.FTPConnection.Password != null
                && string.IsNullOrWhiteSpace(newSchedule.FTPConnection.Password)
                && savedConfig != null
                && savedConfig.FTPConnection != null
                && !string.IsNullOrEmpty(savedConfig.FTPConnection.Password))
            {
                newSchedule.FTPConnection.Password = savedConfig.FTPConnection.Password;
            }
        }

        [PanelAuthorizationFilter(PanelPermissions.ModifySample)]
        public ActionResult PanelSampleScheduleEditor(int taskId)
        {
            var task = DataContext.Current.Task.GetTask(taskId);
            var taskConfig = task == null ? null : (Evsano.API.Panel.LinkSampleToSurveyTaskConfig)Serializer.Deserialize(task.XMLConfiguration, task.ConfigurationType);
            var taskName = string.Empty;

            if (task != null)
            {
                // The editor title uses the linked sample's name when the sample exists, and the
                // task name otherwise.
                var sample = DataContext.Current.Panel.GetSample(taskConfig.SampleId);
                taskName = sample != null ? sample.Name : task.Name;
            }

            var scheduleDefinition = taskConfig != null && taskConfig.Schedule != null ? taskConfig.Schedule :
                new ScheduleDefinition(Context.Current.Session.TimeZone);

            // Survey id 0 is passed because this schedule belongs to a panel sample task.
            return View("ScheduleEditor",
                new ScheduleDefinitionModel(0, taskId, taskName, scheduleDefinition, ConfigManager.ApplicationConfig.IsSaaS,
                ScheduleForType.PanelSample, "PanelSampleScheduleEditor"));
        }

        [HttpPost]
        [PanelAuthorizationFilter(PanelPermissions.ModifySample)]
        public ActionResult PanelSampleScheduleEditor(ScheduleDefinitionModel model)
        {
            var task = DataContext.Current.Task.GetTask(model.Id);
            if (model.ValidDefinition(ModelState) && task != null)
            {
                var taskConfig = (Evsano.API.Panel.LinkSampleToSurveyTaskConfig)Serializer.Deserialize(task.XMLConfiguration, task.ConfigurationType);

                UpdateSchedulePassword(model.Schedule, taskConfig.Schedule);
                model.UpdateDefinition();

                taskConfig.Schedule = model.Schedule;

                // If schedule does not have the initial date, set the status being reschedule to recalculate the initial/next date
                var runTime = model.GetInitialScheduleDate(Context.Session.TimeZone);
                var scheduleType = runTime.HasValue ? ScheduleType.Recurring : ScheduleType.NotScheduled;
                var status = runTime.HasValue ? TaskStatus.Pending : task.StatusEnum;

                // The task's configuration is saved first. A sample processing task is then
                // created for the session's panel, using the computed run time, type and status.
                DataContext.Current.Task.UpdateTaskConfig(model.Id, Session.User.Id, Serializer.Serialize(taskConfig));

                DataContext.Current.Panel.CreateSampleProcessingTask(Session.User.Id, Session.PanelId, taskConfig.SampleId, runTime, scheduleType, status);
            
                ViewBag.CloseDialog = true;
            }
            return View("ScheduleEditor", model);
        }

        /// <summary>
        /// Open to anonymous callers; HandleError is applied to this action as well.
        /// </summary>
        [AllowAnonymous]
        [HandleError]
        public ActionResult Error()
        {
            return View();
        }

        public JsonNetActionResult GetDataTableConfiguration(string type, int itemId)
        {
            // The page type name and item id select which stored data-table layout is returned for
            // the user.
            return GetComponentConfiguration<DataTableConfigDTO>(UserPageConfigurationType.DataTable, type, itemId);
        }

        public JsonNetActionResult UpdateDataTableConfiguration(string type, int itemId, DataTableConfigDTO config)
        {
            // Saves the data-table layout under the same page type and item id used by the getter
            // above.
            return UpdateComponentConfiguration(UserPageConfigurationType.DataTable, type, itemId, config);
        }

        public JsonNetActionResult GetListViewConfiguration(string type, int itemId)
        {
            // Same lookup as the data-table getter, for list views.
            return GetComponentConfiguration<ListViewConfigDTO>(UserPageConfigurationType.ListView, type, itemId);
        }

        public JsonNetActionResult UpdateListViewConfiguration(string type, int itemId, ListViewConfigDTO config)
        {
            // Saves the list-view layout under the same key scheme.
            return UpdateComponentConfiguration(UserPageConfigurationType.ListView, type, itemId, config);
        }

        public JsonNetActionResult UpdateUserPageConfiguration(int surveyId, int id, string settings)
        {
            // The settings string is stored as posted, keyed by configuration id, user and survey.
            DataContext.Current.Configuration.UpdateUserPageConfiguration(id, this.Session.User.Id, surveyId, settings);

            return new JsonNetSuccessActionResult(string.Empty);
        }

        private JsonNetActionResult GetComponentConfiguration<T>(UserPageConfigurationType componentType, string pageType, int itemId)
        {
            T configuration = default(T);
            UserPageConfigurationType pageTypeId;
            // Enum.TryParse accepts a member name, or a numeric string such as "3". Without a
            // positive client id or a parsable type, default(T) is returned.
            if (Session.ClientId > 0 && Enum.TryParse(pageType, out pageTypeId))
            {
                configuration = DataContext.Current.Configuration.GetUserPageConfiguration<T>(Session.User.Id, itemId, componentType, (int)pageTypeId);
            }
            return new JsonNetActionResult(configuration);
        }

        private JsonNetActionResult UpdateComponentConfiguration<T>(UserPageConfigurationType componentType, string pageType, int itemId, T config)
        {
            UserPageConfigurationType pageTypeId;
            // The configuration is saved only when there is a client, the page type parses and
            // config is not null. The response is done = true either way, so the caller cannot
            // tell whether anything was skipped.
            if (Session.ClientId > 0 && Enum.TryParse(pageType, out pageTypeId) && config != null)
            {
                // The configuration is stored as a JSON string from Json.NET.
                DataContext.Current.Configuration.CreateOrUpdateConfiguration(componentType, this.Session.User.Id, itemId, (int)pageTypeId, JsonConvert.SerializeObject(config));
            }
            return new JsonNetActionResult(new { done = true });
        }

        public FileContentResult PortalImage(int? id)
        {
            // Without an id or stored image data, the action returns null, which MVC renders as an
            // empty response.
            if (id.HasValue)
            {
                var image = DataContext.Current.Portal.GetImageData(id.Value);

                if (image != null)
                {
                    // Every portal image is served with the image/bmp content type.
                    return File(image, @"image/bmp");
                }
            }

            return null;
        }

        public JsonNetActionResult GetDispositionCodes()
        {   // assemble enum as items list, pass it to the grid
            // Every DispositionCode except Empty is listed. Its text comes from the Types
            // resources under "DispositionCode" plus the member name, and a missing resource gives
            // null text.
            var items = Enum.GetValues(typeof(DispositionCode))
                .Cast<DispositionCode>()
                .Where(x => x != DispositionCode.Empty)
                .Select(p => new
                {
                    id = (int)p,
                    text = Resources.Types.ResourceManager.GetString(string.Format("DispositionCode{0}", p))
                });
            return new JsonNetActionResult(items);
        }

        private string GetSessionWarningTime()
        {
            // The warning delay, in minutes, comes from configuration and defaults to 5.
            var warningDelay = ConfigManager.ApplicationConfig.GetInt("Timeout_WarningDelay", 5);//first take it from web.config.
            var timeoutNotificationInterval = new TimeSpan(0, 0, warningDelay, 0);

            var sessionTimeOut = new TimeSpan(0, 0, HttpContext.Session.Timeout, 0);

            // The warning time is now (UTC) plus the session timeout, minus the delay. With a
            // 20-minute timeout and a 5-minute delay, the warning falls 15 minutes from now.
            var warnigRunTime = DateTime.UtcNow + sessionTimeOut - timeoutNotificationInterval;

            // The "s" format writes the sortable date and time without a zone designator, even
            // though the value is UTC.
            return warnigRunTime.ToString("s");
        }

        public JsonNetActionResult SessionKeepAlive()
        {
            // Returns the user id and a warning time worked out again from the current moment.
            var lastReqest = new { userId = Session.User.Id, warigRunTime = GetSessionWarningTime() };

            return new JsonNetActionResult(lastReqest);
        }

        [AllowAnonymous]
        public JsonNetActionResult GetTimeOutConfiguration()
        {
            // Each timing value falls back to 5 when it is missing from configuration.
            var interval = ConfigManager.ApplicationConfig.GetInt("Timeout_VerificationInterval", 5);
            var popUpText = new
            {
                title = Resources.Titles.TimeoutWarningPopUp,
                block = Resources.BlockTexts.TimeoutWarningPopUp,
                label = Resources.Labels.TimeoutWarningPopUp,
                logOff = Resources.Labels.LogOff
            };

            // Bundles the countdown, the check interval, the first warning time and the localized
            // popup texts into one object for the client.
            var timeoutConfig = new
            {
                countdownSeconds = ConfigManager.ApplicationConfig.GetInt("Timeout_Countdown", 5),
                verificationInterval = interval,
                warigRunTime = GetSessionWarningTime(),
                text = popUpText
            };

          
            return new JsonNetActionResult(timeoutConfig);


        }
    }
}
