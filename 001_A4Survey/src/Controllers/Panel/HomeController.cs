/*
 * Serves the panel area of the survey application as one MVC controller: the panel list, create
 * and edit of panels, and, for the panel held in Session.PanelId, its attributes, groups, email
 * templates, surveys, invitations, SMS distributions and performance figures. The constructor
 * builds the facades from DataContext.Current and a PanelServicesFacade bound to the client's
 * panel database, and every action reads or writes through them. Grid actions take
 * DataTableParamsDTO and return JsonNetGridActionResult, while dialog posts re-render their own
 * view with any ModelState errors. Most actions after the panel list work on Session.PanelId
 * rather than on a panel id taken from the request.
 */
using A4Survey.Areas.Panel.Models;
using A4Survey.Areas.Panel.ViewModels;
using A4Survey.Filters;
using A4Survey.Results;
using Evsano.API;
using Evsano.API.DTO;
using Evsano.API.Enums.Client;
using Evsano.API.Enums.Security;
using Evsano.API.Exceptions;
using Evsano.API.Panel;
using Evsano.API.Security;
using Evsano.Data;
using Evsano.Data.DTO;
using EmailTemplateDTO = Evsano.Data.DTO.EmailTemplateDTO;
using Evsano.Data.Facades.Licensing;
using Evsano.Data.Facades.Panel;
using Evsano.Data.Facades.Security;
using Evsano.Data.Facades.Survey;
using Evsano.Data.Panel;
using Evsano.Data.Security;
using Evsano.Model.ClientDatabase;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Torrira.A4Panel.Services;

namespace A4Survey.Controllers.Panel
{
    [LicenseFeatureFilter(FeatureType.Panel)]
    public class HomeController : Controller
    {
        /// <summary>
        /// Facades shared by all actions, set once per controller instance in the constructor; with
        /// no client in the session they all stay null.
        /// </summary>
        private ILicenseFacade licenseFacade;
        private SecurityFacade securityFacade;
        private Evsano.Data.Facades.UserFacade userFacade;
        private DistributeFacade distributeFacade;
        private PanelFacade panelFacade;
        /// <summary>
        /// Panel service bound to the client's panel connection string and the current user's id,
        /// so every call through it runs against that client's data as that user.
        /// </summary>
        private PanelServicesFacade panelService;

        public HomeController()
        {
            if (Session.ClientId == 0) return; // No database no need to go further

            // The connection string is looked up per client, so each client's panels live in that
            // client's own panel database.
            string cs = DataContext.Config.GetClientPanelDBConnectionString(Session.ClientId);

            licenseFacade = DataContext.Current.License;
            securityFacade = DataContext.Current.Security;
            panelFacade = DataContext.Current.Panel;

            userFacade = DataContext.Current.User;
            distributeFacade = DataContext.Current.Distribute;
            TaskFacade taskFacade = DataContext.Current.Task;
            // The task facade is passed straight into the panel service and not kept on the
            // controller.
            panelService = new PanelServicesFacade(cs, securityFacade, licenseFacade, taskFacade, Session.User.Id);
        }

        #region Panel Actions
        //////////////////////////////////////////////////
        //
        // PANEL ACTIONS
        //
        //////////////////////////////////////////////////

        [FeatureFilter(Features.ViewPanel)]
        public ActionResult Index()
        {
            // The flags are worked out on the server so the view can hide actions the user may not
            // take. Creating a panel needs both a license check on the panel counter and the
            // global ModifyPanelSetup permission. Managing permissions needs both the license
            // feature and the ModifyUsersAndGroups permission.
            PanelsViewModel model = new PanelsViewModel()
            {
                CanCreatePanel = licenseFacade.Check(LicenseCounterType.Panels, 1, 0) && securityFacade.HasPermission(Features.ModifyPanelSetup, Session.User.Id),
                CanManagePermissions = licenseFacade.HasFeature(FeatureType.ManageUserPermissions) && securityFacade.HasPermission(Features.ModifyUsersAndGroups, Session.User.Id),
                IsUserAdmin = securityFacade.IsUserAdministrator(Session.User.Id)                
            };

            // The panel grid itself is not loaded here; the view fetches it through GetPanels.
            return View(model);
        }

        /// <summary>
        /// Returns one page of panels for the grid and adds per-panel permission flags to each row,
        /// so the client can enable row actions without further calls. Each row costs one
        /// object-permission lookup plus six HasPermission calls, so the cost grows with the page
        /// size.
        /// </summary>
        [FeatureFilter(Features.ViewPanel)]
        public JsonNetGridActionResult GetPanels(DataTableParamsDTO tableParams)
        {
            DataTableResultDTO<Evsano.API.Panel.PanelDTO> panels = panelService.Panel.GetPanels(tableParams, Session.User.Id);

            // Set Permissions for every panel

            foreach (PanelDTO p in panels.TData)
            {
                // Object-level rules for this panel and user, used only to choose how export
                // permission is checked below.
                var objectPerm =securityFacade.GetObjectPermissions(ObjectTypes.Panel, p.Id, Session.User.Id);
                // True when the panel carries any object-level rule, allowed or denied; when both
                // masks are 0 the panel has no rule of its own.
                bool hasDenyRule = objectPerm.AllowedPermissions > 0 || objectPerm.DeniedPermissions > 0;

                p.CanModifyPanelSetup = securityFacade.HasPermission(Features.ModifyPanelSetup, p.Id, Session.User.Id);
                p.CanViewImport = securityFacade.HasPermission(PanelPermissions.ImportPanelist, p.Id, Session.User.Id);
                p.CanViewPanelSetup = securityFacade.HasPermission(Features.ViewPanelSetup, p.Id, Session.User.Id);
                p.CanViewPanelists = securityFacade.HasPermission(PanelPermissions.ViewPanelist, p.Id, Session.User.Id);
                p.CanViewSamples = securityFacade.HasPermission(PanelPermissions.ViewSample, p.Id, Session.User.Id);
                // With an object-level rule, export needs both the panel-level and the global
                // ExportPanelist permission. Without one, only the global permission counts. For
                // example, a panel whose masks are both 0 takes the global answer alone.
                p.CanViewExportPanelist = hasDenyRule ? securityFacade.HasPermission(PanelPermissions.ExportPanelist, p.Id, Session.User.Id) && securityFacade.HasPermission(PanelPermissions.ExportPanelist, Session.User.Id) : securityFacade.HasPermission(PanelPermissions.ExportPanelist, Session.User.Id);
            }
            return new JsonNetGridActionResult(panels);
        }

        [LicenseFeatureFilter(FeatureType.Panel)]
        [FeatureFilter(Features.ViewPanel)]
        public ActionResult Edit(int id = 0)
        {
            // Ids of 0 or less mean a new panel and give an empty model; a positive id loads the
            // existing panel's properties into the model.
            EditPanelViewModel model = null;

            if (id > 0)
            {
                Evsano.API.Panel.PanelPropertiesDTO p = panelService.Panel.Get(id);
                model = new EditPanelViewModel(p);
            }
            else
            {
                model = new EditPanelViewModel();
            }

            return View(model);
        }

        [HttpPost]
        [CloseDialogFilter]
        [LicenseFeatureFilter(FeatureType.Panel)]
        [FeatureFilter(Features.ModifyPanelSetup)]
        public ActionResult Edit(EditPanelViewModel model)
        {
            // Invalid input skips all saving, and the same view is returned with the validation
            // errors.
            if (ModelState.IsValid)
            {
                try
                {
                    // A positive id updates that panel; otherwise a new panel is created and its
                    // id is written back into the model, so the re-rendered dialog refers to the
                    // saved panel.
                    if (model.Id > 0)
                    {
                        panelService.Panel.UpdatePanel(model.Id, model.Name, model.Description, model.EnableModificationTracking,
                            model.RequiredFields, model.AutoResolveDuplicate, model.GetImportDuplicateOptions(), model.EnableVersioning);
                    }
                    else
                    {
                        model.Id = panelService.Panel.CreatePanel(model.Name, model.Description, model.EnableModificationTracking, model.RequiredFields,
                            model.AutoResolveDuplicate, model.GetImportDuplicateOptions(), model.EnableVersioning);

                        // Set Permissions Manually since Before Insert is not implemented
                        ICollection<UserGroup> userGroups = userFacade.GetUserEntity(Session.User.Id).UserGroups;
                        // Gives each of the current user's groups a permission entry on the new
                        // panel, so its creator's groups can reach it at once. System groups get a
                        // denied mask of 0 and all other groups 128, with the same allowed mask
                        // for both.
                        foreach (UserGroup group in userGroups)
                        {
                            Evsano.Data.Security.DTO.PermissionDTO perm = new Evsano.Data.Security.DTO.PermissionDTO(1,
                                group.Id
                                    , model.Id, (int)ObjectTypes.Panel,
                                65521L,
                                group.IsSystemGroup ? 0L : 128L);
                            // The values are read back from the DTO built just above, so the DTO
                            // only serves to group the arguments.
                            securityFacade.SetPermission(perm.GroupId, ObjectTypes.Panel, perm.ObjectId, perm.AllowedPermissions, perm.DeniedPermissions);
                        }
                    }
                }
                catch (ApplicationException ex) when (ex is OutOfLicenseException || ex is DuplicatedNameException || ex is ItemAlreadyExistsException)
                {
                    // Only out-of-license, duplicated-name and already-exists errors are caught
                    // here and shown under the Name field; any other exception is not caught here.
                    ModelState.AddModelError("Name", ex.Message);
                }
            }
            return View("Edit", model);
        }

        [FeatureFilter(Features.ModifyPanelSetup)]
        public JsonNetActionResult DeletePanels(int[] ids)
        {
            // The panel service deletes the panels first; only after that is the session cleared.
            panelService.Panel.DeletePanels(ids);
            if (ids.Contains(Session.PanelId)) Session.PanelId = 0; // clear panel from session if deleted
            return new JsonNetSuccessActionResult("");
        }
        #endregion

        #region Panel Menu

        [FeatureFilter(Features.ViewPanel)]
        [UpdateLastPanelFilter]
        public ActionResult Overview(int id = 0)
        {
            // Totals are for the panel held in Session.PanelId, using default table parameters,
            // that is no paging or filter sent by the client.
            var model = new PanelOverviewViewModel
            {
                Totals = panelFacade.GetPanelTotals(Session.PanelId, Session.User.Id, new DataTableParamsDTO()),
                HasSMS = DataContext.Current.License.HasFeature(FeatureType.SMS)
            };
            return View(model);
        }

        [FeatureFilter(Features.ViewPanel, Features.ViewPanelSetup)]
        [UpdateLastPanelFilter]
        public ActionResult Attributes(int id = 0)
        {
            // The view model is built from Session.PanelId; the grid rows come later from
            // GetPanelAttributes.
            var panel = new PanelViewModel(Session.PanelId);


            return View(panel);
        }

        #region Attributes

        public JsonNetGridActionResult GetPanelAttributes(DataTableParamsDTO tableParams)
        {
            // The final false is passed on to the attribute service as a fixed argument.
            return new JsonNetGridActionResult(panelService.PanelAttribute.GetPanelAttributes(Session.PanelId, tableParams,false));
        }

        [FeatureFilter(Features.ModifyPanelSetup)]
        public ActionResult EditAttribute(int id = 0)
        {
            // Same convention as panels: a positive id loads the attribute, and anything else
            // opens an empty form for a new one.
            PanelAttributeViewModel model = id > 0
                ? new PanelAttributeViewModel(panelService.PanelAttribute.GetAttribute(id))
                : new PanelAttributeViewModel();

            // Set on the server, so the view always reflects the user's right to read personal
            // data.
            model.CanReadPII = securityFacade.CanReadPII(Session.User.Id);

            return View(model);
        }

        [HttpPost]
        [CloseDialogFilter]
        [FeatureFilter(Features.ModifyPanelSetup)]
        public ActionResult EditAttribute(PanelAttributeViewModel model)
        {
            // Create and update both take Session.PanelId, so an attribute is saved against the
            // panel currently in the session. Pick-list values reach the service in serialized
            // form.
            if (ModelState.IsValid)
            {
                try
                {
                    if (model.Id > 0)
                    {
                        panelService.PanelAttribute.UpdateAttribute(Session.PanelId, model.Id, model.Name, model.Type, model.ImportMergeAllowed, model.IsAnonymizable, model.IsRequired, model.EnableAutoUpdate, model.GetSerializedPickListFields(), Session.User.Id);
                    }
                    else
                    {
                        model.Id = panelService.PanelAttribute.CreateAttribute(Session.PanelId, model.Name, model.Type, model.ImportMergeAllowed, model.IsAnonymizable, model.IsRequired, model.EnableAutoUpdate, model.GetSerializedPickListFields(), Session.User.Id);
                    }
                }
                catch (ApplicationException ex)
                {
                    // Every ApplicationException from saving shows up under Name, so service
                    // errors about other fields also appear there.
                    ModelState.AddModelError("Name", ex.Message);
                }
            }
            // Recomputed after the post and written over any value bound from the form, so the
            // view's PII flag never comes from the client.
            model.CanReadPII = securityFacade.CanReadPII(Session.User.Id);
            return View("EditAttribute", model);
        }

        [FeatureFilter(Features.ModifyPanelSetup)]
        public ActionResult ImportAttributes()
        {
            return View(new ImportPanelItemsModel());
        }

        [HttpPost]
        [FeatureFilter(Features.ModifyPanelSetup)]
        public ActionResult ImportAttributes(ImportPanelItemsModel model)
        {
            if (ModelState.IsValid)
            {
                // Reads the uploaded file's stream with the chosen separator into the session's
                // panel. The result's count and error messages are copied into the model, and
                // IsImported tells the view to show the outcome instead of the upload form.
                PanelImportResult result = panelService.PanelAttribute.ImportPanelAttributes(Session.PanelId, Session.User.Id, model.File.InputStream, model.Separator);
                model.IsImported = true;
                model.ImportedItemsCount = result.ImportedCount;
                model.ImportMessages = result.Errors;
            }

            return View(model);
        }

        [FeatureFilter(Features.ModifyPanelSetup)]
        public JsonNetActionResult DeleteAttributes(int[] ids)
        {
            // Scoped to Session.PanelId as well as to the ids, so the service is told which panel
            // the attributes belong to.
            panelService.PanelAttribute.DeleteAttributes(Session.PanelId, ids);
            return new JsonNetSuccessActionResult("");
        }

        #endregion

        #region Groups

        [FeatureFilter(Features.ViewPanel, Features.ViewPanelSetup)]
        [UpdateLastPanelFilter]
        public ActionResult Groups(int id = 0)
        {
            // Same pattern as Attributes: the page shell comes from the session panel, and the
            // rows come from GetPanelGroups.
            var panel = new PanelViewModel(Session.PanelId);


            return View(panel);
        }

        public JsonNetGridActionResult GetPanelGroups(DataTableParamsDTO tableParams)
        {
            return new JsonNetGridActionResult(panelService.PanelGroup.GetPanelGroups(Session.PanelId, tableParams));
        }

        [FeatureFilter(Features.ModifyPanelSetup)]
        public ActionResult EditGroup(int id = 0)
        {
            // A positive id edits an existing group, and anything else creates one.
            PanelGroupViewModel model = id > 0
                ? new PanelGroupViewModel(panelService.PanelGroup.GetGroupById(id))
                : new PanelGroupViewModel();

            return View(model);
        }

        [HttpPost]
        [CloseDialogFilter]
        [FeatureFilter(Features.ModifyPanelSetup)]
        public ActionResult EditGroup(PanelGroupViewModel model)
        {
            // Only a duplicate group name is caught and shown under Name; other exceptions from
            // the service are not caught here.
            if (ModelState.IsValid)
            {
                try
                {
                    if (model.Id > 0)
                    {
                        panelService.PanelGroup.UpdateGroup(model.Id, model.Name, model.Description, Session.PanelId, Session.User.Id);
                    }
                    else
                    {
                        model.Id = panelService.PanelGroup.CreateGroup(model.Name, model.Description, Session.PanelId, Session.User.Id);
                    }
                }
                catch (ItemAlreadyExistsException ex)
                {
                    ModelState.AddModelError("Name", ex.Message);
                }
            }

            return View("EditGroup", model);
        }

        [FeatureFilter(Features.ModifyPanelSetup)]
        public ActionResult ImportGroups()
        {
            return View(new ImportPanelItemsModel());
        }

        [HttpPost]
        [FeatureFilter(Features.ModifyPanelSetup)]
        public ActionResult ImportGroups(ImportPanelItemsModel model)
        {
            if (ModelState.IsValid)
            {
                // Works like ImportAttributes, but for groups of the session panel.
                PanelImportResult result = panelService.PanelGroup.ImportPanelGroups(Session.PanelId, Session.User.Id, model.File.InputStream, model.Separator);
                model.IsImported = true;
                model.ImportedItemsCount = result.ImportedCount;
                model.ImportMessages = result.Errors;
            }

            return View(model);
        }

        [FeatureFilter(Features.ModifyPanelSetup)]
        public JsonNetActionResult DeleteGroups(int[] ids)
        {
            panelService.PanelGroup.DeleteGroups(Session.PanelId, ids);
            return new JsonNetSuccessActionResult("");
        }

        #endregion

        #region Email Templates

        [FeatureFilter(Features.ViewPanel, Features.ViewPanelSetup)]
        [UpdateLastPanelFilter]
        public ActionResult EmailTemplates(int id = 0)
        {
            var panel = new PanelViewModel(Session.PanelId);
            return View(panel);
        }

        public JsonNetGridActionResult GetPanelTemplates(DataTableParamsDTO tableParams)
        {
            return new JsonNetGridActionResult(panelFacade.GetPanelEmailTemplates(Session.PanelId, tableParams));
        }

        [FeatureFilter(Features.ModifyPanelSetup)]
        public ActionResult EditEmailTemplate(int id = 0)
        {
            // The select list offers the distribution email templates; the panel template only
            // links one of them to a type and language.
            IList<EmailTemplateDTO> templates = DataContext.Current.Distribute.GetEmailTemplatesForDatatable().ToList();

            PanelEmailTemplateViewModel model = id > 0
                ? new PanelEmailTemplateViewModel(panelFacade.GetEmailTemplate(id), templates)
                : new PanelEmailTemplateViewModel(templates);

            return View(model);
        }

        [HttpPost]
        [CloseDialogFilter]
        [FeatureFilter(Features.ModifyPanelSetup)]
        public ActionResult EditEmailTemplate(PanelEmailTemplateViewModel model)
        {
            // The model's own ValidateModel runs only when annotation checks pass, because &&
            // short-circuits; it may add its own errors to ModelState.
            if (ModelState.IsValid && model.ValidateModel(ModelState))
            {
                try
                {
                    // A positive id updates the link, and otherwise a new one is created. The
                    // create call's return value is not stored, so model.Id stays as it was.
                    if (model.Id > 0)
                    {
                        panelService.PanelEmail.UpdateEmailTemplate(model.Id, model.TemplateId, model.TemplateType, model.Language, Session.PanelId, Session.User.Id, model.FromEmail, model.FromName, model.Default);
                    }
                    else
                    {
                        panelService.PanelEmail.CreateEmailTemplate(model.TemplateId, model.TemplateType, model.Language, Session.PanelId, Session.User.Id, model.FromEmail, model.FromName, model.Default);
                    }
                }
                catch (ItemAlreadyExistsException ex)
                {
                    // The more specific catch comes first: an already-existing template is shown
                    // under TemplateType, and any other ApplicationException under Default.
                    ModelState.AddModelError("TemplateType", ex.Message);
                }
                catch (ApplicationException ex)
                {
                    ModelState.AddModelError("Default", ex.Message);
                }
            }

            // The template list is loaded again on every post because the dropdown's options are
            // not posted back, and the view needs them to render again.
            IList<EmailTemplateDTO> templates = DataContext.Current.Distribute.GetEmailTemplatesForDatatable().ToList();
            model.SetEmailTemplateSelectList(templates);

            return View("EditEmailTemplate", model);
        }


        [FeatureFilter(Features.ModifyPanelSetup)]
        public JsonNetActionResult DeleteTemplates(int[] ids)
        {
            // Deletion is scoped to Session.PanelId and the given ids.
            panelService.PanelEmail.DeleteTemplates(Session.PanelId, ids);
            return new JsonNetSuccessActionResult("");
        }
        #endregion

        public JsonNetGridActionResult GetPanelSurveys(DataTableParamsDTO tableParams)
        {
            // Lists surveys linked to the session panel, filtered by the current user.
            return new JsonNetGridActionResult(panelFacade.GetPanelSurveys(Session.PanelId, tableParams, Session.User.Id));
        }

        public JsonNetGridActionResult GetEmailInvitations(DataTableParamsDTO tableParams)
        {
            // Gets the ids of surveys the user has, so the invitation list can be limited to those
            // surveys.
            IList<int> userSurveysIds = DataContext.Current.Survey.GetUserSurveysIds(Session.User.Id);
            return new JsonNetGridActionResult(panelService.PanelEmail.GetEmailInvitations(Session.PanelId, tableParams, Session.User.Id, userSurveysIds));
        }

        public JsonNetGridActionResult GetSMSDistributions(DataTableParamsDTO tableParams)
        {
            // Takes the survey ids from the panel's samples, so only SMS distributions of those
            // surveys are listed.
            IEnumerable<int> surveysIds = panelService.Panel.GetSampleSurveyIds(Session.PanelId);
            return new JsonNetGridActionResult(distributeFacade.GetSMSDistributions(tableParams, surveysIds));
        }

        public JsonNetActionResult GetPanelsForAutoComplete()
        {
            // Panels offered for auto-complete depend on the current user's id.
            var panelsList = panelService.Panel.GetPanelsForAutoComplete(Session.User.Id);

            return new JsonNetActionResult(panelsList);
        }


        ////////////////Performance////////////////////    

        public JsonNetGridActionResult GetPanelPerformance(DataTableParamsDTO tableParams)
        {
            // Performance rows for the session panel under the grid's own paging and filter.
            var panelPerformance = panelService.Panel.GetPanelPerformance(Session.PanelId, tableParams);

            return new JsonNetGridActionResult(panelPerformance);
        }
        /// <summary>
        /// Same grid as GetPanelPerformance but limited to the given date range, which is bound
        /// from the request.
        /// </summary>
        public JsonNetGridActionResult SetPanelPerformanceCustomDateFilter(DateTime fromDate, DateTime toDate, DataTableParamsDTO tableParams)
        {
            var panelPerformance = panelService.Panel.SetPanelPerformanceCustomDateFilter(Session.PanelId, fromDate, toDate, tableParams);
            return new JsonNetGridActionResult(panelPerformance);
        }

        #endregion

    }
}
