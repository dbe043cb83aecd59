/*
 * Serves the panelist pages of one panel: the grid, filter editors, the editor dialog, point
 * transactions, bulk actions and CSV exports, all scoped to the panel and user held in Session.
 * The constructor builds the service facade and works out four permission flags once per request,
 * and the actions read those flags; the PII right is checked again on each call that needs it.
 * Grid column choices pass through GetPanelistPageAttributeLatestConfigurations, which maps a
 * client attribute list onto the panel's current attributes and numbers them Attribute0,
 * Attribute1 and so on. GetPanelists, the filtered bulk actions and the page-configuration actions
 * all rely on that numbering.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Mvc;
using Evsano.API.DTO;
using Evsano.API.DTO.Panel;
using Evsano.API.Enums;
using Evsano.API.Enums.Client;
using Evsano.API.Enums.Panel;
using Evsano.API.Enums.Security;
using Evsano.API.Exceptions;
using Evsano.API.Panel;
using Evsano.Data;
using Evsano.Data.Facades.Panel;
using Evsano.Data.Facades.Security;
using Evsano.Data.Facades.Survey;
using Evsano.Model.ClientDatabase;
using A4Survey.Areas.Panel.Helpers;
using A4Survey.Areas.Panel.Models;
using A4Survey.Helpers;
using A4Survey.Results;
using Resources;
using Torrira.SAT.BLL;
using Torrira.A4Panel.Services;
using A4Survey.Filters;
using Torrira.Diagnostic;
using Evsano.Framework.Configuration;
using Evsano.Framework.Utilities;
using A4Survey.Areas.Panel.ViewModels;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Logger = Torrira.Diagnostic.Logger;

namespace A4Survey.Controllers.Panel
{
    /// <summary>
    /// These filters apply to every action: the panel license feature must be on and the user must
    /// hold the view-panelist permission. Some actions add stricter filters. The bulk actions
    /// further down check CanModify or CanDelete themselves instead.
    /// </summary>
    [LicenseFeatureFilter(FeatureType.Panel)]
    [PanelAuthorizationFilter(Evsano.API.Enums.Security.PanelPermissions.ViewPanelist)]
    public class PanelistsController : Controller
    {
        /// <summary>
        /// Built in the constructor from the client's panel connection string. Most panel work goes
        /// through its sub-services, such as Panel, Panelist, PanelAttribute, PanelistPoint,
        /// PanelistFilter and PanelistExport.
        /// </summary>
        private PanelServicesFacade panelService;
        private PanelistFacade panelistFacade;
        private SecurityFacade securityFacade;
        private SurveyFacade surveyFacade;
        private DistributeFacade distributeFacade;

        /// <summary>
        /// These flags are set once in the constructor. Actions that change panelists check them
        /// and skip the change when they are false, but still return their usual success response.
        /// </summary>
        private bool CanModify { get; set; }
        private bool CanDelete { get; set; }
        private bool CanModifyPointsTransactions { get; set; }
        private bool CanViewExportPanelist { get; set; }

        /// <summary>
        /// Grid column keys for custom attribute columns, in the same Attribute{n} form that
        /// GetPanelistPageAttributeLatestConfigurations assigns.
        /// ModifyPanelistPageConfigurationForCustomAttributes takes the first n keys, so at most
        /// these ten columns can be switched on.
        /// </summary>
        private string[] customAttributes = new string[] {
            "Attribute0",
            "Attribute1",
            "Attribute2",
            "Attribute3",
            "Attribute4",
            "Attribute5",
            "Attribute6",
            "Attribute7",
            "Attribute8",
            "Attribute9"
        };

        /// <summary>
        /// Runs before every action. If the session, the connection string or a permission lookup
        /// fails here, every request to this controller fails too.
        /// </summary>
        public PanelistsController()
        {
            var panelConnectionString = DataContext.Config.GetClientPanelDBConnectionString(Session.ClientId);
            panelistFacade = DataContext.Current.Panelist;
            securityFacade = DataContext.Current.Security;
            surveyFacade = DataContext.Current.Survey;
            distributeFacade = DataContext.Current.Distribute;
            panelService = new PanelServicesFacade(panelConnectionString, securityFacade, DataContext.Current.License, DataContext.Current.Task, Session.User.Id);

            // A panel counts as restricted when its object permissions hold any allowed or denied
            // entry. A restricted panel is checked with its own id as the scope. An unrestricted
            // panel uses scope 0, so the user's general permission decides. Example: a panel with
            // no entries gives isRestrictedPanel false, and the call becomes
            // HasPermission(ModifyPanelist, 0, userId).
            var panelobjectPermissions = securityFacade.GetObjectPermissions(ObjectTypes.Panel, Session.PanelId, Session.User.Id);
            var isRestrictedPanel = panelobjectPermissions.AllowedPermissions > 0 || panelobjectPermissions.DeniedPermissions > 0;
            var panelPermissionsSessionId = isRestrictedPanel ? Session.PanelId : 0;
            CanModify = securityFacade.HasPermission(PanelPermissions.ModifyPanelist, panelPermissionsSessionId, Session.User.Id);
            CanDelete = securityFacade.HasPermission(PanelPermissions.DeletePanelist, panelPermissionsSessionId, Session.User.Id);
            CanModifyPointsTransactions = securityFacade.HasPermission(PanelPermissions.ModifyPointsTransactionsPanelist, panelPermissionsSessionId, Session.User.Id);
            // Export is stricter on a restricted panel: the user needs the export permission on
            // this panel and also through the overload without a panel id. On an unrestricted
            // panel only the overload without a panel id is checked.
            CanViewExportPanelist = isRestrictedPanel ? securityFacade.HasPermission(PanelPermissions.ExportPanelist, Session.PanelId, Session.User.Id) && securityFacade.HasPermission(PanelPermissions.ExportPanelist, Session.User.Id) : securityFacade.HasPermission(PanelPermissions.ExportPanelist, Session.User.Id);
        }

        /// <summary>
        /// Builds the grid page model from the permission flags, the PII check, the custom-export
        /// check and the traceability client setting. The panel comes from the session or, failing
        /// that, is the last modified one. When none is found, the name and the filter-expanded
        /// state keep their model defaults.
        /// </summary>
        [UpdateLastPanelFilter]
        public ActionResult Index(int id = 0)
        {
            Logger.CreateAccessLog(new GridLog(Session));

            var model = new PanelistsModel
            {
                CanModify = CanModify,
                CanDelete = CanDelete,
                CanViewExportPanelist = CanViewExportPanelist,
                CanReadPII = securityFacade.CanReadPII(Session.User.Id),
                HasCustomExport = panelService.PanelCustomExport.HasCustomExport(Session.PanelId),
                EnablePanelistTraceability = DataContext.Current.Configuration.GetClientSetting(FeatureToggleKey.EnablePanelistTraceability.ToString(), false)
            };
            PanelPropertiesDTO panel = PanelHelpers.GetSessionPanelOrLoadLastModified(panelService, Session);
            if (panel != null)
            {
                model.PanelName = panel.Name;
                model.FilterIsMaximized = panel.FilterIsMaximized;
            }
            return View(model);
        }

        /// <summary>
        /// Opens the attribute selector and passes the caller's attribute string through unchanged.
        /// System attributes are off by default and limited selection is on unless the caller turns
        /// it off.
        /// </summary>
        [PanelAuthorizationFilter(PanelPermissions.ModifyPanelist)]
        public ActionResult AddAttributes(string attributes, bool includeSystemAttributes = false, bool enableLimitedSelection = true)
        {
            var model = new PanelAttributeSelectorModel
            {
                Attributes = attributes,
                IncludeSystemAttributes = includeSystemAttributes,
                EnableLimitedSelection = enableLimitedSelection
            };
            return View("PanelAttributeSelector", model);
        }

        public JsonNetActionResult GetPanelistsPageConfiguration()
        {
            // Check if panel have custom fields then only fetch settings else return "NONE"
            string latestConfigurations;
            // The count excludes system attributes (third argument false). A blank
            // DataTableParamsDTO is passed so the result carries TotalRecords. When the count is
            // zero, the client gets the literal "NONE" and the saved setting is not read.
            if (panelService.PanelAttribute.GetPanelAttributes(Session.PanelId, new DataTableParamsDTO(), false).TotalRecords > 0)
            {
                // The saved setting is matched against the current attributes, so removed
                // attributes drop out. Each kept attribute comes back as columnId, columnName,
                // columnUiFieldName and visible.
                var pagesetting = DataContext.Current.Configuration.GetUserPageConfiguration<string>(Session.User.Id, Session.PanelId, UserPageConfigurationType.Panelists);
                latestConfigurations = GetPanelistPageAttributeLatestConfigurations(pagesetting);
            }
            else latestConfigurations = "NONE";
            return new JsonNetActionResult(latestConfigurations, true);
        }

        /// <summary>
        /// Saves the column choice for the given panelId, then switches on the matching number of
        /// Attribute{n} columns in the user's global grid settings. The response always echoes the
        /// incoming config, even when nothing was saved. A blank config saves nothing, and so does
        /// one that fails to map (the mapper then returns an empty string).
        /// </summary>
        public JsonNetActionResult UpdatePanelistsPageConfiguration(int panelId, string config)
        {
            if (!string.IsNullOrWhiteSpace(config))
            {
                var latestConfigurations = GetPanelistPageAttributeLatestConfigurations(config, true);
                if (!string.IsNullOrWhiteSpace(latestConfigurations))
                {
                    // The argument is text that is already JSON, serialized once more. It is
                    // therefore stored as a JSON string whose content is the full attribute array.
                    DataContext.Current.Configuration.CreateOrUpdateConfiguration(UserPageConfigurationType.Panelists, Session.User.Id, panelId, null, JsonConvert.SerializeObject(latestConfigurations));
                    // Runs only after a successful save. An empty mapping ("[]") passes the check
                    // above but switches on no column.
                    ModifyPanelistPageConfigurationForCustomAttributes(latestConfigurations);
                }
            }
            return new JsonNetActionResult(config, true);
        }

        /// <summary>
        /// Maps config to the panel's attributes in the short columnId/columnName/columnUiFieldName
        /// form. When system attributes are included, the page-setting merge is skipped and
        /// attributesWithPageSettingValues stays empty. Otherwise the mapping is merged with the
        /// user's global pagination settings for the panelists grid.
        /// </summary>
        public JsonNetActionResult GetPanelistsPageConfigurationNamesById(string config, bool includeSystemAttributes = false)
        {
            var latestConfigurations = GetPanelistPageAttributeLatestConfigurations(config, false, includeSystemAttributes);
            string attributesWithPageSettingValues = string.Empty;
            if (!includeSystemAttributes)
            {
                var pageSetting = DataContext.Current.Configuration.GetUserPageConfiguration(Session.User.Id, 0, UserPageConfigurationType.GlobalGridPagination, (int)UserPageConfigurationType.Panelists)?.Settings;
                attributesWithPageSettingValues = GetCustomAttributesWithPageSettingValues(latestConfigurations, pageSetting);
            }
            return new JsonNetActionResult(new { latestConfigurations, attributesWithPageSettingValues }, true);
        }

        public ActionResult PanelAttributeEditor()
        {
            return View();
        }

        /// <summary>
        /// Renders the same view as PanelAttributeEditor, but into a string, so an Ajax caller can
        /// insert the markup itself.
        /// </summary>
        public JsonNetActionResult InlineAttributeEditor()
        {
            return new JsonNetActionResult(AjaxHelpers.RenderRazorViewToString(ControllerContext, "PanelAttributeEditor", null), true);
        }

        [PanelAuthorizationFilter(PanelPermissions.ModifyPanelist)]
        public ActionResult AddPanelist()
        {
            // Opens the shared PanelistEditor view for a new panelist, with the session panel's
            // attribute definitions so its custom fields render.
            var panel = panelService.Panel.Get(Session.PanelId);

            var model = new PanelistEditorModel(panel, false, panelService.PanelAttribute.GetPanelAttributes(Session.PanelId));
            return View("PanelistEditor", model);
        }

        /// <summary>
        /// When the model is valid, the service creates the panelist in the session panel. A
        /// duplicate unique field becomes a username error, and a password-confirmation mismatch
        /// raised by the service goes on the password field. Other exceptions propagate. In every
        /// handled case the editor view is rendered again with the posted model.
        /// </summary>
        [HttpPost]
        [CloseDialogFilter]
        [PanelAuthorizationFilter(Evsano.API.Enums.Security.PanelPermissions.ModifyPanelist)]
        public ActionResult AddPanelist(PanelistEditorModel editorModel)
        {
            var model = editorModel.Current;
            try
            {
                if (ModelState.IsValid)
                {
                    panelService.Panelist.CreatePanelist(Session.PanelId, model.IsActive, model.FirstName, model.LastName, model.Username, model.Password, model.PasswordConfirmation, model.Email, model.Phone, model.Gender.ToString(), model.DateOfBirth, model.Language, model.TimeZone, false, model.Groups, model.GetAttributesAsDictionnary(), Session.User.Id);
                }
                else
                {
                    editorModel.Current.SetObfuscationOnPersonalInformation(false);
                }
            }
            catch (UniqueFieldException)
            {
                ModelState.AddModelError("Current.Username", string.Format(ErrorMessages.PanelDuplicateUserName, Labels.UserName));
            }
            catch (PanelistPasswordConfirmationDoNotMatchException ex)
            {
                ModelState.AddModelError("Current.Password", ex.Message);
            }
            // Written after the try block, so it is logged for saved and rejected posts alike. The
            // id logged is whatever model.Id the form posted.
            Logger.CreateAccessLog(new SavePanelistLog(Session, model.Id));
            return View("PanelistEditor", editorModel);
        }

        /// <summary>
        /// Edit Panelist
        /// </summary>
        [PanelAuthorizationFilter(PanelPermissions.ModifyPanelist)]
        public ActionResult EditPanelist(int panelistId, int version = 0)
        {
            Logger.CreateAccessLog(new PropertiesLog(Session, panelistId));
            PanelistEditorModel model = new PanelistEditorModel(
                panelService.Panelist.GetPanelist(panelistId, true, true),
                version > 0 ? panelService.Panelist.GetPanelistVersionDatas(panelistId, version) : null,
                panelService.Panelist.GetPanelistVersions(panelistId),
                panelService.PanelAttribute.GetAttributes(Session.PanelId, false),
                panelService.Panelist.GetPanelistAttributes(panelistId),
                Session.TimeZone,
                !securityFacade.CanReadPII(Session.User.Id),
                panelService.Panel.GetPanelRequiredFields(Session.PanelId),
                panelService.PanelistGroup.GetPanelistGroups(panelistId)
            );

            return View("PanelistEditor", model);
        }

        [HttpPost]
        [CloseDialogFilter]
        [PanelAuthorizationFilter(Evsano.API.Enums.Security.PanelPermissions.ModifyPanelist)]
        public ActionResult EditPanelist(PanelistEditorModel editorModel)
        {
            var model = editorModel.Current;
            try
            {
                if (ModelState.IsValid)
                {
                    // The confirmation only matters when a new password is typed. An empty
                    // password skips this branch and reaches UpdatePanelist as it is. With the
                    // single &, both sides are evaluated, so the comparison also runs when the
                    // password is empty.
                    if (!string.IsNullOrEmpty(model.Password) & model.Password != model.PasswordConfirmation)
                    {
                        ModelState.AddModelError("Current.Password", ErrorMessages.PasswordConfirmationDoNotMatch);
                    }
                    else
                    {
                        panelService.Panelist.UpdatePanelist(Session.PanelId, model.Id, model.IsActive, model.FirstName, model.LastName, model.Username, model.Password, model.Email, model.Phone, model.Gender.ToString(), model.DateOfBirth, model.Language, model.TimeZone, model.Groups, model.GetAttributesAsDictionnary(), Session.User.Id);
                    }
                }
            }

            catch (UniqueFieldException)
            {
                ModelState.AddModelError("Current.Username", string.Format(ErrorMessages.PanelDuplicateUserName, Labels.UserName));
            }

            // reload versions to show changes
            editorModel.LoadVersions(panelService.Panelist.GetPanelistVersions(model.Id), Session.TimeZone);
            // Set after every post, whether or not it saved, so the form shown again hides PII
            // from users who may not read it.
            editorModel.SetObfuscationOnPersonalInformation(!securityFacade.CanReadPII(Session.User.Id));

            Logger.CreateAccessLog(new SavePanelistLog(Session, model.Id));
            return View("PanelistEditor", editorModel);
        }
        public ActionResult PanelistHistory(int panelistId)
        {
            return View(panelistId);
        }

        public ActionResult PanelistSurveys(int panelistId)
        {
            return View(panelistId);
        }

        [AcceptVerbs(HttpVerbs.Post | HttpVerbs.Get)]
        public ActionResult PanelPoints(string filter = "")
        {
            // Accepts an optional JSON filter by GET or POST. Malformed JSON is swallowed. Any
            // input that yields null opens the page with a default FilterContentModel. The two
            // permission flags are then copied onto the model so the view can offer transaction
            // and export controls.
            FilterContentModel panelistFilter = null;
            try
            {
                panelistFilter = JsonConvert.DeserializeObject<FilterContentModel>(filter);
            }
            catch
            {
                // ignored
            }

            if (panelistFilter == null)
            {
                panelistFilter = new FilterContentModel();
            }
            panelistFilter.CanModifyPointsTransactions = CanModifyPointsTransactions;
            panelistFilter.CanViewExportPanelist = CanViewExportPanelist;
            return View(panelistFilter);
        }

        public ActionResult PanelistPoints(int panelistId)
        {
            // Loads the panelist and passes the points-transaction flag, so the view knows whether
            // to offer new transactions.
            PanelistPointsViewModel model = new PanelistPointsViewModel(panelService.Panelist.GetPanelist(panelistId, true, true));
            model.CanModifyPointsTransactions = CanModifyPointsTransactions;
            return View(model);
        }

        #region Panelist filter

        public ActionResult PanelistFilter(int filterId = 0, bool isSampleEditor = false)
        {
            // Expanded defaults to true and is replaced by the panel's FilterIsMaximized when the
            // session panel loads. An id below 1, or an unknown filter, returns an empty filter
            // editor with that expand state.
            bool expanded = true;
            var model = new PanelistsFilterModel(Session.PanelId, isSampleEditor, "", 0, null);
            var panelistFilterResult = panelService.PanelistFilter.GetPanelistFilter(filterId);
            PanelPropertiesDTO filter = panelService.Panel.Get(Session.PanelId);
            if (filter != null)
            {
                expanded = filter.FilterIsMaximized;
            }
            if (filterId < 1 || panelistFilterResult == null)
            {
                model.IsPopupEditor = isSampleEditor;
                model.FilterIsMaximized = expanded;
                return PartialView("Controls/_PanelistFilter", model);
            }

            var panelistFilterDefinition = JsonConvert.DeserializeObject<PanelistFilterDefinition>(panelistFilterResult.Configuration);

            // when loading panelist filter from list box context -> always clear name to trigger the popup save dialog
            if (isSampleEditor)
            {
                panelistFilterResult.Name = string.Empty;
            }

            var editorModel = new PanelistsFilterModel(Session.PanelId, isSampleEditor, panelistFilterResult.Name, filterId, panelistFilterDefinition);
            editorModel.FilterIsMaximized = expanded;
            // Conditions that refer to surveys now in the recycle bin are removed from the loaded
            // definition before rendering, so the editor does not show them.
            var surveysInRecycleBin = surveyFacade.GetSurveyIdsInRecycleBin();
            editorModel.FilterDefinition.RemoveConditionsBasedOnSurveysInRecycleBin(surveysInRecycleBin);

            return PartialView("Controls/_PanelistFilter", editorModel);
        }

        /// <summary>
        /// Builds the editor from a JSON definition sent by the client, not from a saved filter, so
        /// it has no name and id 0. Unlike PanelistFilter, it neither strips recycle-bin conditions
        /// nor reads the panel's expand state. An empty definition gives a blank editor.
        /// </summary>
        public ActionResult PanelistFilterFromDefinition(string filterDefinition, bool isSampleEditor = true)
        {
            if (String.IsNullOrEmpty(filterDefinition))
            {
                return PartialView("Controls/_PanelistFilter", new PanelistsFilterModel(Session.PanelId, isSampleEditor, "", 0, null));
            }

            var panelistFilterDefinition = JsonConvert.DeserializeObject<PanelistFilterDefinition>(filterDefinition);

            var editorModel = new PanelistsFilterModel(Session.PanelId, isSampleEditor, "", 0, panelistFilterDefinition);

            return PartialView("Controls/_PanelistFilter", editorModel);
        }

        public ActionResult PanelistFilterExpandedConfiguration(string filterDefinition, bool applyToSubFilter)
        {
            PanelistsFilterModel editorModel;

            // When applyToSubFilter is true, the inline control view is used and the editor is not
            // a popup. Otherwise the full PanelistFilterExpanded view is used as a popup. Both are
            // always rendered maximized.
            var controllerName = applyToSubFilter? "Controls/_PanelistFilter" : "PanelistFilterExpanded";


            if (String.IsNullOrEmpty(filterDefinition))
            {
                editorModel = new PanelistsFilterModel(Session.PanelId, false, "", 0, null);
            }

            else
            {
                var panelistFilterDefinition = JsonConvert.DeserializeObject<PanelistFilterDefinition>(filterDefinition);

                editorModel = new PanelistsFilterModel(Session.PanelId, false, "", 0, panelistFilterDefinition);
            }

            editorModel.IsPopupEditor = !applyToSubFilter;
            editorModel.FilterIsMaximized = true;
            return PartialView(controllerName, editorModel);
        }

        /// <summary>
        /// This and the section actions after it each wrap the model-bound definition in their own
        /// section model and return the matching partial under Controls. isPopupEditor defaults to
        /// true.
        /// </summary>
        public ActionResult BasicFilter(PanelistFilterDefinition filterDefinition, bool isPopupEditor = true)
        {
            var editorModel = new BasicFilterModel(filterDefinition, isPopupEditor);
            return PartialView("Controls/_BasicFilter", editorModel);
        }

        public ActionResult DataFilter(PanelistFilterDefinition filterDefinition, bool isPopupEditor = true)
        {
            var editorModel = new DataFilterModel(filterDefinition, isPopupEditor);
            return PartialView("Controls/_DataFilter", editorModel);
        }

        public ActionResult SurveyAssignmentFilter(PanelistFilterDefinition filterDefinition, bool isPopupEditor = true)
        {
            var editorModel = new SurveyAssignmentFilterModel(filterDefinition, isPopupEditor);
            return PartialView("Controls/_SurveyAssignmentFilter", editorModel);
        }

        /// <summary>
        /// Export panelist
        /// </summary>
        public ActionResult ExportPanelists(string GetFile = "", string SampleId = "")
        {
            // Works in two modes. With GetFile set, it writes a CSV attachment to the response,
            // named from the Panelists title plus the server's local date and minute, for example
            // Panelists_yyyy-MM-dd_HH-mm.csv. It logs the export with the raw SampleId and returns
            // null because the response is already written.
            if (!String.IsNullOrEmpty(GetFile))
            {
                var now = DateTime.Now.ToString("yyyy-MM-dd_HH-mm");
                Response.ContentType = "text/csv";
                var fileName = Resources.Titles.Panelists + "_" + now + ".csv";
                Response.AppendHeader("Content-Disposition", "attachment; filename=" + fileName);
                Logger.CreateAccessLog(new ExportPanelistLog(Session, SampleId));
                ExportHelper.GetFile(GetFile, Response);
                return null;
            }

            // Without GetFile it renders the export dialog. A non-empty SampleId must be an
            // integer, as int.Parse throws otherwise. An empty SampleId means 0, that is, no
            // sample.
            int sampleId = 0;
            if (!string.IsNullOrEmpty(SampleId))
            {
                sampleId = int.Parse(SampleId);
            }

            var model = new PanelistsExportModel(panelService.PanelCustomExport.GetCustomExportsForRadioButtons(Session.PanelId), sampleId);
            return View("ExportPanelists", model);
        }
        public ActionResult PanelistAttributesFilter(PanelistFilterDefinition filterDefinition, bool isPopupEditor = true)
        {
            // Uses the same capped operator list as SurveyDataFilter, so attribute conditions only
            // offer operators within GetDataFilterOperators' limit.
            var operators = GetDataFilterOperators();
            var editorModel = new PanelistsAttributeFilterModel(filterDefinition, operators, isPopupEditor);
            return PartialView("Controls/_PanelistAttributesFilter", editorModel);
        }

        /// <summary>
        /// Build a custom form for known survey data (postdate, language)
        /// </summary>
        public ActionResult SurveyDataFilter(PanelistFilterDefinition filterDefinition, bool isPopupEditor = true)
        {
            var operators = GetDataFilterOperators();
            var editorModel = new SurveyDataFilterModel(filterDefinition, operators, isPopupEditor);
            return PartialView("Controls/_SurveyDataFilter", editorModel);
        }

        public ActionResult ActivityHistoryFilter(PanelistFilterDefinition filterDefinition, bool isPopupEditor = true)
        {
            // Unlike the attribute and survey-data sections, this section gets no operator list.
            var editorModel = new ActivityHistoryFilterModel(filterDefinition, isPopupEditor);
            return PartialView("Controls/_ActivityHistoryFilter", editorModel);
        }
        #endregion

        #region Datatables
        public JsonNetGridActionResult GetPanelistPoints(int panelistId, DataTableParamsDTO tableParams)
        {
            // Grid rows for one panelist's point history. Paging, sorting and search come from
            // tableParams.
            return new JsonNetGridActionResult(panelService.PanelistPoint.GetPanelistPoints(panelistId, tableParams));
        }

        /// <summary>
        /// A null model returns ok and success as false, with an empty message. Otherwise the
        /// service receives the UserEdit source, 0, the operation and the message with the acting
        /// user's name appended. Example: message "Bonus" becomes "Bonus - (" + user name + ")".
        /// Insufficient points give the localized message, and other exceptions propagate. Here ok
        /// and success are always equal.
        /// </summary>
        [PanelAuthorizationFilter(Evsano.API.Enums.Security.PanelPermissions.ModifyPointsTransactionsPanelist)]
        public JsonNetActionResult NewPointsTransaction(PanelistPointTransactionModel panelistPointTransaction)
        {
            bool success = false;
            string displayMessage = string.Empty;
            if (panelistPointTransaction != null)
            {
                try
                {
                    panelService.Panelist.GrantPanelistReward(panelistPointTransaction.PanelistId, panelistPointTransaction.Points, PointsSource.UserEdit,0, panelistPointTransaction.Operation, panelistPointTransaction.Message + " - (" + Context.Session.User.Name + ")");
                    success = true;
                }
                catch (InsufficientPointsException)
                {
                    displayMessage = ErrorMessages.InsufficientPoints;
                }
            }
            return new JsonNetActionResult(new
            {
                ok = success,
                success = success,
                displayMessage = displayMessage
            });
        }

        /// <summary>
        /// Grid rows for the panel's point transactions. The filter is narrowed by the optional
        /// filter, SelectedPanelistsJson and ActionType keys in customParams. The filter's ClientId
        /// is always overwritten from the session.
        /// </summary>
        public JsonNetGridActionResult GetPanelPoints(DataTableParamsDTO tableParams, IDictionary<string, object> customParams)
        {
            var dataTableParams = tableParams;
            PanelistFilterDefinition panelistFilter = null;
            List<int> selectedPanelistIds = null;

            if (customParams.ContainsKey("filter") && !String.IsNullOrEmpty(customParams["filter"].ToString()))
            {
                panelistFilter = JsonConvert.DeserializeObject<PanelistFilterDefinition>(customParams["filter"].ToString());
                panelistFilter.ClientId = Session.ClientId;
            }

            if (customParams.ContainsKey("SelectedPanelistsJson") && !String.IsNullOrEmpty(customParams["SelectedPanelistsJson"].ToString()))
            {
                // A comma list such as "3,7,12" becomes [3, 7, 12]. An entry that is not a number
                // makes int.Parse throw.
                selectedPanelistIds = customParams["SelectedPanelistsJson"].ToString().Split(',')?.Select(int.Parse)?.ToList();
            }

            // ActionType narrows the inputs. With Selected, the ids are kept and the filter is
            // reset to an empty one. With Filtered, the parsed filter is kept and the ids are
            // dropped. With any other value, both are reset. When ActionType is missing, both stay
            // as parsed.
            if (customParams.ContainsKey("ActionType") && !string.IsNullOrEmpty(customParams["ActionType"].ToString()))
            {
                if (customParams["ActionType"].ToString() != ActionOnPanelist.Selected.ToString())
                {
                    selectedPanelistIds = null;
                }

                if (customParams["ActionType"].ToString() != ActionOnPanelist.Filtered.ToString())
                {
                    panelistFilter = new PanelistFilterDefinition()
                    {
                        ClientId = Session.ClientId,
                    };
                }
            }

            // An empty id list is sent as null rather than as an empty array.
            return new JsonNetGridActionResult(panelService.PanelistPoint.GetPanelPointsTransactions(Session.PanelId, dataTableParams, panelistFilter, selectedPanelistIds != null && selectedPanelistIds.Count > 0 ? selectedPanelistIds.ToArray() : null));
        }

        /// <summary>
        /// Grid rows for the panelists list. The rows get PII masking and display formatting, and a
        /// response header reports whether any filter or search is active.
        /// </summary>
        public JsonNetGridActionResult GetPanelists(DataTableParamsDTO tableParams, IDictionary<string, object> customParams, string attributes = null)
        {
            var dataTableParams = tableParams;
            PanelistFilterDefinition panelistFilter = null;
            string filterExists = string.Empty;
            if (customParams.ContainsKey("filter"))
            {
                // The filter JSON comes from the grid's custom params, and its ClientId is always
                // replaced by the session client.
                panelistFilter = JsonConvert.DeserializeObject<PanelistFilterDefinition>(customParams["filter"].ToString());
                panelistFilter.ClientId = Session.ClientId;
            }
            var canReadPII = this.securityFacade.CanReadPII(Session.User.Id);
            dataTableParams.isPersonalDataObfuscated = !canReadPII;
            // The selected columns are re-mapped against the current attributes. Their order
            // matches the Attribute{i} numbering used below. The dictionary maps each attribute
            // name to its type name for the query.
            var attributeSelection = GetPanelistPageAttributeLatestConfigurations(attributes, true);
            var attributeSetting = string.IsNullOrEmpty(attributeSelection) ? Array.Empty<PanelAttributeDTO>() : JsonConvert.DeserializeObject<PanelAttributeDTO[]>(attributeSelection);
            var attributeDictionary = attributeSetting.Any() ? attributeSetting.ToDictionary(a => a.Name, a => a.Type.ToString()) : new Dictionary<string, string>();
            var panelists = panelService.Panelist.GetActivePanelists(Session.ClientId, Session.PanelId, dataTableParams, panelistFilter, Session.User.Id, attributeDictionary);
            if (!canReadPII)
            {
                // Users without the PII right get placeholders in place of personal fields on
                // every returned row.
                foreach (PanelistDTO panelistRow in panelists.Data)
                    panelistRow.ReplacePersonalDataWithPlaceholder();
            }
            foreach (PanelistDTO panelistRow in panelists.Data)
            {
                // Turns the stored time zone id into its display name. An id that is unknown to
                // the system, or empty, becomes null.
                panelistRow.TimeZone = string.IsNullOrEmpty(panelistRow.TimeZone) ? null : TimeZoneInfo.GetSystemTimeZones().FirstOrDefault(x => x.Id == panelistRow.TimeZone)?.DisplayName;
                if (!string.IsNullOrEmpty(panelistRow.Language))
                    panelistRow.Language = LanguageHelpers.GetLanguageLabel(panelistRow.Language);
                if (panelistRow.DateOfBirth != null && panelistRow.DateOfBirth.HasValue)
                    panelistRow.DateOfBirth = DateTime.SpecifyKind(panelistRow.DateOfBirth.Value, DateTimeKind.Local);

                // For each selected attribute of Date type at position i, the value in property
                // Attribute{i} is re-parsed and marked Local without shifting its clock time.
                // Example: with selection [Text, Date], only Attribute1 is touched. Values that do
                // not parse are left as they are.
                for (int i = 0; i < attributeSetting.Length; i++)
                {
                    if (attributeSetting[i].Type == AttributeType.Date)
                    {
                        string propertyName = "Attribute" + i;
                        PropertyInfo prop = typeof(PanelistDTO).GetProperty(propertyName); object value = prop.GetValue(panelistRow);
                        if (value != null && DateTime.TryParse(value.ToString(), out DateTime parsedDate))
                        {
                            DateTime localDate = DateTime.SpecifyKind(parsedDate, DateTimeKind.Local);
                            prop.SetValue(panelistRow, localDate);
                        }
                    }
                }
            }
            // && binds tighter than ||, so the status is SEARCHISAPPLIED when the filter has any
            // value or the grid search text is non-blank.
            filterExists = (panelistFilter != null && panelistFilter.FilterHasAnyValue || !string.IsNullOrWhiteSpace(dataTableParams.SearchUnescaped)) ? "SEARCHISAPPLIED" : "NOEXISTINGSEARCH";
            Response.Headers.Add("PanelistFilterSearchStatus", filterExists);
            return new JsonNetGridActionResult(panelists);
        }

        public JsonNetGridActionResult GetPanelistSurveys(int panelistId, DataTableParamsDTO tableParams)
        {
            return new JsonNetGridActionResult(panelistFacade.GetPanelistSurveys(panelistId, tableParams));
        }
        public async Task<JsonNetGridActionResult> GetPanelistHistory(int panelistId, DataTableParamsDTO tableParams, CancellationToken cancellationToken)
        {
            // Passes the current request culture and the request's cancellation token to the
            // history query, so an aborted request can stop it.
            var surveyInfos = await panelService.PanelistHistory.GetPanelistHistoryAsync(panelistId, tableParams, System.Globalization.CultureInfo.CurrentCulture, cancellationToken);
            return new JsonNetGridActionResult(surveyInfos);
        }
        #endregion

        #region Ajax calls
        public JsonNetActionResult SaveFilter(string name, string configuration)
        {
            // With no panel in the session nothing is saved, but the success message is still
            // returned. DeleteFilter below behaves the same way.
            if (Session.PanelId != 0)
            {
                panelService.PanelSample.CreateOrUpdateFilter(Session.PanelId, name, configuration);
            }

            return new JsonNetActionResult(new { success = true, displayMessage = InlineTexts.FilterCreationSuccessMessage });
        }

        public JsonNetActionResult DeleteFilter(int filterId)
        {
            if (Session.PanelId != 0)
            {
                panelService.PanelistFilter.DeletePanelistFilter(filterId);
            }

            return new JsonNetActionResult(new { success = true, displayMessage = InlineTexts.FilterDeletionSuccessMessage });
        }

        /// <summary>
        /// Works like PanelistFilter but returns the rendered markup as JSON. It is a popup when it
        /// is a sample editor or expanded, and maximized only when expanded. Unlike PanelistFilter,
        /// it keeps the saved name and does not strip recycle-bin conditions.
        /// </summary>
        public JsonNetActionResult GetFilterPanel(int filterId, bool isSampleEditor = false, bool isExpandedPanelistFilter = false)
        {
            var model = new PanelistsFilterModel(Session.PanelId, isSampleEditor, "", 0, null);
            var panelistFilterResult = panelService.PanelistFilter.GetPanelistFilter(filterId);
            var controllerName = "Controls/_PanelistFilter";

            if (filterId < 1 || panelistFilterResult == null)
            {
                model.IsPopupEditor = isSampleEditor || isExpandedPanelistFilter;
                model.FilterIsMaximized = isExpandedPanelistFilter;
                return new JsonNetActionResult(AjaxHelpers.RenderRazorViewToString(ControllerContext, controllerName, model), true);
            }

            var panelistFilterDefinition = JsonConvert.DeserializeObject<PanelistFilterDefinition>(panelistFilterResult.Configuration);

            var editorModel = new PanelistsFilterModel(Session.PanelId, isSampleEditor, panelistFilterResult.Name, filterId, panelistFilterDefinition);

            editorModel.IsPopupEditor = isSampleEditor || isExpandedPanelistFilter;
            editorModel.FilterIsMaximized = isExpandedPanelistFilter;

            return new JsonNetActionResult(AjaxHelpers.RenderRazorViewToString(ControllerContext, controllerName, editorModel), true);
        }

        public JsonNetActionResult GetPanelistFilters()
        {
            return new JsonNetActionResult(panelService.PanelistFilter.GetPanelistFiltersForDropDown(Session.PanelId));
        }

        /// <summary>
        /// Gives dropdown items for one filter attribute. A numeric definition is a custom
        /// attribute id. The words language, timezone, gender, status and boolean (in any case)
        /// select built-in lists.
        /// </summary>
        public JsonNetActionResult GetPanelistAttributeItems(string attributeDefinition)
        {
            if (Session.PanelId != 0)
            {
                int attributeId = 0;

                if (int.TryParse(attributeDefinition, out attributeId))
                {
                    return new JsonNetActionResult(panelService.PanelistAttribute.GetPanelistAttributeItemsForDropDown(Session.PanelId, attributeId));
                }

                if (attributeDefinition.Equals("language", StringComparison.InvariantCultureIgnoreCase))
                {
                    return GetLanguages();
                }

                if (attributeDefinition.Equals("timezone", StringComparison.InvariantCultureIgnoreCase))
                {
                    return new JsonNetActionResult(DataContext.System.GetTimeZones().AsEnumerable().Select(tz => new
                    {
                        Item1 = tz.Field<string>("TimeZoneLabel"),
                        Item2 = tz.Field<string>("Id")
                    }));
                }
                if (attributeDefinition.Equals("gender", StringComparison.InvariantCultureIgnoreCase))
                {
                    // Each Gender value is paired with its localized label, looked up in Labels by
                    // the enum name.
                    return new JsonNetActionResult(Enum.GetValues(typeof(Gender)).Cast<Gender>().Select(g => new
                    {
                        Item1 = g,
                        Item2 = Labels.ResourceManager.GetString(g.ToString())
                    }));
                }
                if (attributeDefinition.Equals("status", StringComparison.InvariantCultureIgnoreCase))
                {
                    return new JsonNetActionResult(new[]
                    {
                        new { Item1 = "0", Item2 = Labels.Yes },
                        new { Item1 = "6", Item2 = Labels.No },
                    });
                }
                if (attributeDefinition.Equals("boolean", StringComparison.InvariantCultureIgnoreCase))
                {
                    return new JsonNetActionResult(new[]
                    {
                        new { Item1 = "true", Item2 = Labels.Yes },
                        new { Item1 = "false", Item2 = Labels.No },
                    });
                }

            }

            // Returned both when no panel is in the session and when the definition matches none
            // of the cases above.
            return null;
        }

        public JsonNetActionResult GetLanguages()
        {
            return new JsonNetActionResult(LanguageHelpers.GetNeutralLanguages());
        }

        public JsonNetActionResult GetTimeZones()
        {
            // Same time zone rows as the timezone branch above, but shaped as SelectListItem
            // (Text/Value) rather than Item1/Item2.
            return new JsonNetActionResult(DataContext.System.GetTimeZones().AsEnumerable().Select(row => new SelectListItem { Text = row.Field<string>("TimeZoneLabel"), Value = row.Field<string>("Id") }));
        }

        public JsonNetActionResult GetPanelistAttributes()
        {
            if (Session.PanelId == 0)
            {
                return null;
            }

            return new JsonNetActionResult(GeneratePanelistAttributeDropDownValues());
        }

        public JsonNetGridActionResult GetPanelistAttributesForSelection(DataTableParamsDTO tableParams, bool includeSystemAttributes)
        {
            return new JsonNetGridActionResult(panelService.PanelAttribute.GetPanelAttributes(Session.PanelId, tableParams, includeSystemAttributes));
        }

        /// <summary>
        /// Pages and searches, in memory, the attribute list posted by the client.
        /// ValidateInput(false) lets the raw JSON past ASP.NET request validation. Example: 25
        /// attributes, a search matching 12, PageStart 10 and PageLength 10 return 2 rows with
        /// TotalRecords 25 and TotalDisplayedRecords 12.
        /// </summary>
        [HttpPost]
        [ValidateInput(false)]
        public JsonNetGridActionResult GetPanelistAttributesGridResult(DataTableParamsDTO tableParams, string attributeData)
        {
            var attributes = JsonConvert.DeserializeObject<IEnumerable<PanelAttributeDTO>>(attributeData) ?? Enumerable.Empty<PanelAttributeDTO>();

            // Calculated before searching filters has been applied
            int totalCount = attributes.Count();

            // Apply sorting and filtering
            if (!string.IsNullOrWhiteSpace(tableParams.Search))
            {
                attributes = attributes.Where(x => x.Name.IndexOf(tableParams.Search, StringComparison.OrdinalIgnoreCase) != -1);
            }

            // Calculated after searching filters has been applied 
            int filteredCount = attributes.Count();

            // Apply Paging
            attributes = attributes.Skip(tableParams.PageStart).Take(tableParams.PageLength);

            // Shape the result
            var result = new DataTableResultDTO
            {
                Echo = tableParams.Echo,
                Data = attributes.ToArray(),
                TotalRecords = totalCount,
                TotalDisplayedRecords = filteredCount
            };

            return new JsonNetGridActionResult(result);
        }

        public JsonNetActionResult GetAttributeEditorData(string attributes)
        {
            // Each selected name is matched case-insensitively against all panel attributes. Names
            // with no match are dropped, and a name selected twice is added twice. The list is
            // serialized to text first, so the client receives JSON text inside the JSON result,
            // sorted by attribute Id.
            var attributeSelection = JsonConvert.DeserializeObject<PanelAttributeDTO[]>(attributes);
            var allPanelAttributes = panelService.PanelAttribute.GetAttributes(Session.PanelId, true);

            var editorData = new List<PanelAttributeDTO>();
            if (attributeSelection.Any())
            {
                //Add all model so that the editor can correctly show selected order
                foreach (var selection in attributeSelection)
                {
                    var attributeToAdd = allPanelAttributes.FirstOrDefault(x => x.Name.Equals(selection.Name, StringComparison.OrdinalIgnoreCase));
                    if (attributeToAdd != null)
                    {
                        editorData.Add(attributeToAdd);
                    }
                }
            }
            var result = JsonConvert.SerializeObject(editorData.OrderBy(x => x.Id));
            return new JsonNetActionResult(result);
        }

        public JsonNetGridActionResult GetPanelAttributeNames(DataTableParamsDTO tableParams)
        {
            // Returns the attribute names as a plain sequence, not a paged table result.
            var attributes = panelService.PanelAttribute.GetAttributes(Session.PanelId, false).AsEnumerable().Select(x => x.Name);
            return new JsonNetGridActionResult(attributes);
        }

        /// <summary>
        /// Merges the built-in attribute entries with the panel's custom ones, both shaped by the
        /// PII right. Union keeps the built-in entries first and drops any item that compares equal
        /// to one already taken.
        /// </summary>
        private IEnumerable<ValueLabelTypeDTO<string>> GeneratePanelistAttributeDropDownValues()
        {
            var hasPermissionsToReadPII = this.securityFacade.CanReadPII(Session.User.Id);
            var defaultValues = PanelAttributeHelper.GetDefaultAttributesForDropdown(hasPermissionsToReadPII);
            var customValues = panelService.PanelistAttribute.GetPanelistAttributesForDropDown(Session.PanelId, hasPermissionsToReadPII);

            var values = defaultValues.Union(customValues);
            return values;
        }

        public JsonNetActionResult GetSurveys(bool addDefaultValues = false)
        {
            // Passes the ids of surveys in the recycle bin along with the panel and client to
            // build the survey dropdown.
            return new JsonNetActionResult(panelService.Panel.GetQuestionnaireListForDropDown(Session.PanelId, Session.ClientId, surveyFacade.GetSurveyIdsInRecycleBin(), addDefaultValues));
        }

        public JsonNetActionResult GetSurveyVariables(int surveyId)
        {
            // Loads the questionnaire context for this survey under the current user and lists its
            // variables for a dropdown.
            var questionnaireContext = ContextProvider.GetQuestionnaireContext(Session.ClientId, surveyId, Session.User.Id);
            var variablesList = questionnaireContext.Variables.GetVariablesForDropDown();

            return new JsonNetActionResult(variablesList);
        }

        public JsonNetActionResult GetEmailTemplates()
        {
            var emailTemplatesList = distributeFacade.GetEmailTemplatesForAutoComplete();
            return new JsonNetActionResult(emailTemplatesList);
        }

        public JsonNetActionResult GetSamples()
        {
            if (Session.PanelId == 0)
            {
                return null;
            }
            return new JsonNetActionResult(panelService.PanelSample.GetSamplesForDropDown(Session.PanelId));
        }

        public JsonNetActionResult GetPanelistExclusionParameter()
        {
            // Produces one entry per ExclusionParameter value that GetBasicFilterExclusions
            // accepts; null results are dropped. With traceability off, only
            // ExcludePanelistsInSample remains.
            bool isPanelistTraceabilityEnabled = DataContext.Current.Configuration.GetClientSetting(FeatureToggleKey.EnablePanelistTraceability.ToString(), false);
            return new JsonNetActionResult(Enum.GetValues(typeof(ExclusionParameter))
                                               .Cast<ExclusionParameter>()
                                               .Select(exclusionParameter => GetBasicFilterExclusions(exclusionParameter, isPanelistTraceabilityEnabled))
                                               .Where(exclusion => exclusion != null));
        }

        public JsonNetActionResult GetPanelistImports()
        {
            // Like GetSamples and GetGroups, this returns null rather than an empty list when no
            // panel is in the session.
            if (Session.PanelId == 0)
            {
                return null;
            }
            return new JsonNetActionResult(panelService.Panelist.GetPanelistImportsForDropDown(Session.PanelId));
        }

        public JsonNetActionResult GetGroups()
        {
            if (Session.PanelId == 0)
            {
                return null;
            }
            return new JsonNetActionResult(panelService.PanelGroup.GetGroupsForDropDown(Session.PanelId));
        }

        /// <summary>
        /// Needs both the modify flag and the PII right. The comma-joined ids are logged before
        /// anonymizing. The response is the same whether or not the action ran.
        /// </summary>
        public JsonNetActionResult AnonymizeSelected(int[] ids)
        {
            if (CanModify && this.securityFacade.CanReadPII(Session.User.Id))
            {
                Logger.CreateAccessLog(new AnonymizePanelistLog(Session, string.Join(",", ids)));
                panelService.Panelist.AnonymizePanelistsByPanelId(Session.PanelId, ids);
            }

            return new JsonNetActionResult(new { success = true });
        }

        public JsonNetActionResult DeleteSelected(int[] ids)
        {
            if (CanDelete)
            {
                panelService.Panelist.DeletePanelists(Session.PanelId, ids);
            }


            return new JsonNetActionResult(new { success = true });
        }

        public JsonNetActionResult DeactivateSelected(int[] ids)
        {
            if (CanModify)
            {
                panelService.Panelist.DeactivatePanelists(Session.PanelId, ids);
            }

            return new JsonNetActionResult(new { success = true });
        }

        public JsonNetActionResult ActivateSelected(int[] ids)
        {
            if (CanModify)
            {
                panelService.Panelist.ActivatePanelists(Session.PanelId, ids);
            }

            return new JsonNetActionResult(new { success = true });
        }

        /// <summary>
        /// successCount is the number of ids submitted, not a count of links sent. One task for all
        /// ids is scheduled to run now, with a new GUID as its name and the current UTC time. The
        /// JSON message travels as the description of an HttpStatusCodeResult, which Json
        /// serializes.
        /// </summary>
        public ActionResult SendConfirmationLinkForSelectedPanelist(int[] ids)
        {
            int successCount = 0;
            if (CanModify && ids.Length != 0)
            {
                successCount = ids.Length;
                PanelistSendConfirmationLinkDTO sendConfirmationLinkDto = new PanelistSendConfirmationLinkDTO()
                {
                    UserId = Session.User.Id,
                    Language = Session.Language,
                    PanelId = Session.PanelId,
                    PanelistIds = ids.ToList()
                };

                this.panelService.Panel.CreateSendConfirmationLinkTask(Session.User.Id, Guid.NewGuid().ToString(), sendConfirmationLinkDto, TaskApplication.SendConfirmationLink, DateTime.UtcNow,
                Evsano.API.Enums.ScheduleType.ExecuteNow, Evsano.API.Enums.TaskStatus.Scheduled);
            }

            var displayMessageStatus = new
            {
                SuccessCount = successCount,
                DisplayMessage = string.Format(BlockTexts.SendConfirmationLinkSuccessMessageForPanelists, successCount),
            };
            return Json(new HttpStatusCodeResult(System.Net.HttpStatusCode.OK, Newtonsoft.Json.JsonConvert.SerializeObject(displayMessageStatus)));
        }

        /// <summary>
        /// Grants points to the submitted panelists in a single service call. The service's success
        /// and failure counts become the response: ok means no failures, success means at least one
        /// grant.
        /// </summary>
        [PanelAuthorizationFilter(Evsano.API.Enums.Security.PanelPermissions.ModifyPointsTransactionsPanelist)]
        public JsonNetActionResult SelectedPanelBatchNewPointsTransaction(PanelistPointTransactionModel panelistPointTransaction)
        {
            int successCount = 0;
            int failedCount = 0;
            if (panelistPointTransaction != null)
            {
                var displayMessage = panelistPointTransaction.Message + " - (" + Context.Session.User.Name + ")";
                var rewardPanelistsResults = panelService.Panelist.GrantRewardToPanelists(Session.PanelId, panelistPointTransaction.SelectedPanelists, panelistPointTransaction.Points, PointsSource.UserEdit,0, panelistPointTransaction.Operation, displayMessage);
                if (rewardPanelistsResults != null)
                {
                    successCount = rewardPanelistsResults.SuccessCount;
                    failedCount = rewardPanelistsResults.FailedCount;
                }
            }
            // Example: 8 successes and 2 failures give a message built from 8 and 10, with ok
            // false and success true.
            var responseMessage = GenerateBatchUpdateDisplayMessageStatus(successCount, failedCount);
            return new JsonNetActionResult(new
            {
                ok = failedCount == 0,
                success = (successCount > 0),
                displayMessage = responseMessage
            });
        }

        #region Actions on all panelists

        /// <summary>
        /// Acts on every panelist of the session panel, and only when the user can both modify and
        /// read PII. The OK result is returned either way. The three actions below follow the same
        /// pattern with their own flag.
        /// </summary>
        public ActionResult AnonymizeAll(int panelId)
        {
            if (CanModify && this.securityFacade.CanReadPII(Session.User.Id))
            {
                panelService.Panelist.AnonymizePanelistsByPanelId(Session.PanelId);
            }

            return Json(new HttpStatusCodeResult(System.Net.HttpStatusCode.OK));
        }

        public ActionResult DeleteAll(int panelId)
        {
            if (CanDelete)
            {

                panelService.Panelist.DeletePanelistsByPanelId(Session.PanelId);
            }
            return Json(new HttpStatusCodeResult(System.Net.HttpStatusCode.OK));
        }

        public ActionResult DeactivateAll(int panelId)
        {
            if (CanModify)
            {
                panelService.Panelist.DeactivatePanelistsByPanelId(Session.PanelId);
            }

            return Json(new HttpStatusCodeResult(System.Net.HttpStatusCode.OK));
        }

        public ActionResult ActivateAll(int panelId)
        {
            if (CanModify)
            {
                panelService.Panelist.ActivatePanelistsByPanelId(Session.PanelId);
            }

            return Json(new HttpStatusCodeResult(System.Net.HttpStatusCode.OK));
        }

        /// <summary>
        /// ActionType is passed to the service, which chooses the panelists. Any exception becomes
        /// an empty result with the generic ActionError message.
        /// </summary>
        [PanelAuthorizationFilter(Evsano.API.Enums.Security.PanelPermissions.ModifyPointsTransactionsPanelist)]
        public JsonNetActionResult PanelBatchNewPointsTransaction(PanelistPointTransactionModel panelistPointTransaction)
        {
            var responseMessage = string.Empty;
            RewardPanelistsResults rewardResult = null;
            if (panelistPointTransaction != null)
            {
                var displayMessage = panelistPointTransaction.Message + " - (" + Context.Session.User.Name + ")";
                try
                {
                    rewardResult = panelService.Panelist.GivePanelistRewardByPanelId(Session.PanelId, panelistPointTransaction.ActionType, panelistPointTransaction.Points, PointsSource.UserEdit,0, panelistPointTransaction.Operation, displayMessage);
                    responseMessage = GenerateBatchUpdateDisplayMessageStatus(rewardResult.SuccessCount, rewardResult.FailedCount);
                }
                catch (Exception)
                {
                    rewardResult = new RewardPanelistsResults();
                    responseMessage = ErrorMessages.ActionError;
                }
            }
            return new JsonNetActionResult(new
            {
                ok = rewardResult.FailedCount == 0,
                success = (rewardResult.SuccessCount > 0),
                displayMessage = responseMessage,
            });
        }

        #endregion

        #region Actions on Filter
        /// <summary>
        /// This and the three actions below parse the optional filter and resolve every matching
        /// panelist id, active and inactive, using the grid search and selected columns. They then
        /// apply the change one batch at a time. Each batch is a separate call, so an exception
        /// partway through leaves the earlier batches applied.
        /// </summary>
        public ActionResult ActivateFilteredPanelist(int panelId, IDictionary<string, object> customParams, string search, string attributes)
        {
            if (CanModify)
            {
                PanelistFilterDefinition panelistFilter = null;
                if (customParams.ContainsKey("filter"))
                {
                    panelistFilter = JsonConvert.DeserializeObject<PanelistFilterDefinition>(customParams["filter"].ToString());
                    panelistFilter.ClientId = Session.ClientId;
                }
                var batchedFilteredPanelists = GetFilteredPanelistsIdInBatch(Session.PanelId, panelistFilter, search, attributes);
                foreach (var panelistsIdBatch in batchedFilteredPanelists)
                {
                    panelService.Panelist.ActivatePanelists(Session.PanelId, panelistsIdBatch);
                }
            }
            return Json(new HttpStatusCodeResult(System.Net.HttpStatusCode.OK));
        }

        public ActionResult DeactivateFilteredPanelist(int panelId, IDictionary<string, object> customParams, string search, string attributes)
        {
            if (CanModify)
            {
                PanelistFilterDefinition panelistFilter = null;
                if (customParams.ContainsKey("filter"))
                {
                    panelistFilter = JsonConvert.DeserializeObject<PanelistFilterDefinition>(customParams["filter"].ToString());
                    panelistFilter.ClientId = Session.ClientId;
                }
                var batchedFilteredPanelists = GetFilteredPanelistsIdInBatch(Session.PanelId, panelistFilter, search, attributes);
                foreach (var panelistsIdBatch in batchedFilteredPanelists)
                {
                    panelService.Panelist.DeactivatePanelists(Session.PanelId, panelistsIdBatch);
                }
            }
            return Json(new HttpStatusCodeResult(System.Net.HttpStatusCode.OK));
        }

        public ActionResult AnonymizeFilteredPanelist(int panelId, IDictionary<string, object> customParams, string search, string attributes)
        {
            if (CanModify && this.securityFacade.CanReadPII(Session.User.Id))
            {
                PanelistFilterDefinition panelistFilter = null;
                if (customParams.ContainsKey("filter"))
                {
                    panelistFilter = JsonConvert.DeserializeObject<PanelistFilterDefinition>(customParams["filter"].ToString());
                    panelistFilter.ClientId = Session.ClientId;
                }
                var batchedFilteredPanelists = GetFilteredPanelistsIdInBatch(Session.PanelId, panelistFilter, search, attributes);
                foreach (var panelistsIdBatch in batchedFilteredPanelists)
                {
                    panelService.Panelist.AnonymizePanelistsByPanelId(Session.PanelId, panelistsIdBatch);
                }
            }
            return Json(new HttpStatusCodeResult(System.Net.HttpStatusCode.OK));
        }

        public ActionResult DeleteFilteredPanelist(int panelId, IDictionary<string, object> customParams, string search, string attributes)
        {
            if (CanDelete)
            {
                PanelistFilterDefinition panelistFilter = null;
                if (customParams.ContainsKey("filter"))
                {
                    panelistFilter = JsonConvert.DeserializeObject<PanelistFilterDefinition>(customParams["filter"].ToString());
                    panelistFilter.ClientId = Session.ClientId;
                }
                var batchedFilteredPanelists = GetFilteredPanelistsIdInBatch(Session.PanelId, panelistFilter, search, attributes);
                foreach (var panelistsIdBatch in batchedFilteredPanelists)
                {
                    panelService.Panelist.DeletePanelists(Session.PanelId, panelistsIdBatch);
                }
            }
            return Json(new HttpStatusCodeResult(System.Net.HttpStatusCode.OK));
        }

        /// <summary>
        /// The filter gets the PanelistWithConfirmationDate exclusion, added only if it is not
        /// already there, so panelists who already have a confirmation date are left out. Without a
        /// filter key the filter stays null and no exclusion is added. All resolved ids go into one
        /// task, and the reported count is how many ids were resolved.
        /// </summary>
        public ActionResult SendConfirmationLinkForFilteredPanelist(int panelId, IDictionary<string, object> customParams, string search, string attributes)
        {
            int successCount = 0;
            if (CanModify)
            {
                PanelistFilterDefinition panelistFilter = null;
                if (customParams.ContainsKey("filter"))
                {

                    panelistFilter = JsonConvert.DeserializeObject<PanelistFilterDefinition>(customParams["filter"].ToString());
                    panelistFilter.ClientId = Session.ClientId;
                    if (!panelistFilter.Basic.ExclusionParameters.Contains(ExclusionParameter.PanelistWithConfirmationDate))
                    {
                        panelistFilter.Basic.ExclusionParameters.Add(ExclusionParameter.PanelistWithConfirmationDate);
                    }
                }
                var selectedAttributesDictionary = GetSelectedAttributesDictionary(attributes);
                var panelistIds = this.panelService.Panelist.GetActiveAndInactivePanelistsId(Session.PanelId, panelistFilter, search, selectedAttributesDictionary, Session.User.Id);
                if (panelistIds.Count > 0)
                {
                    successCount = panelistIds.Count;
                    PanelistSendConfirmationLinkDTO sendConfirmationLinkDto = new PanelistSendConfirmationLinkDTO()
                    {
                        UserId = Session.User.Id,
                        Language = Session.Language,
                        PanelId = Session.PanelId,
                        PanelistIds = panelistIds
                    };

                    this.panelService.Panel.EditSendConfirmationLinkTask(Session.User.Id, Guid.NewGuid().ToString(), sendConfirmationLinkDto, TaskApplication.SendConfirmationLink, DateTime.UtcNow,
                    Evsano.API.Enums.ScheduleType.ExecuteNow, Evsano.API.Enums.TaskStatus.Scheduled);
                }
            }

            var displayMessageStatus = new
            {
                SuccessCount = successCount,
                DisplayMessage = string.Format(BlockTexts.SendConfirmationLinkSuccessMessageForPanelists, successCount),
            };
            return Json(new HttpStatusCodeResult(System.Net.HttpStatusCode.OK, Newtonsoft.Json.JsonConvert.SerializeObject(displayMessageStatus)));
        }

        /// <summary>
        /// The filter comes from the model, not from customParams, and no search or column
        /// selection is applied. Counts are summed across batches. Example: 2500 ids with a batch
        /// size of 1000 make three grant calls, and their counts are added together.
        /// </summary>
        [PanelAuthorizationFilter(Evsano.API.Enums.Security.PanelPermissions.ModifyPointsTransactionsPanelist)]
        public JsonNetActionResult FilteredPanelistBatchNewPointsTransaction(PanelistPointTransactionModel panelistPointTransaction)
        {
            int successCount = 0;
            int failedCount = 0;
            if (panelistPointTransaction != null && !string.IsNullOrWhiteSpace(panelistPointTransaction.PanelistFilter))
            {
                var displayMessage = panelistPointTransaction.Message + " - (" + Context.Session.User.Name + ")";
                PanelistFilterDefinition filterDefinition = JsonConvert.DeserializeObject<PanelistFilterDefinition>(panelistPointTransaction.PanelistFilter);
                filterDefinition.ClientId = Session.ClientId;
                var batchedFilteredPanelists = GetFilteredPanelistsIdInBatch(Session.PanelId, filterDefinition);
                foreach (var panelistsIdBatch in batchedFilteredPanelists)
                {
                    var rewardPanelistsResults = panelService.Panelist.GrantRewardToPanelists(Session.PanelId, panelistsIdBatch, panelistPointTransaction.Points, PointsSource.UserEdit,0, panelistPointTransaction.Operation, displayMessage);
                    if (rewardPanelistsResults != null)
                    {
                        successCount += rewardPanelistsResults.SuccessCount;
                        failedCount += rewardPanelistsResults.FailedCount;
                    }
                }
            }
            var responseMessage = GenerateBatchUpdateDisplayMessageStatus(successCount, failedCount);
            return new JsonNetActionResult(new
            {
                ok = failedCount == 0,
                success = (successCount > 0),
                displayMessage = responseMessage
            });
        }
        #endregion
        #endregion
        public ActionResult ModifyPanelistFilterExpandStatus(int panelId, bool filterIsExpanded)
        {
            // Saves the panel's filter expand state when the user can modify panelists.
            // PanelistFilter later reads it back as FilterIsMaximized.
            if (CanModify)
            {
                panelService.Panel.ModifyPanelistFilerExpandStatus(Session.PanelId, filterIsExpanded);
            }
            return Json(new HttpStatusCodeResult(System.Net.HttpStatusCode.OK));
        }

        #region CSV

        public JsonNetActionResult CreatePanelistExportTask(string filterDef, int sampleId, int[] selectedPanelistIds)
        {
            // Queues a background export rather than writing a file during the request. The task
            // name joins the Panelists title, the current user's name and the time in the user's
            // time zone, in the form yyyy-MM-dd_HH-mm-ss.
            PanelistFilterDefinition panelistFilterDefinition = GetPanelistFilterDefinition(filterDef, sampleId, selectedPanelistIds);
            PanelistExportationDTO panelistExportation = new PanelistExportationDTO
            {
                PanelId = Session.PanelId,
                PanelistFilter = panelistFilterDefinition,
                UserId = Session.User.Id,
                UserTimeZone = Session.TimeZone?.Id,
            };
            string panelName = DataContext.Current.User.GetUserName(Session.User.Id);
            string taskName = $"{Resources.Titles.Panelists}_{panelName}_{TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, Session.TimeZone):yyyy-MM-dd_HH-mm-ss}";
            this.panelService.Panel.EditPanelistExportTask(null, Session.User.Id, taskName, panelistExportation, ScheduleType.ExecuteNow, Evsano.API.Enums.TaskStatus.Scheduled, null);

            return new JsonNetSuccessActionResult("");
        }

        /// <summary>
        /// Raises the request timeout to the configured SQL long-operation value, 900 seconds by
        /// default, then hands filterDef and sampleId unparsed to the custom export.
        /// </summary>
        public JsonNetActionResult GenerateCustomExportFile(int customExportId, string filterDef, int sampleId)
        {
            HttpContext.Server.ScriptTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
            var generatePanelistFileResult = panelService.Panelist.GenerateCustomExportFile(Session.ClientId, customExportId, filterDef, sampleId);
            return new JsonNetActionResult(generatePanelistFileResult);
        }

        /// <summary>
        /// Builds the export synchronously: it resolves the filter, builds its query, then streams
        /// batches into a new temp CSV. Only the generated file name is returned, not the content.
        /// </summary>
        public JsonNetActionResult GeneratePanelistExportFile(string filterDef, int sampleId, int[] selectedPanelistIds)
        {
            HttpContext.Server.ScriptTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
            PanelistFilterDefinition filter = GetPanelistFilterDefinition(filterDef, sampleId, selectedPanelistIds);
            if (filter != null)
            {
                filter.ClientId = Session.ClientId;
            }

            // The filter is sanitized before being turned into query text for the export options.
            string panelistQueryBuilder = new PanelistFilterQueryBuilder(InputSanitizer.SanitizeFilterDefinition(filter)).BuildQuery();
            var panelistExportOption = new PanelistExportOptions(Session.PanelId, panelistQueryBuilder);
            panelistExportOption.BatchSize = ConfigManager.ApplicationConfig.GetInt("ExportFileBatchSize", 10000);
            panelistExportOption.EnablePanelistTraceability = DataContext.Current.Configuration.GetClientSetting(FeatureToggleKey.EnablePanelistTraceability.ToString(), false);
            if (!DataContext.Current.Security.CanReadPII(Session.User.Id))
            {
                panelistExportOption.Placeholder = DataContext.Current.Security.GetSecurePlaceholder();
            }

            // A GUID file name keeps concurrent exports apart in the shared temp folder. The using
            // block closes the stream before the name is returned, so the file is complete by
            // then.
            var tempPath = ConfigManager.ApplicationConfig.GetString("TempFolder", "C:\\Windows\\Temp\\Torrira");
            var fileName = $"{Guid.NewGuid()}.csv";
            using (var stream = new FileStream(Path.Combine(tempPath, fileName), FileMode.Create))
            {
                this.panelService.PanelistExport.ExportToCsv(stream, panelistExportOption);
            }
            return new JsonNetActionResult(fileName);
        }

        /// <summary>
        /// A non-zero sampleId ignores filterDef and the selected ids, and returns an empty filter
        /// limited to that one sample. With sampleId 0, the JSON is parsed, or an empty filter with
        /// all five sections is built, and any selected ids replace Basic.SelectedPanelistIds.
        /// </summary>
        private PanelistFilterDefinition GetPanelistFilterDefinition(string filterDef, int sampleId, int[] selectedPanelistIds)
        {
            PanelistFilterDefinition filter;
            if (sampleId == 0)
            {
                filter = string.IsNullOrWhiteSpace(filterDef) ? null : JsonConvert.DeserializeObject<PanelistFilterDefinition>(filterDef);
                if (filter == null)
                {
                    filter = new PanelistFilterDefinition(Session.ClientId, Session.PanelId, basic: new PanelistFilterDefinition.BasicFilter(), activity: new PanelistFilterDefinition.ActivityFilter(), panelistAttributes: new PanelistFilterDefinition.PanelistAttributeFilter(), surveyData: new PanelistFilterDefinition.SurveyDataFilter(), surveyAssignment: new PanelistFilterDefinition.SurveyAssignmentFilter());
                }

                if (selectedPanelistIds != null)
                {
                    filter.Basic.SelectedPanelistIds = selectedPanelistIds.ToList();
                }
            }
            else
            {
                filter = new PanelistFilterDefinition(Session.ClientId, Session.PanelId, basic: new PanelistFilterDefinition.BasicFilter(), activity: new PanelistFilterDefinition.ActivityFilter(), panelistAttributes: new PanelistFilterDefinition.PanelistAttributeFilter(), surveyData: new PanelistFilterDefinition.SurveyDataFilter(), surveyAssignment: new PanelistFilterDefinition.SurveyAssignmentFilter());
                filter.Basic.SampleIds = new List<int> { sampleId };
            }

            return filter;
        }

        /// <summary>
        /// Ten localized header columns are sent to the service. With Selected, the chosen ids are
        /// passed. With Filtered, the PanelistFilter text goes in the third argument. With any
        /// other action type, the ids stay null and that argument stays empty.
        /// </summary>
        [HttpPost]
        public JsonNetActionResult GeneratePanelPointsExport(PanelPointsExportModel panelPointsExportModel)
        {
            int[] panelistIds = null;
            string exportedFileName = string.Empty;
            HttpContext.Server.ScriptTimeout = ConfigManager.ApplicationConfig.GetInt("SqlLongOperationTimeout", 900);
            var headerColumns = new[] {
                    Labels.Id,
                    Labels.PanelistId,
                    Labels.UserName,
                    Labels.FirstName,
                    Labels.LastName,
                    Labels.Source,
                    Labels.Operation,
                    Labels.Points,
                    Labels.DateTime,
                    Labels.Message
                };
            switch (panelPointsExportModel.ActionType)
            {
                case ActionOnPanelist.Selected:
                    panelistIds = panelPointsExportModel.SelectedPanelists;
                    break;
                case ActionOnPanelist.Filtered:
                    exportedFileName = panelPointsExportModel.PanelistFilter;
                    break;
                default:
                    break;
            }
            return new JsonNetActionResult(panelService.PanelistPoint.GeneratePanelPointsExport(Session.ClientId, Session.PanelId, exportedFileName, panelPointsExportModel.TableParams, headerColumns, panelistIds));
        }
        #endregion

        #region Private
        private List<OperatorType> GetDataFilterOperators()
        {
            // Set to higher value only if all operators have been implemented in PanelistFilterQueryBuilder
            int maxSupportedOperatorValue = 14;

            // Keeps operators by their numeric enum value, so any value of 14 or less passes
            // whatever its place in the declaration.
            var operators = Enum.GetValues(typeof(OperatorType)).Cast<OperatorType>()
                          .Where(v => (int)v <= maxSupportedOperatorValue).ToList();

            return operators;
        }

        /// <summary>
        /// Returns a labelled option for the exclusion or null to hide it. ExcludePanelistsInSample
        /// is always offered. The two confirmation-date options appear only with traceability on,
        /// and any other value is hidden.
        /// </summary>
        private ValueLabelDTO<ExclusionParameter> GetBasicFilterExclusions(ExclusionParameter exclusion, bool isPanelistTraceabilityEnabled)
        {
            ValueLabelDTO<ExclusionParameter> panelist = new ValueLabelDTO<ExclusionParameter>();
            switch (exclusion)
            {
                case ExclusionParameter.ExcludePanelistsInSample:
                    panelist.Value = ExclusionParameter.ExcludePanelistsInSample;
                    panelist.Label = Resources.Labels.ExcludePanelistsInSample;
                    break;
                case ExclusionParameter.PanelistWithConfirmationDate:
                    if (isPanelistTraceabilityEnabled)
                    {
                        panelist.Value = ExclusionParameter.PanelistWithConfirmationDate;
                        panelist.Label = Resources.Labels.PanelistWithConfirmationDate;
                    }
                    else
                    {
                        return null;    // skip this option
                    }
                    break;

                case ExclusionParameter.PanelistWithoutConfirmationDate:
                    if (isPanelistTraceabilityEnabled)
                    {
                        panelist.Value = ExclusionParameter.PanelistWithoutConfirmationDate;
                        panelist.Label = Resources.Labels.PanelistWithoutConfirmationDate;
                    }
                    else
                    {
                        return null;    // skip this option
                    }
                    break;
                default:
                    return null;    // skip this option
            }
            return panelist;
        }

        /// <summary>
        /// Resolves all matching ids once, then cuts them into arrays of
        /// PanelistImportBulkCopyBatchSize, 1000 by default. Example: 2500 ids give batches of
        /// 1000, 1000 and 500. No matches give an empty list, so callers run no batch.
        /// </summary>
        private List<int[]> GetFilteredPanelistsIdInBatch(int panelId, PanelistFilterDefinition filterDefinition, string search = null, string attributes = null)
        {
            var selectedAttributesDictionary = GetSelectedAttributesDictionary(attributes);
            var panelistIds = panelService.Panelist.GetActiveAndInactivePanelistsId(panelId, filterDefinition, search, selectedAttributesDictionary, Session.User.Id);

            var batchSize = ConfigManager.ApplicationConfig.GetInt("PanelistImportBulkCopyBatchSize", 1000);
            var filteredPanelistsBatched = new List<int[]>();
            for (int batchIndex = 0; batchIndex * batchSize < panelistIds.Count; batchIndex++)
            {
                var panelistsIdBatch = panelistIds.Skip(batchIndex * batchSize).Take(batchSize).ToArray();
                filteredPanelistsBatched.Add(panelistsIdBatch);
            }

            return filteredPanelistsBatched;
        }
        private static string GenerateBatchUpdateDisplayMessageStatus(int successCount, int failedCount)
        {
            // The format arguments are the success count and the total attempted. Example: 8
            // successes and 2 failures give 8 and 10.
            return string.Format(InlineTexts.PanelistPointTransactionExecutionStatusMessage, successCount, successCount + failedCount);
        }

        /// <summary>
        /// Walks the panel's current attributes in their own order and keeps each one whose Id
        /// appears in config. Ids of 0 or below are kept only when system attributes are included.
        /// The output order is the panel's, not the config's. Any exception, including a null
        /// attribute list or bad JSON, returns an empty string.
        /// </summary>
        private string GetPanelistPageAttributeLatestConfigurations(string config, bool getCompleteConfigurationSettings = false, bool includeSystemAttributes = false)
        {
            try
            {
                var latestConfigurations = new List<object>();
                var panelAttributes = panelService.PanelAttribute.GetPanelAttributes(Session.PanelId, new DataTableParamsDTO(), includeSystemAttributes)?.Data;
                var i = 0;
                var configurations = string.IsNullOrEmpty(config) ? Array.Empty<PanelAttributeDTO>() : JsonConvert.DeserializeObject<PanelAttributeDTO[]>(config);
                foreach (PanelAttributeDTO latestAttributeSetting in panelAttributes)
                {
                    var matchedAttribute = configurations.Where(at => at.Id == latestAttributeSetting.Id)?.FirstOrDefault();
                    // IncludeSystemAttributes will include both System attributes and Default attributes
                    if ((latestAttributeSetting.Id > 0 || includeSystemAttributes) && matchedAttribute != null)
                    {
                        if (getCompleteConfigurationSettings)
                        {
                            latestConfigurations.Add(latestAttributeSetting);
                        }
                        else
                        {
                            // i counts only the kept attributes. Example: panel ids [-2, 5, 7, 9],
                            // config ids [9, 5] and no system attributes give 5 as Attribute0 and
                            // 9 as Attribute1.
                            latestConfigurations.Add(new { columnId = latestAttributeSetting.Id, columnName = latestAttributeSetting.Name, columnUiFieldName = ($"Attribute{i}"), visible = true });
                        }
                        i += 1;
                    }
                }
                return JsonConvert.SerializeObject(latestConfigurations);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Runs the column list through the same mapping and keys the result by attribute name,
        /// with the type name as the value. Empty input, or a mapping that fails, gives an empty
        /// dictionary.
        /// </summary>
        private IDictionary<string, string> GetSelectedAttributesDictionary(string attributes)
        {
            if (!string.IsNullOrEmpty(attributes))
            {
                string result = GetPanelistPageAttributeLatestConfigurations(attributes, true);
                if (!string.IsNullOrEmpty(result))
                {
                    var latestConfigurations = JsonConvert.DeserializeObject<PanelAttributeDTO[]>(result);
                    return latestConfigurations.ToDictionary(a => a.Name, a => a.Type.ToString());
                }
            }

            return new Dictionary<string, string>(0);
        }

        /// <summary>
        /// For each config entry it reads Name, Id and UIFieldName, and keeps only the entries
        /// whose UIFieldName is a key under the page setting's Columns. Visibility is taken from
        /// that column's Visible value, false when missing. When nothing matches, or anything fails
        /// to parse or cast, the config text comes back unchanged.
        /// </summary>
        private string GetCustomAttributesWithPageSettingValues(string config, string pageSetting)
        {
            try
            {
                JObject jsonPageSetting = JObject.Parse(pageSetting);
                var configuration = JArray.Parse(config).ToObject<List<JObject>>();
                var latestConfiguration = new List<object>();
                foreach (JObject attributeUiConfig in configuration)
                {
                    var attributeName = (string)attributeUiConfig["Name"];
                    var attributeId = (int)attributeUiConfig["Id"];
                    var attributeUiFieldName = (string)attributeUiConfig["UIFieldName"];
                    JObject columns = (JObject)jsonPageSetting["Columns"];
                    // Check if attribute exists in page configuration before accessing it further
                    if (columns != null && columns[attributeUiFieldName] != null)
                    {
                        var attributeVisibility = (bool?)columns[attributeUiFieldName]["Visible"] ?? false;
                        latestConfiguration.Add(new { columnId = attributeId, columnName = attributeName, visible = attributeVisibility, uiFieldName = attributeUiFieldName });
                    }
                }
                return latestConfiguration.Count > 0 ? JsonConvert.SerializeObject(latestConfiguration) : config;
            }
            catch (Exception)
            {
                return config;
            }
        }

        /// <summary>
        /// Sets Visible to true on the first n Attribute{k} columns of the user's global grid
        /// settings, where n is the number of mapped attributes, capped at ten. Example: three
        /// attributes switch on Attribute0 to Attribute2. Errors are logged, not rethrown, so the
        /// configuration saved just before stays in place.
        /// </summary>
        private void ModifyPanelistPageConfigurationForCustomAttributes(string config)
        {
            try
            {
                var panelistPagesettings = DataContext.Current.Configuration.GetUserPageConfiguration(Session.User.Id, 0, UserPageConfigurationType.GlobalGridPagination, (int)UserPageConfigurationType.Panelists);
                JObject panelistsPageSetting = JObject.Parse(panelistPagesettings.Settings);
                var attributesNewConfiguration = JArray.Parse(config).ToObject<List<JObject>>();
                JObject columns = (JObject)panelistsPageSetting["Columns"];

                if (attributesNewConfiguration != null && attributesNewConfiguration.Count > 0)
                {
                    foreach (var customAttr in customAttributes.Take(attributesNewConfiguration.Count))
                    {
                        columns[customAttr]["Visible"] = true;
                    }

                    DataContext.Current.Configuration.UpdateUserPageConfiguration(panelistPagesettings, panelistsPageSetting.ToString(Formatting.None));
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        #endregion
    }
}
