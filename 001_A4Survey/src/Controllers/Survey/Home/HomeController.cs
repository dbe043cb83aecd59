/*
 * Serves the survey list page, its dialogs and its JSON endpoints. Each action reads the current
 * user and client from the session and hands the work to DataContext.Current or SurveyContext. GET
 * actions build view models carrying permission and license flags. POST actions check ModelState,
 * call the data layer, and turn known business exceptions into model errors so the same dialog is
 * shown again with a message. The JSON actions act on one or many surveys or folders and reply
 * with a success flag, some also with the fresh count of active surveys; CopySurvey's POST reuses
 * CreateSurvey, and DeleteSurveys reuses DeleteSurvey.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.UI;
using Evsano.API.DTO;
using Evsano.API.Entities;
using Evsano.API.Enums.Client;
using Evsano.API.Enums.Security;
using Evsano.API.Survey;
using Evsano.Data;
using A4Survey.Areas.Survey.Models;
using A4Survey.Filters;
using A4Survey.Helpers;
using A4Survey.Results;
using Evsano.API.Exceptions;
using Torrira.SAT.BLL;
using static Torrira.SAT.BLL.ContextProvider;
using Torrira.A4Panel.Services;
using System.Web.Mvc.Html;
using Torrira.Notifications.Services;
using Microsoft.ApplicationInsights;
using Torrira.Notifications.Core;

namespace A4Survey.Controllers.Survey.Home
{
    /// <summary>
    /// Every action depends on the session holding a current user, since each reads Session.User.Id
    /// or Context.Session.User.Id without a null check.
    /// </summary>
    [EvsanoSurveyFilter]
    public class HomeController : Controller
    {
        public ActionResult Index()
        {
            // Falls back to folder id 1 when the user sees no folders, so the permission checks
            // below still have a folder to test.
            var rootFolderId = 1;
            var folders = DataContext.Current.Survey.GetFolders(Session.User.Id, false);
            var foldersCount = folders.Count();
            // The first folder returned is taken as the root, and the create and delete flags are
            // checked against it only, not against each folder.
            var rootFolder = folders.FirstOrDefault();
            if (rootFolder != null)
            {
                rootFolderId = rootFolder.Id;
            }

            // The folder tree is shown only when more than one folder is returned: 1 folder gives
            // false, 3 give true. Creating needs both a passing TotalSurveys license check and
            // Modify on the root folder. The recycle bin counts as enabled when the client's
            // retention is above zero days.
            var model = new MySurveysModel
            {
                RootFolderId = rootFolderId,
                ActiveSurveysCount = DataContext.Current.Survey.GetSurveysCount(Session.User.Id, true),
                DisplayFoldersTree = foldersCount > 1,
                CanCreateSurveys = DataContext.Current.License.Check(LicenseCounterType.TotalSurveys) && DataContext.Current.Security.HasPermission(Permissions.Modify, rootFolderId, Session.User.Id),
                
                CanManagePermissions = DataContext.Current.License.HasFeature(FeatureType.ManageUserPermissions) && DataContext.Current.Security.HasPermission(Features.ModifyUsersAndGroups, Session.User.Id),
                CanDeleteSurveys = DataContext.Current.Security.HasPermission(Permissions.Delete, rootFolderId, Session.User.Id),
                CanAccessMarketSight = !String.IsNullOrWhiteSpace(Session.MarketSight.UserId),
                MarketSightEnabled = !String.IsNullOrWhiteSpace(Session.MarketSight.AccountId),
                RecybleBinEnabled = DataContext.System.GetClient(Context.Session.ClientId, true).RecycleBinRetentionInDays > 0,
                ExpiringLicenseMessage = LicenseHelper.GetExpiringLicenseMessage()
            };
            // Set after construction because it depends on ExpiringLicenseMessage, which the
            // initializer fills; a null message means no notice.
            model.HasExpirationNotification = model.ExpiringLicenseMessage != null;
            return View(model);
        }

        public ViewResult CreateSurvey(int folderId, int id=0)
        {
            // UseS2 is read from the client feature toggle only when a client id is set; with
            // ClientId 0 it stays false and no setting is queried. id defaults to 0 when it is not
            // given.
            var model = new CreateSurveyModel
            {
                Id = id,
                FolderId = folderId,
                CanPublishInMarketSight = !String.IsNullOrWhiteSpace(Session.MarketSight.AccountId),
                HasViewSurveyTemplateLibraryPermission = DataContext.Current.Security.HasPermission(Libraries.ViewSurveyTemplateLibrary, Session.User.Id),
                UseS2 = DataContext.Current.ClientId != 0 && DataContext.Current.Configuration.GetClientSetting(FeatureToggleKey.UseS2.ToString(), false)
            };
            return View(model);
        }

        [HttpPost]
        [CloseDialogFilter]
        public ActionResult CreateSurvey(CreateSurveyModel model)
        {
            // Invalid input skips all work and redisplays the form with its validation errors.
            if (ModelState.IsValid)
            {
                try
                {
                    // The template and copy branches each need a positive source id; a Template or
                    // Copy source whose id is 0 falls through to creating a blank survey.
                    if (model.Source == SurveySource.Template && model.TemplateId > 0)
                    {
                        model.Id = SurveyContext.CreateSurveyFromTemplate(Session.ClientId, Session.User.Id, model.Name, model.FolderId, model.TemplateId, model.IsOffline, model.UseS2, Session.Language);
                    }
                    else if (model.Source == SurveySource.Copy && model.CopyFromId > 0)
                    {
                        model.Id = SurveyContext.CopySurvey(Session.ClientId, Session.User.Id, model.Name, model.FolderId, model.CopyFromId, model.CopyData, Session.Language);
                    }
                    else
                    {
                        // A blank survey is always created with Stopped status, whatever the form
                        // holds.
                        model.Id = SurveyContext.CreateSurvey(Session.ClientId, Session.User.Id,
                             0,
                             model.Name,
                             (int)Evsano.API.Enums.SurveyStatus.Stopped,
                            model.FolderId,
                            model.Description,
                            model.IsOffline,
                            model.PublishInMarketSight,
                            model.UseS2,
                            Session.Language
                            );
                    }

                    // User groups and their strata are set only for new offline surveys that are
                    // not copies, and CreateUserStrata runs after the groups are saved. A copy
                    // keeps whatever CopySurvey produced.
                    if (model.Source != SurveySource.Copy && model.IsOffline && model.UserGroups != null)
                    {
                        var surveyContext = DataContext.Current.Survey;
                        surveyContext.UpdateSurveyUserGroups(model.Id, model.UserGroups);
                        DataContext.Current.Quota[model.Id].CreateUserStrata(Session.User.Id);
                    }
                }
                catch (InRecycleBinException ex)
                {
                    // Each known business error is shown against the Name field so the dialog
                    // stays open with the message; any other exception propagates.
                    ModelState.AddModelError("Name", ex.Message);
                }
                catch (ItemAlreadyExistsException ex)
                {
                    ModelState.AddModelError("Name", ex.Message);
                }
                catch (OutOfLicenseException ex)
                {
                    ModelState.AddModelError("Name", ex.Message);
                }
                catch (PermissionDeniedException ex)
                {
                    ModelState.AddModelError("Name", ex.Message);
                }
            }
            // The view is named explicitly so the CopySurvey POST, which calls this method,
            // renders the same CreateSurvey dialog. On success model.Id holds the new survey's id.
            return View("CreateSurvey", model);
        }

        public ViewResult CopySurvey(int surveyId)
        {
            // Starts from the existing survey's data, then turns the model into a copy request.
            var model = new CreateSurveyModel(DataContext.Current.Survey.GetSurvey(surveyId))
            {
                Source = SurveySource.Copy
            };
            // The source name and id must be saved before Name is replaced by the suggested copy
            // name; with the order swapped, the new name would be stored as the source.
            model.CopyFromName = model.Name;
            model.CopyFromId = model.Id;
            model.Name = DataContext.Current.Survey.GetSurveyNameForCopy(model.Name);
            model.CanPublishInMarketSight = !String.IsNullOrWhiteSpace(Session.MarketSight.AccountId);
            return View("CreateSurvey", model);
        }

        public ActionResult MoveToFolder(MoveItemsModel model) => View(model);

        [HttpPost]
        [CloseDialogFilter]
        public ActionResult CopySurvey(CreateSurveyModel survey)
        {
            // Delegates fully, so copy submissions get the same validation, exception handling and
            // view as creation. The Copy branch there still needs CopyFromId greater than 0.
            return CreateSurvey(survey);
        }

        public ViewResult SurveyProperties(int surveyId)
        {
            // The permission check runs before any survey data is loaded.
            DataContext.Current.Security.CheckPermission(Permissions.View, ObjectTypes.Survey, surveyId, Session.User.Id);
            var survey = DataContext.Current.Survey.GetSurvey(surveyId);
            var model = new SurveyModel(survey,
                DataContext.Current.Survey.GetSurveyUserGroups(surveyId),
                DataContext.Current.Survey.GetSurveyCustomProperties(surveyId)
                );
            // Modify rights are checked for this survey id itself, not its folder.
            model.CanBeModified = DataContext.Current.Security.HasPermission(Permissions.Modify, surveyId, Session.User.Id);
            model.CanPublishInMarketSight = !String.IsNullOrWhiteSpace(Session.MarketSight.AccountId);
            return View(model);
        }

        [HttpPost]
        [CloseDialogFilter]
        public ActionResult SurveyProperties(SurveyModel survey)
        {
            if (ModelState.IsValid)
            {
                try
                {
                    // The telemetry event is sent before the update, so it is recorded even when
                    // UpdateSurvey then throws.
                    new TelemetryClient().TrackEvent("Survey properties were updated.",
                    new Dictionary<string, string> { { "UseS2", survey.UseS2.ToString() } });
                    // Status must be set, since .Value is read; a null description is stored as an
                    // empty string.
                    SurveyContext.UpdateSurvey(Session.ClientId, Session.User.Id, survey.Id, survey.Name, (int)survey.Status.Value, survey.FolderId,
                        survey.Description ?? String.Empty, survey.IsOffline, survey.PublishInMarketSight, survey.UseS2);

                    // Offline with groups replaces the groups and rebuilds user strata. Online
                    // clears all groups. Offline with null groups leaves the existing groups as
                    // they are.
                    if (survey.IsOffline && survey.UserGroups != null)
                    {
                        DataContext.Current.Survey.UpdateSurveyUserGroups(survey.Id, survey.UserGroups);
                        DataContext.Current.Quota[survey.Id].CreateUserStrata(Session.User.Id);
                    }
                    else if (!survey.IsOffline)
                    {
                        DataContext.Current.Survey.UpdateSurveyUserGroups(survey.Id, Enumerable.Empty<int>());
                    }

                    if (survey.Properties != null)
                    {
                        // Each posted property becomes a DTO holding its definition id and value;
                        // a null Properties list leaves the custom properties untouched.
                        DataContext.Current.Survey.AddOrUpdateSurveyCustomPropertyDefinitionsByName(surveyId: survey.Id,
                            surveyProperties: survey.Properties.Select(property => new SurveyPropertyDTO
                            {
                                PropertyDefinitionId = property.PropertyDefinitionId,
                                Value = property.Value
                            }),
                            userId: Session.User.Id);
                    }  
                }
                catch (InRecycleBinException ex)
                {
                    // Only these two errors become field messages here; others, such as permission
                    // errors, propagate.
                    ModelState.AddModelError("Name", ex.Message);
                }
                catch (ItemAlreadyExistsException ex)
                {
                    ModelState.AddModelError("Name", ex.Message);
                }
            }
            return View(survey);
        }

        //Folder actions
        public ActionResult CreateFolder(int parentId)
        {
            var folder = new SurveyFolderModel
            {
                ParentId = parentId
            };
            return View(folder);
        }

        [HttpPost]
        public ActionResult CreateFolder(SurveyFolderModel folder)
        {
            if (ModelState.IsValid)
            {
                try
                {
                    DataContext.Current.Survey.CreateFolder(Session.User.Id, folder.Name, folder.ParentId,
                        folder.DefaultThemeId, folder.PublicDefaultTheme);
                    // Set only on success; when any caught error occurs the flag stays unset and
                    // the dialog shows its messages.
                    ViewBag.CloseDialog = true;
                }
                catch (InRecycleBinException ex)
                {
                    ModelState.AddModelError("Name", ex.Message);
                }
                catch (ItemAlreadyExistsException ex)
                {
                    ModelState.AddModelError("Name", ex.Message);
                }
                catch (PermissionDeniedException ex)
                {
                    // Permission errors go under the empty, model-level key rather than Name,
                    // since they do not concern the folder name.
                    ModelState.AddModelError("", ex.Message);
                }
            }
            return View(folder);
        }

        public ViewResult FolderProperties(int id)
        {
            var folderModel = new SurveyFolderModel(DataContext.Current.Survey.GetFolder(Session.User.Id, id));
            // A folder whose ParentId is 0 or less is never editable, whatever the user's rights.
            folderModel.CanBeModified = folderModel.ParentId > 0 && DataContext.Current.Security.HasPermission(Permissions.Modify, id, Session.User.Id);
            if (folderModel.DefaultThemeId.HasValue)//Get current theme name to display it in the properties window
                folderModel.DefaultThemeName = GetThemeName(folderModel.DefaultThemeId.Value, folderModel.PublicDefaultTheme); 
            return View(folderModel);
        }

        [HttpPost]
        public ActionResult FolderProperties(SurveyFolderModel folder)
        {
            if (ModelState.IsValid)
            {
                try
                {
                    DataContext.Current.Survey.UpdateFolder(Session.User.Id, folder.Id, folder.Name, folder.DefaultThemeId,
                        folder.PublicDefaultTheme, folder.Status);
                    ViewBag.CloseDialog = true;
                }
                catch (InRecycleBinException ex)
                {
                    ModelState.AddModelError("Name", ex.Message);
                }
                catch (ItemAlreadyExistsException ex)
                {
                    ModelState.AddModelError("Name", ex.Message);
                }
                catch (PermissionDeniedException)
                {
                    // A permission failure closes the dialog without adding an error, unlike
                    // CreateFolder, which shows it.
                    ViewBag.CloseDialog = true;
                }
            }
            return View(folder);
        }

        public ActionResult SurveyRecycleBin()
        {
            // Same tree rule as Index: shown only when more than one folder is returned.
            var foldersCount = DataContext.Current.Survey.GetFolders(Session.User.Id, false).Count();
            var model = new SurveyRecycleBinModel
            {
                DisplayFoldersTree = foldersCount > 1,
                CanManagePermissions = DataContext.Current.License.HasFeature(FeatureType.ManageUserPermissions) &&
                DataContext.Current.Security.HasPermission(Features.ModifyUsersAndGroups, Session.User.Id)
            };
            return View(model);
        }

        /// <summary>
        /// Public themes come from the shared public content context, others from the client's
        /// questionnaire context. Returns an empty string when no theme is found, so callers never
        /// get null.
        /// </summary>
        private string GetThemeName(int themeId, bool publicTheme)
        {
            string themeName = string.Empty;
            ITheme theme = null;
            if (publicTheme)
                theme = ContextProvider.GetPublicContentContext().GetThemeById(themeId);
            else
                theme = ContextProvider.GetQuestionnaireManagementContext(Session.ClientId, false).GetThemeById(themeId);
            if (theme != null)
                themeName = theme.Name;
            return themeName;
        }

        public ActionResult SurveyUpdate(int surveyId, string returnUrl)
        {
            return View("SurveyUpdate", new UpdateSurveySchemaModel(surveyId, returnUrl));
        }

        public JsonNetActionResult UpdateSurveySchema(int surveyId)
        {
            // Upgrades the stored schema of this survey for the session's client; any error is not
            // caught here and no failure reply is built.
            DataContext.System.UpgradeDatabaseSurveySchema(Session.ClientId, surveyId);

            return new JsonNetActionResult(new
            {
                success = true
            });
        }
        // JSON extensions methods
        public JsonNetActionResult GetSurveyFolders()
        {
            return new JsonNetGridActionResult(DataContext.Current.Survey.GetFolders(Session.User.Id, true));
        }

        public JsonNetActionResult GetRecycleBinSurveyFolders()
        {
            return new JsonNetGridActionResult(DataContext.Current.Survey.GetRecycleFolders(Session.User.Id));
        }

        public JsonNetGridActionResult GetSurveys(DataTableParamsDTO tableParams, int parentFolderId, bool onlyRecycleBin = false)
        {
            // onlyRecycleBin defaults to false and is passed straight to GetSurveys together with
            // the grid parameters.
            return new JsonNetGridActionResult(DataContext.Current.Survey.GetSurveys(tableParams, Context.Session.User.Id, parentFolderId, onlyRecycleBin));
        }

        public JsonNetActionResult GetSurveysForAutoComplete(bool withStrataOnly = false, bool withDistributionsOnly = false, bool isOffline = false, bool excludeSurveysInRecycleBin = true, int doNotExcludeSurveyId = 0)
        {
            // The filter flags are passed through unchanged; by default surveys in the recycle bin
            // are excluded.
            return new JsonNetActionResult(
                DataContext.Current.Survey.GetSurveysForAutoComplete(Context.Session.User.Id, withStrataOnly, withDistributionsOnly, isOffline,
                    excludeSurveysInRecycleBin, doNotExcludeSurveyId), true, "G", false, true
            );
        }

        public JsonNetActionResult GetSurveyFoldersForAutoComplete()
        {
            return new JsonNetActionResult(
                DataContext.Current.Survey.GetFoldersForAutoComplete(Context.Session.User.Id)
            );
        }

        public JsonNetActionResult GetPublicSurveysForAutoComplete()
        {
            return new JsonNetActionResult(DataContext.Current.Survey.GetPublicSurveysForAutoComplete());
        }

        public JsonNetActionResult DeleteSurveys(IEnumerable<int> surveyIds)
        {
            // Each id goes through the DeleteSurvey action and its JSON result is discarded. An
            // exception stops the loop, which leaves earlier surveys deleted and sends no success
            // reply.
            foreach (var id in surveyIds)
            {
                DeleteSurvey(id);
            }
            return new JsonNetActionResult(new
            {
                success = true
            });
        }

        public JsonNetActionResult RestoreSurveys(IEnumerable<int> surveyIds)
        {
            foreach (var id in surveyIds)
            {
                // Same loop rule as DeleteSurveys: a failure part way leaves earlier surveys
                // restored.
                SurveyContext.RestoreSurvey(Context.Session.ClientId, Context.Session.User.Id, id);
            }
            return new JsonNetActionResult(new
            {
                success = true
            });
        }

        public JsonNetActionResult DeleteFolder(int folderId)
        {
            SurveyContext.DeleteFolder(Context.Session.ClientId, Context.Session.User.Id, folderId, false);
            return new JsonNetActionResult(new
            {
                success = true
            });
        }

        public JsonNetActionResult RestoreFolder(int folderId, bool includeAllChildItems)
        {
            DataContext.Current.Survey.RestoreFolder(Context.Session.User.Id, folderId, includeAllChildItems);
            return new JsonNetActionResult(new
            {
                success = true
            });
        }

        public JsonNetActionResult MoveSurveys(int destId, IEnumerable<int> surveyIds)
        {
            // The ids are turned into an array so that all surveys go to the data layer in one
            // call.
            DataContext.Current.Survey.MoveSurveysToFolder(Context.Session.User.Id, destId, surveyIds.ToArray());
            return new JsonNetActionResult(new
            {
                success = true
            });
        }

        public JsonNetActionResult MoveFolders(int destId, IEnumerable<int> folderIds)
        {
            // All folders move in one call, as with MoveSurveys.
            DataContext.Current.Survey.MoveFoldersToFolder(Context.Session.User.Id, destId, folderIds.ToArray());
            return new JsonNetActionResult(new
            {
                success = true
            });
        }

        public JsonNetActionResult StartSurvey(int surveyId, bool haveToDeploy = false)
        {
            // The survey is started before any deploy, and deploying uses the session's time zone.
            DataContext.Current.Survey.StartSurvey(Session.User.Id, surveyId);
            if (haveToDeploy)
                SurveyHelper.DeploySurvey(Session.ClientId, Session.User.Id, surveyId, Session.TimeZone);
            // The count is read after the change, so the reply carries the updated number of
            // active surveys for the page.
            return new JsonNetActionResult(new
            {
                success = true,
                count = DataContext.Current.Survey.GetSurveysCount(Session.User.Id, true)
            });
        }

        public JsonNetActionResult StopSurvey(int surveyId)
        {
            DataContext.Current.Survey.StopSurvey(Session.User.Id, surveyId);
            // As in StartSurvey, the active count is taken after stopping.
            return new JsonNetActionResult(new
            {
                success = true,
                count = DataContext.Current.Survey.GetSurveysCount(Session.User.Id, true)
            });
        }

        public JsonNetActionResult DeleteSurvey(int surveyId)
        {
            // DeleteSurveys calls this action once per id.
            SurveyContext.DeleteSurvey(Context.Session.ClientId, Context.Session.User.Id, surveyId);
            return new JsonNetActionResult(new
            {
                success = true
            });
        }

        public JsonNetActionResult RestoreSurvey(int surveyId)
        {
            SurveyContext.RestoreSurvey(Context.Session.ClientId, Session.User.Id, surveyId);
            return new JsonNetActionResult(new
            {
                success = true
            });
        }
    }
}
