/*
 * Manages a project's survey modules: an index page and grid, bulk start, pause, stop and delete,
 * one edit dialog per module kind (interviewers, Pronto telephony, CAWI, CAPI, CATI, A4S),
 * questionnaire synchronization, autocomplete feeds, and an appearance and scheme editor. Each GET
 * dialog builds a model from the project and module facades on MultiModeContext.Current and adds
 * Modify or AssignModuleUsers flags from the security service. Each POST converts the model to a
 * DTO, creates it when its id is 0 and updates it otherwise. Exceptions become ModelState errors
 * and the same view is rendered again. A4S modules are tied to surveys in DataContext and
 * SurveyContext, and their quota synchronization setting is kept in step whenever a module is
 * saved or deleted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.ComponentModel.DataAnnotations;
using static Torrira.SAT.BLL.ContextProvider;
using A4Survey.Areas.Project.Models;
using Evsano.API.MultiMode.DTO;
using Evsano.API.Entities;
using Torrira.SAT.DAL.Entities;
using A4Survey.App_Start.Converters;
using A4Survey.Filters;
using Evsano.API.Projects.DTO;
using Evsano.API.Projects;
using Evsano.API.Survey;
using Evsano.Data;
using A4Survey.Results;
using Evsano.API.Enums;
using A4Survey.StateManagement;
using Evsano.API.MultiMode;
using A4Survey.Helpers;
using Evsano.Framework;
using Evsano.Framework.Configuration;
using Evsano.Framework.Utilities;
using Evsano.API.DTO;
using Evsano.API.Exceptions;
using Evsano.Data.Facades.Project;
using Torrira.SAT.BLL;
using Torrira.Diagnostic;
using A4Survey.Models;
using A4Survey.Controllers.Survey.Home;

namespace A4Survey.Controllers.Project.Modules
{
    /// <summary>
    /// Every action requires an authenticated user, runs under the command-center filter and needs
    /// View permission on the project; individual actions check Modify, Stop or AssignUsers
    /// themselves where they expose or change more.
    /// </summary>
    [Authorize]
    [CommandCenterFilter]
    [ProjectAuthorizationFilter(ObjectPermission.View)]
    public class ModulesController : Controller
    {
        // GET: /Modules/

        public ActionResult Index(int projectId)
        {
            // The project is loaded here only to check its mode flags. If none of the six modes is
            // enabled, nothing on this page applies, so the user is sent back to the home index.
            var project = MultiModeContext.Current.Project.GetProject(projectId);

            //validate if the project is correctly configured
            if (!project.EnableCAPI && !project.EnableCATI && !project.EnableCAWI && !project.EnablePronto && !project.EnableManual && !project.EnableA4S)
                return RedirectToAction("Index", "Home");

            // The model is built from a second project fetch. Its mode flags feed the
            // HaveOnlyA4SModule calculation below.
            ProjectModel model = new ProjectModel(MultiModeContext.Current.Project.GetProject(projectId));

            // The options list is filled from the servers returned by GetProntoServers(2). Each
            // entry uses the server name as its name, its label and its value.
            var servers = new List<NameValueLabelDTO<Object>>() { };
            var serversDTOLists = MultiModeContext.System.GetProntoServers(2);
            foreach (ServerDTO serverDTO in serversDTOLists)
            {
                servers.Add(new NameValueLabelDTO<object>() { Name = serverDTO.Name, Label = serverDTO.Name, Value = serverDTO.Name });
            }

            // The list is rendered as a JavaScript enum named TelephonyServerOptions and kept as a
            // string for the view to emit as-is.
            model.TelephonyServerOptions = EnumHelpers.RenderJavascriptEnumList("TelephonyServerOptions", servers).ToString();

            // This is true only when the model cannot create an A4S module and none of the five
            // other modes is enabled. It reads the model's flags, not project.EnableA4S.
            model.HaveOnlyA4SModule =
                !model.CanCreateA4SModule &&
                !model.EnableCAPI &&
                !model.EnableCATI &&
                !model.EnableCAWI &&
                !model.EnablePronto &&
                !model.EnableManual;

            return View(model);
        }

        // GET: /Modules/GetModules

        public JsonNetGridActionResult GetModules(int projectId, DataTableParamsDTO tableParams, int? type = null)
        {
            // A null type asks for modules of every type. The grid result comes back with its rows
            // as ModuleDTO, and the loop below edits them in place before they are serialized.
            DataTableResultDTO result = MultiModeContext.Current.Module[projectId].GetModules(tableParams, type);

            // The A4S post-processing runs only when the request covers A4S modules (type null or
            // A4S) and at least one returned row is an A4S module. Grids of other types skip the
            // survey and deploy lookups entirely.
            if (result is not null && result.Data is not null && (!type.HasValue || type == (int)ModuleType.A4S) && result.Data.Cast<ModuleDTO>().ToList().Any(x => x.TypeEnum == ModuleType.A4S))
            {
                foreach (ModuleDTO item in result.Data)
                {
                    // Rows whose A4SProperties are null are left exactly as the facade returned
                    // them.
                    if (item.TypeEnum == ModuleType.A4S && item.A4SProperties is not null)
                    {
                        //validating that the item has a related survey
                        SurveyDTO surveyDTO = null;

                        // When the linked survey no longer exists, the row gets a message naming
                        // the survey id. If the user also holds USM_CC_START_STOP on Pronto
                        // modules, the module is stopped on the server and the row shows Stopped.
                        // Without that permission the status is left unchanged.
                        try
                        {
                            surveyDTO = DataContext.Current.Survey.GetSurvey(item.A4SProperties.SurveyId);
                        }
                        catch (ItemNotFoundException)
                        {
                            // Survey has been deleted (probably on command center)
                            item.Message = string.Format(Resources.ErrorMessages.LinkedSurveyNotFound, item.A4SProperties.SurveyId);

                            if (MultiModeContext.Current.Security.HasPermission(projectId, ObjectType.ProntoModule, ObjectPermission.USM_CC_START_STOP))
                            {
                                MultiModeContext.Current.Module[projectId].StopModule(item.Id);
                                item.Status = (int)SurveyStatus.Stopped;
                            }
                        }

                        // After a failed lookup surveyDTO is still null, so the row reports the
                        // survey as Stopped rather than as an evaluated status.
                        item.A4SProperties.SurveyStatus = surveyDTO != null ? surveyDTO.EvaluatedStatus : (int)SurveyStatus.Stopped;

                        // Check if we have pending changes
                        var deployInfo = (Evsano.Data.DTO.DeployInfoDTO)SurveyContext.GetDeployInfo(MultiModeContext.Current.ClientId, item.A4SProperties.SurveyId,
                            timeZone: Session.TimeZone);

                        // Deploy info is read in the session's time zone, so its dates compare on
                        // the same clock. When no deploy info exists, PendingChanges is not set
                        // here.
                        if (deployInfo != null)
                        {
                            // A deploy record is expected to carry a publish date. The
                            // null-forgiving .Value throws InvalidOperationException if it is
                            // missing.
                            DateTime publishedDate = deployInfo.PublishedDate!.Value;

                            // Pending changes means any of the questionnaire, theme, survey or
                            // quota dates is later than the publish date, or some quota strata are
                            // outdated. For example, published at 10:00 with the theme edited at
                            // 10:05 gives true. Because || short-circuits, the strata count is
                            // queried only when every date is absent or not later.
                            item.A4SProperties.PendingChanges =
                                (deployInfo.QuestionnaireLastModificationDate.HasValue
                                    && deployInfo.QuestionnaireLastModificationDate.Value > publishedDate)
                                || (deployInfo.ThemeLastModificationDate.HasValue
                                    && deployInfo.ThemeLastModificationDate.Value > publishedDate)
                                || (deployInfo.SurveyLastModificationDate.HasValue
                                    && deployInfo.SurveyLastModificationDate.Value > publishedDate)
                                || (deployInfo.QuotaLastModificationDate.HasValue
                                    && deployInfo.QuotaLastModificationDate.Value > publishedDate)
                                || DataContext.Current.Quota[item.A4SProperties.SurveyId].GetOutdatedStrataCount() != 0
                            ;
                        }
                    }
                }
            }

            // The grid result is returned with any A4S rows carrying the message, status and
            // pending-change values set above.
            return new JsonNetGridActionResult(result);
        }

        /// <summary>
        /// Each id is started in array order. An exception from any call propagates and the
        /// remaining ids are not processed, so a true response means every id went through.
        /// </summary>
        public JsonNetActionResult StartModule(int projectId, int[] moduleIds)
        {
            foreach (var moduleId in moduleIds)
            {
                MultiModeContext.Current.Module[projectId].StartModule(moduleId);
            }

            return new JsonNetActionResult(new { response = true });
        }

        /// <summary>
        /// Follows the same per-id loop as StartModule. A failure stops the loop before the
        /// response is built.
        /// </summary>
        public JsonNetActionResult PauseModule(int projectId, int[] moduleIds)
        {
            foreach (var moduleId in moduleIds)
            {
                MultiModeContext.Current.Module[projectId].PauseModule(moduleId);
            }

            return new JsonNetActionResult(new { response = true });
        }

        // GET: /Modules/StopModule
        public JsonNetActionResult StopModule(int projectId, int[] moduleIds)
        {
            foreach (var moduleId in moduleIds)
            {
                MultiModeContext.Current.Module[projectId].StopModule(moduleId);
            }

            return new JsonNetActionResult(new { response = true });
        }

        /// <summary>
        /// Deletes each module, then handles its linked survey. When deleteSurvey is false, the
        /// survey is kept but stops syncing quotas with the module.
        /// </summary>
        public JsonNetActionResult DeleteModules(int projectId, int[] moduleIds, bool deleteSurvey = false)
        {
            foreach (var moduleId in moduleIds)
            {
                // The module is read before it is deleted, so its type and linked survey id are
                // still available for the survey handling that follows.
                var module = MultiModeContext.Current.Module[projectId].GetModule(moduleId);
                MultiModeContext.Current.Module[projectId].DeleteModule(moduleId);

                if (module != null)
                {
                    // Only A4S modules whose survey still exists touch survey data. Every other
                    // module is just deleted.
                    if (module.TypeEnum == ModuleType.A4S && DataContext.Current.Survey.SurveyExists(module.A4SProperties.SurveyId))
                    {
                        // With deleteSurvey set, the survey is removed through SurveyContext using
                        // Context.Session's client and user ids. Otherwise its quota settings are
                        // re-saved with Synchronize turned off.
                        if (deleteSurvey)
                            SurveyContext.DeleteSurvey(Context.Session.ClientId, Context.Session.User.Id, module.A4SProperties.SurveyId, false, false);
                        else
                        {
                            QuotaSettingsDTO settings =
                                DataContext.Current.Quota[module.A4SProperties.SurveyId].GetSettings();
                            settings.Synchronize = false;
                            DataContext.Current.Quota[module.A4SProperties.SurveyId].UpdateSettings(Session.User.Id, settings);
                        }
                    }
                }
            }

            return new JsonNetActionResult(new { response = true });
        }

        #region Interviewers

        /// <summary>
        /// A positive moduleId loads the existing module's interviewers. Otherwise an empty model
        /// is made for the given kind, with moduleType cast to ProntoModuleType (default 0).
        /// </summary>
        public ActionResult EditInterviewers(int projectId, int moduleType = 0, int moduleId = 0)
        {
            ProntoModuleInterviewersModel model;
            if (moduleId > 0)
            {
                model = new ProntoModuleInterviewersModel(MultiModeContext.Current.Module[projectId].GetProntoModuleInterviewers(moduleId));
            }
            else
            {
                model = new ProntoModuleInterviewersModel((ProntoModuleType)moduleType);
            }

            model.CanModify = MultiModeContext.Current.Security.HasPermission(projectId, ObjectType.ProntoModule, ObjectPermission.Modify);

            return View(model);
        }

        /// <summary>
        /// On a valid model the interviewers are converted and saved. A duplicate-name
        /// ItemAlreadyExistsException is reported against the Name field.
        /// </summary>
        [HttpPost]
        [CloseDialogFilter]
        public ActionResult EditInterviewers(ProntoModuleInterviewersModel model)
        {
            if (ModelState.IsValid)
            {
                try
                {
                    ProntoModuleInterviewersDTO dto = model.Convert();
                    MultiModeContext.Current.Module[model.ProjectId].UpdateProntoModuleInterviewers(dto);
                }
                catch (ItemAlreadyExistsException iaex)
                {
                    ModelState.AddModelError("Name", iaex.Message);
                }
            }

            // This is a second validity check, so it covers both a model that arrived invalid and
            // a save that just added an error. Only then are the flags the form needs rebuilt;
            // IsReadOnly is set for existing modules.
            if (!ModelState.IsValid)
            {
                model.CanModify = MultiModeContext.Current.Security.HasPermission(model.ProjectId, ObjectType.ProntoModule, ObjectPermission.Modify);
                model.IsReadOnly = model.ModuleId > 0;
            }

            return View(model);
        }

        #endregion Interviewers

        #region Pronto

        /// <summary>
        /// Manual and ACD manual modules use their own dialer, and that flag is passed only into
        /// the model for a new module.
        /// </summary>
        public ActionResult EditPronto(int projectId, int moduleType, int prontoType, int moduleId = 0, string activeTab = "properties")
        {
            // Manual and manual ACD modules use their own dialer, and that flag is passed only into the
            // model for a new module.
            var useOwnDialer = moduleType.Equals((int)ModuleType.Manual) || moduleType.Equals((int)ModuleType.AcdManual);

            // The Pronto kind picks a view model type, and that type's Name is also used as the
            // view name below.
            var prontoViewType = GetProntoViewType((ProntoModuleType)prontoType);
            var model = GetProntoViewModel(projectId, prontoViewType, moduleId, useOwnDialer);

            ViewBag.ActiveTab = activeTab;

            // These permission flags are set on the model after it is built, so they apply to both
            // new and existing modules.
            model.CanModify = MultiModeContext.Current.Security.HasPermission(projectId, ObjectType.ProntoModule, ObjectPermission.Modify);
            model.CanAssignUsers = MultiModeContext.Current.Security.HasPermission(projectId, ObjectType.ProntoModule, ObjectPermission.AssignModuleUsers);

            // The view name is the class name, for example PredictiveViewModel for a predictive
            // module, or ProntoModel for kinds without a dedicated view.
            return View(prontoViewType.Name, model);
        }

        /// <summary>
        /// Builds the view model by reflection. A new module uses the constructor taking
        /// (projectId, language, SampleAssignmentMode, manualDialer). An existing module uses
        /// (projectId, module, SampleAssignmentMode). If prontoType has no constructor with that
        /// signature, Activator throws MissingMethodException.
        /// </summary>
        private ProntoModel GetProntoViewModel(int projectId, Type prontoType, int moduleId = 0, bool manualDialer = false)
        {
            ProntoModel model = null;
            var project = MultiModeContext.Current.Project.GetProject(projectId);

            if (moduleId == 0)
            {
                //We create the parameterize the ProntoModuleModel with the project Resource because we
                //use This information to return the Name and the Description of the survey to use.
                model = (ProntoModel)Activator.CreateInstance(prontoType, projectId, Session.Language, project.SampleAssignmentMode, manualDialer);
            }
            else
            {
                var module = MultiModeContext.Current.Module[projectId].GetModule(moduleId);
                
                model = (ProntoModel)Activator.CreateInstance(prontoType, projectId, module, project.SampleAssignmentMode);
                
                // Advanced properties are stored apart from the module, so they are loaded with a
                // separate call and only for view models implementing IAdvanced.
                if (model is IAdvanced)
                {
                    var advanced = MultiModeContext.Current.Module[projectId].GetProntoModuleAdvancedProperties(moduleId);
                    (model as IAdvanced).Advanced = new ProntoModuleAdvancedModel(advanced);
                }
            }

            return model;
        }

        /// <summary>
        /// Maps each known Pronto kind to its view model type. Any unlisted value falls back to the
        /// base ProntoModel.
        /// </summary>
        private Type GetProntoViewType(ProntoModuleType prontoType)
        {
            switch (prontoType)
            {
                case ProntoModuleType.Predictive:
                    return typeof(PredictiveViewModel);

                case ProntoModuleType.ACD:
                    return typeof(ACDViewModel);

                case ProntoModuleType.Hybrid:
                    return typeof(HybridViewModel);

                case ProntoModuleType.IVR:
                    return typeof(IVRViewModel);

                case ProntoModuleType.IVRMMInbound:
                    return typeof(InboundViewModel);

                case ProntoModuleType.IVRMMOutbound:
                    return typeof(OutboundViewModel);

                case ProntoModuleType.Manual:
                    return typeof(ManualViewModel);

                case ProntoModuleType.NonPredictive:
                    return typeof(NonPredictiveViewModel);

                case ProntoModuleType.Preview:
                    return typeof(PreviewViewModel);

                default:
                    return typeof(ProntoModel);
            }
        }

        /// <summary>
        /// An id above 0 updates the module. Otherwise the module is created and its new id is
        /// stored on the model, so the re-rendered view refers to the saved module. Advanced
        /// properties are saved after the module itself, and any exception from either step becomes
        /// an error on Name.
        /// </summary>
        [CloseDialogFilter]
        private void SaveProntoModuleChanges(ProntoModel model)
        {
            try
            {
                var dto = model.Convert();

                //creating the pronto module
                if (model.Id > 0)
                    MultiModeContext.Current.Module[model.ProjectId].UpdateModule(dto);
                else
                    model.Id = MultiModeContext.Current.Module[model.ProjectId].CreateModule(dto);

                //Save advanced section
                if (model is IAdvanced)
                {
                    SaveAdvancedModuleProperties(model as IAdvanced);
                }
            }
            catch (Exception ex)
            {
                ModelState.AddModelError("Name", ex.Message);
            }
        }

        /// <summary>
        /// A valid model is saved through SaveProntoModuleChanges. An invalid one also gets the
        /// model's own IValidatableObject rules run, so their messages appear next to the binder's
        /// errors.
        /// </summary>
        [HttpPost]
        [CloseDialogFilter]
        public ActionResult EditPronto(ProntoModel model)
        {
            if (ModelState.IsValid)
            {
                SaveProntoModuleChanges(model);
            }
            else
            {
                //Check the IValidatableObject interface, if exists execute validate method, add the model state error and return to the view
                if (!ModelState.IsValid && model is IValidatableObject)
                {
                    // Each returned error is added once per member name. An error with no member
                    // names adds nothing to ModelState.
                    var errors = (model as IValidatableObject).Validate(new ValidationContext(model));

                    foreach (var error in errors)
                    {
                        foreach (var item in error.MemberNames)
                        {
                            ModelState.AddModelError(item, error.ErrorMessage);
                        }
                    }
                }
            }

            // The view is chosen by the model's runtime type name, matching the names
            // GetProntoViewType gives on the GET.
            return View(model.GetType().Name, model);
        }

        /// <summary>
        /// Returns a blank ACD variable editor row for the page to insert.
        /// </summary>
        public ActionResult AddAcdVariable()
        {
            return PartialView("EditorTemplates/AcdVariable", new AcdVariable());
        }

        /// <summary>
        /// Returns the _LineGroupsEditor partial rendered to a string and wrapped in JSON.
        /// </summary>
        public JsonNetActionResult GetLineAssignment(int projectId, int moduleId, int prontoId, ProntoModuleType prontoModuleType, ModuleType moduleType)
        {
            var module = new ModuleDTO() { ProntoModuleType = (int)prontoModuleType, Type = (int)moduleType, Id = moduleId };

            // With a nonzero prontoId, the stored line assignment is loaded. Its ProntoProperties
            // id and kind are then overwritten with the requested values, so the editor shows the
            // module being edited.
            if (prontoId != 0)
            {
                module = MultiModeContext.Current.Module[projectId].GetModuleLineAssignment(moduleId, prontoId);
                module.ProntoProperties.Id = moduleId;
                module.ProntoProperties.ProntoModuleType = prontoModuleType;
                ProntoModuleModel model = new ProntoModuleModel(module);

                return new JsonNetActionResult(AjaxHelpers.RenderRazorViewToString(ControllerContext, "Controls/_LineGroupsEditor", model));
            }

            //We can leave this becouse this is the data that we need 
            //for render de information and it's precharged on the interface
            module.ProntoProperties = new ProntoModuleDTO { Id = moduleId, ProntoModuleType = prontoModuleType };
            // With prontoId 0 there is nothing stored to load, so a bare module carrying only the
            // requested ids and types is rendered.
            return new JsonNetActionResult(AjaxHelpers.RenderRazorViewToString(ControllerContext, "Controls/_LineGroupsEditor", new ProntoModuleModel(module)));
        }

        #endregion Pronto

        #region CAWI

        /// <summary>
        /// An existing module is loaded into the model. A new one takes the session language in
        /// upper case and its display name from the "Name_" resource for the lower-case code; for
        /// example, a session language of "en" gives "EN" and "Name_en". The project's default
        /// questionnaire is set in both cases.
        /// </summary>
        public ActionResult EditCawi(int projectId, int moduleId = 0, string activeTab = "properties")
        {
            CawiModel model = new CawiModel();

            try
            {
                if (moduleId > 0)
                {
                    model = new CawiModel(MultiModeContext.Current.Module[projectId].GetModule(moduleId));
                }
                else
                {
                    model.Language = Session.Language.ToUpper();
                    model.LanguageName = Resources.Languages.ResourceManager.GetString("Name_" + Session.Language.ToLower());
                }

                var project = MultiModeContext.Current.Project.GetProject(projectId);

                model.ProjectId = projectId;
                model.ProjectQuestionnaireId = project.DefaultQuestionnaireId;
                model.ProjectQuestionnaireName = project.DefaultQuestionnaireName;

                model.CanModify = MultiModeContext.Current.Security.HasPermission(projectId, ObjectType.ProntoModule, ObjectPermission.Modify);
            }
            catch (Exception ex) when (ex is ItemNotFoundException) 
            {
                // the ItemNotFoundException filter is comfussing the line..
                ViewBag.CloseDialog = true;
            }
            
            ViewBag.ActiveTab = activeTab;

            return View(model);
        }

        /// <summary>
        /// On a valid model, an id of 0 creates the module and any other id updates it. An
        /// exception from conversion or saving becomes an error on Name.
        /// </summary>
        [HttpPost]
        [CloseDialogFilter]
        public ActionResult EditCawi(CawiModel model)
        {
            if (ModelState.IsValid)
            {
                try
                {
                    ModuleDTO dto = model.Convert();

                    if (model.Id == 0)
                        MultiModeContext.Current.Module[model.ProjectId].CreateModule(dto);
                    else
                        MultiModeContext.Current.Module[model.ProjectId].UpdateModule(dto);
                }
                catch (Exception ex)
                {
                    ModelState.AddModelError("Name", ex.Message);
                }
            }

            return View(model);
        }

        #endregion CAWI

        #region CAPI

        /// <summary>
        /// The project's default questionnaire is copied into the model for both new and existing
        /// CAPI modules, along with the Modify and AssignModuleUsers flags.
        /// </summary>
        public ActionResult EditCapi(int projectId, int moduleId = 0, string activeTab = "properties")
        {
            CAPIModel model = moduleId > 0 ?
                new CAPIModel(MultiModeContext.Current.Module[projectId].GetModule(moduleId)) :
                new CAPIModel();

            model.ProjectId = projectId;

            var project = MultiModeContext.Current.Project.GetProject(projectId);
            model.ProjectQuestionnaireId = project.DefaultQuestionnaireId;
            model.ProjectQuestionnaireName = project.DefaultQuestionnaireName;

            model.CanModify = MultiModeContext.Current.Security.HasPermission(projectId, ObjectType.ProntoModule, ObjectPermission.Modify);
            model.CanAssignUsers = MultiModeContext.Current.Security.HasPermission(projectId, ObjectType.ProntoModule, ObjectPermission.AssignModuleUsers);

            ViewBag.ActiveTab = activeTab;

            return View(model);
        }

        /// <summary>
        /// A new module's id returned by CreateModule is written back to the model, so the
        /// re-rendered view refers to the saved module.
        /// </summary>
        [HttpPost]
        [CloseDialogFilter]
        public ActionResult EditCapi(CAPIModel model)
        {
            if (ModelState.IsValid)
            {
                try
                {
                    ModuleDTO dto = model.Convert();

                    if (model.Id == 0)
                        model.Id = MultiModeContext.Current.Module[model.ProjectId].CreateModule(dto);
                    else
                        MultiModeContext.Current.Module[model.ProjectId].UpdateModule(dto);
                }
                catch (Exception ex)
                {
                    ModelState.AddModelError("Name", ex.Message);
                }
            }

            return View(model);
        }

        #endregion CAPI

        #region CATI

        /// <summary>
        /// Only a new CATI module takes the project's default questionnaire and the session
        /// language. An existing module keeps the values loaded with it.
        /// </summary>
        public ActionResult EditCati(int projectId, int moduleId = 0, string activeTab = "properties")
        {
            CATIModel model = moduleId > 0 ?
                new CATIModel(MultiModeContext.Current.Module[projectId].GetModule(moduleId)) :
                new CATIModel();

            if (moduleId == 0)
            {
                var project = MultiModeContext.Current.Project.GetProject(projectId);
                model.ProjectQuestionnaireId = project.DefaultQuestionnaireId;
                model.ProjectQuestionnaireName = project.DefaultQuestionnaireName;
                model.Language = Session.Language;
                model.LanguageName = Resources.Languages.ResourceManager.GetString("Name_" + Session.Language.ToLower());
            }

            model.ProjectId = projectId;

            model.CanModify = MultiModeContext.Current.Security.HasPermission(projectId, ObjectType.ProntoModule, ObjectPermission.Modify);
            model.CanAssignUsers = MultiModeContext.Current.Security.HasPermission(projectId, ObjectType.ProntoModule, ObjectPermission.AssignModuleUsers);

            ViewBag.ActiveTab = activeTab;

            return View(model);
        }

        /// <summary>
        /// Saves like EditCapi: create when the id is 0, storing the returned id, otherwise update.
        /// Exceptions are reported on Name.
        /// </summary>
        [HttpPost]
        [CloseDialogFilter]
        public ActionResult EditCati(CATIModel model)
        {
            if (ModelState.IsValid)
            {
                try
                {
                    var dto = model.Convert();

                    if (model.Id == 0)
                        model.Id = MultiModeContext.Current.Module[model.ProjectId].CreateModule(dto);
                    else
                        MultiModeContext.Current.Module[model.ProjectId].UpdateModule(dto);
                }
                catch (Exception ex)
                {
                    ModelState.AddModelError("Name", ex.Message);
                }
            }

            return View(model);
        }

        /// <summary>
        /// Builds a CATI model the same way as EditCati for this dialog.
        /// </summary>
        public ActionResult EditAdvancedProperties(int projectId, int moduleId = 0)
        {
            CATIModel model = moduleId > 0 ?
                new CATIModel(MultiModeContext.Current.Module[projectId].GetModule(moduleId)) :
                new CATIModel();

            if (moduleId == 0)
            {
                var project = MultiModeContext.Current.Project.GetProject(projectId);
                model.ProjectQuestionnaireId = project.DefaultQuestionnaireId;
                model.ProjectQuestionnaireName = project.DefaultQuestionnaireName;
                model.Language = Session.Language;
                model.LanguageName = Resources.Languages.ResourceManager.GetString("Name_" + Session.Language.ToLower());
            }

            // An existing module whose language is empty also falls back to the session language.
            // For example, a stored module with no language shows the user's current language and
            // its name.
            if (string.IsNullOrEmpty(model.Language)) {
                model.Language= Session.Language;
                model.LanguageName = Resources.Languages.ResourceManager.GetString("Name_" + Session.Language.ToLower());
            }

            model.ProjectId = projectId;
            model.CanModify = MultiModeContext.Current.Security.HasPermission(projectId, ObjectType.ProntoModule, ObjectPermission.Modify);

            return View(model);
        }

        /// <summary>
        /// Only an existing module is updated. With an id of 0 the model is validated and shown
        /// again, but nothing is saved.
        /// </summary>
        [HttpPost]
        [CloseDialogFilter]
        public ActionResult EditAdvancedProperties(CATIModel model)
        {
            if (ModelState.IsValid)
            {
                try
                {
                    var dto = model.Convert();

                    if (model.Id != 0)
                    {
                        MultiModeContext.Current.Module[model.ProjectId].UpdateModule(dto);
                    }
                }
                catch (Exception ex)
                {
                    ModelState.AddModelError("Name", ex.Message);
                }
            }

            return View(model);
        }

        #endregion CATI

        #region A4S

        /// <summary>
        /// For an existing module with a linked survey, the survey name is loaded and the link type
        /// is set to Existing. A new module starts with the project's name as its survey name.
        /// </summary>
        public ActionResult EditA4S(int projectId, int moduleId = 0, string activeTab = "properties")
        {
            A4sModel model;

            if (moduleId > 0)
            {
                model = new A4sModel(MultiModeContext.Current.Module[projectId].GetModule(moduleId));

                // ExistingSurveyId is nullable, and a null value fails the > 0 test, so the survey
                // lookup is skipped.
                if (model.ExistingSurveyId > 0)
                {
                    SurveyDTO surveyDTO = null;

                    try
                    {
                        surveyDTO = DataContext.Current.Survey.GetSurvey(model.ExistingSurveyId.Value);

                        // A survey in Deleted status is still linked, but the view is told it sits
                        // in the recycle bin.
                        if (surveyDTO.StatusEnum == SurveyStatus.Deleted)
                            ViewBag.SurveyInRecycleBin = true;

                        model.ExistingSurveyName = surveyDTO.Name;
                        model.CreateNewOrLinkToASurvey = A4SurveyLinkType.Existing; //if surveyid is present, validate in case user is editing
                    }
                    catch (ItemNotFoundException)
                    {
                        // A missing survey is reported against ExistingSurveyName with its id, and
                        // the rest of the model is still shown.
                        ModelState.AddModelError("ExistingSurveyName", string.Format(Resources.ErrorMessages.LinkedSurveyNotFound, model.ExistingSurveyId));
                    }
                }
            }
            else
            {
                var project = MultiModeContext.Current.Project.GetProject(projectId);
                model = new A4sModel { NewSurveyName = project.Name, ProjectId = projectId };
            }

            model.CanModify = MultiModeContext.Current.Security.HasPermission(projectId, ObjectType.ProntoModule, ObjectPermission.Modify);
            model.CanAssignUsers = MultiModeContext.Current.Security.HasPermission(projectId, ObjectType.ProntoModule, ObjectPermission.AssignModuleUsers);

            ViewBag.ActiveTab = activeTab;

            return View(model);
        }

        /// <summary>
        /// Saving runs in stages. A new module is created first. If it needs a new survey, the
        /// survey is created next, and the module is then updated with the survey id and its quota
        /// sync setting. If the survey step fails, the module just created is deleted again.
        /// </summary>
        [HttpPost]
        [CloseDialogFilter]
        public ActionResult EditA4S(A4sModel model)
        {
            if (ModelState.IsValid)
            {
                try
                {
                    var dto = model.Convert();
                    // isnew is taken before CreateModule overwrites dto.Id, because later steps
                    // still need to know the module was new.
                    var isnew = dto.Id == 0;

                    if (isnew)
                    {
                        try
                        {
                            dto.Id = MultiModeContext.Current.Module[model.ProjectId].CreateModule(dto);
                        }
                        catch (ItemAlreadyExistsException iaex)
                        {
                            // A duplicate name leaves dto.Id at 0, which skips every later step,
                            // so neither a survey nor an update is attempted.
                            ModelState.AddModelError("Name", iaex.Message);
                        }
                    }

                    if (dto.Id > 0)
                    {
                        //creating the related survey
                        if (isnew)
                        {
                            try
                            {
                                // A survey id of 0 means the user chose a new survey. A nonzero id
                                // links an existing survey and skips creation.
                                if (dto.A4SProperties.SurveyId == 0)
                                {
                                    var project = MultiModeContext.Current.Project.GetProject(model.ProjectId);

                                    //find the survey target folder
                                    FolderDTO folder = string.IsNullOrEmpty(project.FolderName) ? null : DataContext.Current.Survey.GetFolder(Session.User.Id, project.FolderName);

                                    // The project's folder is looked up by name. When the project
                                    // has no folder name or the lookup returns null, the first
                                    // folder in the user's list is used. The new survey is then
                                    // created as Stopped in that folder, using the session
                                    // language.
                                    if (folder == null) //the folder is not found (default is global), or is global folder
                                        folder = DataContext.Current.Survey.GetFolders(Session.User.Id).FirstOrDefault();

                                    //creating survey and updating properties in the module
                                    dto.A4SProperties.SurveyId = SurveyContext.CreateSurvey(Session.ClientId, Session.User.Id, 0,
                                        model.NewSurveyName, (int)SurveyStatus.Stopped, folder.Id, "", false, false, false, Session.Language, true);
                                }
                            }
                            catch (Exception ex)
                            {
                                // On failure, the survey is looked up by the requested name, so
                                // that a name still held by a survey in the recycle bin gets its
                                // own message. Errors other than ApplicationException are also
                                // logged.
                                SurveyDTO survey = DataContext.Current.Survey.GetSurvey(model.NewSurveyName);
                                if (survey?.StatusEnum == SurveyStatus.Deleted)
                                {
                                    ModelState.AddModelError("NewSurveyName", string.Format(Resources.ErrorMessages.SurveyIsInRecycleBin, model.NewSurveyName));
                                }
                                else
                                {
                                    ModelState.AddModelError("NewSurveyName", ex.Message);
                                }

                                if (ex is not ApplicationException)
                                {
                                    Logger.Error(ex);
                                }
                            }
                        }

                        // A positive survey id gets its quota sync flag copied from the module
                        // before the module is saved. A zero id here means survey creation failed,
                        // so the newly created module is deleted and no module is left without a
                        // survey.
                        if (dto.A4SProperties.SurveyId > 0)
                        {
                            //updating quota synchronization
                            QuotaSettingsDTO settings =
                                DataContext.Current.Quota[dto.A4SProperties.SurveyId].GetSettings();
                            settings.Synchronize = dto.A4SProperties.SynchronizeQuotas;
                            DataContext.Current.Quota[dto.A4SProperties.SurveyId].UpdateSettings(Session.User.Id, settings);

                            //saving module
                            MultiModeContext.Current.Module[model.ProjectId].UpdateModule(dto);
                        }
                        else
                            MultiModeContext.Current.Module[model.ProjectId].DeleteModule(dto.Id);
                    }
                }
                catch (Exception ex)
                {
                    // An error from any stage, including conversion, is reported on Name, and the
                    // dialog is rendered again.
                    ModelState.AddModelError("Name", ex.Message);
                }
            }

            return View(model);
        }

        /// <summary>
        /// Passes the caller's synchronization parameters straight to the module facade.
        /// </summary>
        public JsonNetActionResult SynchronizeQuestionnaire(int projectId, int moduleId, QuestionnaireSynchronizationParamsDTO paramsDTO)
        {
            MultiModeContext.Current.Module[projectId]
                .SynchronizeQuestionnaire(moduleId, paramsDTO);

            return new JsonNetActionResult(new { response = true });
        }

        /// <summary>
        /// Uses the module's own questionnaire when one is set (id above 0), otherwise the project
        /// questionnaire recorded on the module.
        /// </summary>
        public ActionResult SynchronizeQuestionnaireAdvanced(int projectId, int moduleId)
        {
            var module = MultiModeContext.Current.Module[projectId].GetModule(moduleId);

            //module must have a real questionnaire to import questions (we may even stop supporting the default questionnaire setting)
            return View(new SynchronizeQuestionnaireAdvancedModel
            {
                ProjectId = projectId,
                ModuleId = moduleId,
                QuestionnaireId = module.QuestionnaireId > 0 ? module.QuestionnaireId : module.ProjectQuestionnaireId
            });
        }


        /// <summary>
        /// Starts the module, then hands survey activation to a new HomeController instance and
        /// returns its StartSurvey result as this action's result.
        /// </summary>
        public JsonNetActionResult ActivateSurvey(int projectId, int moduleId, int surveyId)
        {
            MultiModeContext.Current.Module[projectId].StartModule(moduleId);

            HomeController hc = new HomeController();
            return hc.StartSurvey(surveyId, true);
        }

        public JsonNetActionResult UpdateSurveyLiveVersion(int projectId, int surveyId)
        {
            // Deploys the survey's current version for the session's client and user, in the
            // session's time zone.
            SurveyHelper.DeploySurvey(Session.ClientId, Session.User.Id, surveyId, Session.TimeZone);
            return new JsonNetActionResult(new{ response= true });
        }

        [HttpPost]
        public ActionResult SynchronizeQuestionnaireAdvanced(SynchronizeQuestionnaireAdvancedModel model)
        {
            if (ModelState.IsValid)
            {
                string[] questions = null;

                // Selected mode syncs exactly the listed ids. All-without-exceptions syncs every
                // variable of the project's default questionnaire except the listed ids. The other
                // modes leave questions null and import everything (sent as the command center's
                // entire questionnaire, 0; selected questions are 1).
                if (model.Mode == SynchronizationMode.UpdateSelected)
                    questions = model.QuestionIds.Split(',');
                else if (model.Mode == SynchronizationMode.UpdateUnselected)
                {
                    // For example, with default-questionnaire variables Q1, Q2 and Q3 and
                    // QuestionIds "Q2", the list sent is Q1 and Q3. Split does not trim, so ids
                    // must be comma-separated without spaces to match variable names.
                    var project = MultiModeContext.Current.Project.GetProject(model.ProjectId);

                    questions = (from variable in MultiModeContext.Current.Questionnaire.GetVariableNames(
                                project.DefaultQuestionnaireId, false,
                                OpenEndQuestionIncludeType.Yes,
                                QuestionSelectorType.All,
                                false, false, 0, false, DtsTypes.None)
                                 select variable.Name).Except(model.QuestionIds.Split(',')).ToArray();
                }

                // A null list appends the whole questionnaire. Any explicit list is sent as an
                // overwrite of just those questions.
                MultiModeContext.Current.Module[model.ProjectId]
                    .SynchronizeQuestionnaire(model.ModuleId, new QuestionnaireSynchronizationParamsDTO
                    {
                        ImportType = questions == null ? ImportQuestionnaireOptions.Append : ImportQuestionnaireOptions.Overwrite,
                        Questions = questions
                    });

                // The dialog is asked to close only after a valid model has been synchronized. An
                // invalid model re-renders with its errors.
                ViewBag.CloseDialog = true;
            }

            return View(model);
        }

        public ActionResult ViewSynchronizationReport(int projectId, int moduleId)
        {
            // The view shows the text of the module's most recent synchronization report.
            return View(new ViewSynchronizationReportModel
            {
                ReportText = MultiModeContext.Current.Module[projectId].GetLastSynchronizationReport(moduleId)
            });
        }

        /// <summary>
        /// Preview mode adds "Preview/" to the survey engine URL and Test mode adds "Test/"; a null
        /// or any other mode adds nothing. The encrypted token for the session client and survey is
        /// then appended as the st query value.
        /// </summary>
        public ActionResult RedirectToSurveyURL(int projectId, int surveyId, int? mode)
        {
            string modeString = string.Empty;
            if (mode != null)
            {
                if (((SurveyMode)mode.Value) == SurveyMode.Preview)
                    modeString = "Preview/";
                else if (((SurveyMode)mode) == SurveyMode.Test)
                    modeString = "Test/";
            }

            return Redirect(
                string.Format(
                    "{0}{1}?st={2}", ViewHelpers.GetSurveyEngineUrl(surveyId), modeString,
                    Evsano.Utilities.Encrypter.GetEncryptedSurveyToken(Context.Session.ClientId, surveyId)));
        }

        public ActionResult ViewSynchronizationHistory(int projectId, int moduleId)
        {
            // Builds an empty page model holding only the ids; the page loads its rows from
            // GetSynchronizationHistory.
            return
                View(new SynchronizationHistoryModel { ProjectId = projectId, ModuleId = moduleId });
        }

        public JsonNetGridActionResult GetSynchronizationHistory(int projectId, int moduleId, DataTableParamsDTO tableParams)
        {
            // Returns one page of the module's synchronization history, shaped by the grid's table
            // parameters.
            return
                new JsonNetGridActionResult(MultiModeContext.Current.Module[projectId]
                    .GetSynchronizationHistory(moduleId, tableParams));
        }

        public ActionResult ViewIntegrationTasks(int projectId, int moduleId)
        {
            // Builds an empty page model holding only the ids; the page loads its rows from
            // GetIntegrationTasksHistory.
            return View(new ViewIntegrationTasksModel { ProjectId = projectId, ModuleId = moduleId });
        }

        public JsonNetGridActionResult GetIntegrationTasksHistory(int projectId, int moduleId, DataTableParamsDTO tableParams)
        {
            // Returns one page of integration task history, paged by the grid's table parameters.
            return
                new JsonNetGridActionResult(MultiModeContext.Current.Module[projectId]
                    .GetIntegrationTasksHistory(tableParams));
        }

        #endregion

        #region Autocompletes

        /// <summary>
        /// Lists the modules of the partner ACD type and reloads each one by id to get its Pronto
        /// properties. It then keeps those whose ProntoName equals the server name, using an
        /// ordinal, case-sensitive comparison. Each listed module costs one GetModule call.
        /// </summary>
        public JsonNetActionResult GetAssociatedAcdModulesForAutoComplete(int projectId, string prontoServerName, ModuleType type)
        {
            return new JsonNetActionResult(MultiModeContext.Current.Module[projectId].GetModules(GetACDTypeForAutoComplete(type))
                .Select(m => MultiModeContext.Current.Module[projectId].GetModule(m.Id))
                .Where(x => x.ProntoProperties.ProntoName.Equals(prontoServerName)));
        }

        public JsonNetActionResult GetAcdModulesForAutoComplete(int projectId, ModuleType type)
        {
            // Returns the modules of the partner ACD type chosen by GetACDTypeForAutoComplete,
            // without filtering by server.
            return new JsonNetActionResult(MultiModeContext.Current.Module[projectId].GetModules(GetACDTypeForAutoComplete(type)));
        }

        public JsonNetActionResult GetProntoModulesForAutoComplete(int projectId)
        {
            // Returns all Pronto modules of the project for the autocomplete.
            return new JsonNetActionResult(MultiModeContext.Current.Module[projectId].GetModules(ModuleType.Pronto));
        }

        public JsonNetActionResult GetProntoModulesForItemAutoComplete(int projectId, bool isSystemModule = false)
        {
            // isSystemModule is passed straight through to the facade's item autocomplete query.
            return
                new JsonNetActionResult(
                    MultiModeContext.Current.Module[projectId].GetProntoModulesForItemAutoComplete(isSystemModule));
        }

        public JsonNetActionResult GetCatiModulesForAutoComplete(int projectId)
        {
            // Returns all CATI modules of the project for the autocomplete.
            return new JsonNetActionResult(MultiModeContext.Current.Module[projectId].GetModules(ModuleType.CATI));
        }

        public JsonNetActionResult GetCatiModulesForItemAutoComplete(int projectId)
        {
            // Returns the facade's CATI module list shaped for item autocompletes.
            return new JsonNetActionResult(MultiModeContext.Current.Module[projectId].GetCatiModulesForItemAutoComplete());
        }

        public JsonNetActionResult GetCatiUsers(int projectId, int moduleId)
        {
            // The user ids are materialized into a list and wrapped in a users property for the
            // client.
            return new JsonNetActionResult(new { users = MultiModeContext.Current.Module[projectId].GetCatiUserIds(projectId, moduleId).ToList() });
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The IAdvanced model is cast back to ProntoModel only to read its project id. Its
        /// advanced properties DTO is then saved as a whole.
        /// </summary>
        private void SaveAdvancedModuleProperties(IAdvanced model)
        {
            //Retrieve entity from model
            ProntoModel prontoModel = model as ProntoModel;
            //Save the complete entity
            MultiModeContext.Current.Module[prontoModel.ProjectId].UpdateProntoModuleAdvancedProperties(model.GetAvancedPropertiesDTO());
        }

        /// <summary>
        /// This picks the module type whose modules are offered as ACD partners. A manual ACD module pairs with
        /// Manual, Pronto with ACD, and every other type, including Unknown, with AcdAll.
        /// </summary>
        private ModuleType GetACDTypeForAutoComplete(ModuleType type)
        {
            // Unknown is only a starting value, because every branch below replaces it.
            ModuleType otherModuleType = ModuleType.Unknown;
            if (type != ModuleType.AcdManual && type != ModuleType.Pronto)
            {
                otherModuleType = ModuleType.AcdAll;
            }
            else if (type == ModuleType.AcdManual)
            {
                otherModuleType = ModuleType.Manual;
            }
            else
            {
                otherModuleType = ModuleType.ACD;
            }

            return otherModuleType;
        }

        #endregion

        #region Appearance Editor

        // Get: /ModuleAppearace/
        public ActionResult Appearance(int projectId, int moduleId)
        {
            // The stored appearance is converted into the theme editor model shared with
            // GetAppearanceScheme.
            var appearanceDTO = MultiModeContext.Current.Module[projectId].GetAppearance(moduleId);
            var model = GetAppearanceModel(projectId, moduleId, appearanceDTO);

            return View(model);
        }

        /// <summary>
        /// Saves a module's appearance only when the command center is active and both ids are
        /// nonzero. A chosen scheme's appearance is written first. The appearance converted from
        /// the posted values is then written, making it the last write.
        /// </summary>
        public JsonNetActionResult SaveAppearance(int projectId, int moduleId, IDictionary<string, object> themeValues, IDictionary<string, IDictionary<string, string>> properties,
            IDictionary<string, object> translatableTexts, int? useTemplateId)
        {
            string result = string.Empty;
            try
            {
                if (Context.Current.Session.HasFlag(ApplicationMode.CommandCenterActive) == false ||
                   projectId == 0 || moduleId == 0)
                    throw new Exception(Resources.ErrorMessages.UnexpectedError);

                if (useTemplateId != null)
                {
                    //fetching an existing scheme
                    var scheme = MultiModeContext.Current.Media.GetScheme((int)useTemplateId);

                    if (scheme != null && scheme.Appearance != null)
                        MultiModeContext.Current.Module[projectId].UpdateAppearance(moduleId, scheme.Appearance);
                }

                //creating a complete appearance
                var converter = new ThemeConverter();
                var item = converter.ConvertToAppearance(themeValues, properties, translatableTexts);

                MultiModeContext.Current.Module[projectId].UpdateAppearance(moduleId, item);
            }
            catch (Exception ex)
            {
                // Any failure, including the guard above, is logged and rethrown as a plain
                // Exception carrying only the message. On success the result is an empty string.
                Logger.Error(ex);
                throw new Exception(ex.Message);
            }

            return new JsonNetActionResult(result);
        }

        /// <summary>
        /// Converts the appearance to a Theme marked as a module theme. The model gets an empty
        /// block list and only six named question types from the GetQuestions(37) list for
        /// rendering options. The module supplies the theme name and questionnaire id.
        /// </summary>
        private TemplateEditorModel GetAppearanceModel(int projectId, int moduleId, AppearanceDTO appearance)
        {
            var converter = new ThemeConverter();
            Theme item = converter.ConvertToTheme(appearance);
            ((ITheme)item).IsModule = true; //we make sure the template is for a module

            // adding blocks to use for branding
            IEnumerable<IBlock> blocks = new List<IBlock>();

            //load question types for rendering options
            IEnumerable<IQuestion> questionTypes = (from t in
                                                        GetPublicContentContext()
                                                        .GetQuestions(37)
                                                    where t.Type.Name == "RadioButton" ||
                                                    t.Type.Name == "CheckBox" ||
                                                    t.Type.Name == "OpenEndAnswer" ||
                                                    t.Type.Name == "DropDownList" ||
                                                    t.Type.Name == "TextAnswer" ||
                                                    t.Type.Name == "HybridGrid"
                                                    select t);

            var module = MultiModeContext.Current.Module[projectId].GetModule(moduleId);

            return new TemplateEditorModel(item, Session.Language, 0, blocks, questionTypes, false)
            {
                ProjectId = projectId,
                ModuleId = moduleId,
                ThemeName = module.Name,
                QuestionnaireId = module.ProjectQuestionnaireId,
                CanModify = MultiModeContext.Current.Security.HasPermission(projectId, ObjectType.ProntoModule, ObjectPermission.Modify),
            };
        }

        /// <summary>
        /// A missing scheme, or one without an appearance, returns an empty view string. Otherwise
        /// the shared theme editor partial is rendered for it.
        /// </summary>
        public JsonNetActionResult GetAppearanceScheme(int projectId, int moduleId, int schemeId)
        {
            var scheme = MultiModeContext.Current.Media.GetScheme(schemeId);
            string result = string.Empty;

            if (scheme != null && scheme.Appearance != null)
            {
                var model = GetAppearanceModel(projectId, moduleId, scheme.Appearance);
                result = AjaxHelpers.RenderRazorViewToString(this.ControllerContext, "~/Areas/Home/Views/Shared/ThemeEditor/_ThemeEditor.cshtml", model);
            }

            return new JsonNetActionResult(new { view = result });
        }

        /// <summary>
        /// Saves the posted appearance as a scheme and returns the id the facade reports, which the
        /// client uses as the scheme id from then on. With a null name, the current second becomes
        /// the name, for example "42".
        /// </summary>
        public JsonNetActionResult SaveScheme(int projectId, int? moduleId, int schemeId, string name, IDictionary<string, object> themeValues,
            IDictionary<string, IDictionary<string, string>> properties, IDictionary<string, object> translatableTexts)
        {
            bool success = false;
            int schemeId2 = 0;

            // As in SaveAppearance, saving is refused with a generic error when the command center
            // is not active.
            if (Context.Current.Session.HasFlag(ApplicationMode.CommandCenterActive) == false)
                throw new Exception(Resources.ErrorMessages.UnexpectedError);

            var converter = new ThemeConverter();
            AppearanceDTO appearance = converter.ConvertToAppearance(themeValues, properties, translatableTexts);

            SchemeDTO schemeDTO = new SchemeDTO
            {
                Id = schemeId,
                UserId = Session.CommandCenterUser.Id,
                Name = name ?? DateTime.Now.Second.ToString(),
                Appearance = appearance,
                ProjectId = projectId,
                ModuleId = moduleId
            };

            schemeId2 = MultiModeContext.Current.Media.UpdateScheme(schemeDTO).Id;
            success = true;

            return new JsonNetActionResult(new { success = success, newSchemaId = schemeId2 });
        }

        public JsonNetActionResult GetSchemesForAutoComplete()
        {
            var schemas = MultiModeContext.Current.Media.GetSchemes();
            return new JsonNetActionResult(schemas.OrderBy(x => x.Name));
        }

        public JsonNetActionResult DeleteScheme(int schemeId)
        {
            MultiModeContext.Current.Media.DeleteScheme(schemeId);
            return new JsonNetActionResult(new { response = true });
        }

        /// <summary>
        /// Writes the scheme's data, prefixed with the ENCODING=UTF8 marker, to the configured temp
        /// folder. The path is checked to stay inside that folder, and the returned file name is
        /// what GetSchemeFile is later called with.
        /// </summary>
        public JsonNetActionResult ExportScheme(int schemeId, string name)
        {
            var scheme = MultiModeContext.Current.Media.GetScheme(schemeId);
            var tempPath = ((IConfiguration)ConfigManager.ApplicationConfig).GetString("TempFolder", "C:\\Windows\\Temp\\Torrira");
            var exportFileName = CleanFileName(name) + ".sch";
            var outFilePath = Path.Combine(tempPath, exportFileName);
            Torrira.Util.FileHelper.CheckDirectoryTraversal(outFilePath, tempPath);

            StreamWriter writer = new StreamWriter(new FileStream(outFilePath, FileMode.Create, FileAccess.ReadWrite), System.Text.Encoding.UTF8);
            writer.Write("ENCODING=UTF8" + scheme.Data);
            writer.Close();

            return new JsonNetActionResult(exportFileName);
        }

        /// <summary>
        /// Removes each invalid file-name character and turns spaces into underscores. For example,
        /// "My:Scheme v2" becomes "MyScheme_v2" wherever ':' is invalid, as on Windows.
        /// </summary>
        private static string CleanFileName(string fileName)
        {
            return Path.GetInvalidFileNameChars().Aggregate(fileName, (current, c) => current.Replace(c.ToString(), string.Empty).Replace(" ", "_"));
        }

        public void GetSchemeFile(string fileName)
        {
            Response.ContentType = "text";
            // CR and LF sequences are removed so the name stays on a single Content-Disposition
            // header line before ExportHelper streams the file.
            fileName = InputSanitizer.RemoveCRLFSequences(fileName);
            Response.AppendHeader("Content-Disposition", $"attachment; filename={fileName}");
            ExportHelper.GetFile(fileName, Response);
        }

        public ActionResult ImportScheme()
        {
            // The import dialog is limited to the sch file type that ExportScheme produces.
            var model = new Models.MultiMode.ImportSchemeModel { FileType = "sch" };
            return View(model);
        }

        [HttpPost]
        [CloseDialogFilter]
        public ActionResult ImportScheme(Models.MultiMode.ImportSchemeModel model)
        {
            if (ModelState.IsValid)
            {
                // The extension check ignores case, so ".SCH" is accepted. Any other extension is
                // reported on the File field.
                if (!Path.GetExtension(model.File.FileName).Equals(".sch", StringComparison.OrdinalIgnoreCase))
                {
                    ModelState.AddModelError("File", Resources.ErrorMessages.WrongFileExtension);
                }
                else
                {
                    string file = new StreamReader(model.File.InputStream).ReadToEnd();

                    if (string.IsNullOrWhiteSpace(file))
                    {
                        ModelState.AddModelError("File", Resources.ErrorMessages.InvalidFileFormat);
                    }
                    else
                    {
                        // Replace removes every occurrence of the ENCODING=UTF8 marker that
                        // ExportScheme writes, not only a leading one.
                        file = file.Replace("ENCODING=UTF8", string.Empty);

                        SchemeDTO schemeDTO = new SchemeDTO
                        {
                            Id = 0,
                            UserId = Session.CommandCenterUser.Id,
                            Name = model.Name,
                            Data = file
                        };
                        // An id of 0 makes UpdateScheme store the upload as a new scheme owned by
                        // the command center user.
                        MultiModeContext.Current.Media.UpdateScheme(schemeDTO);
                    }
                }
            }

            return View(model);
        }

        #endregion
    }
}
