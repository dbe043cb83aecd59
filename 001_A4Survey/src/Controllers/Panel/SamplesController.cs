/*
 * Serves the panel samples screens: a samples grid, an editor that creates, updates or copies a
 * sample, deletion, refresh, and linking a sample to a survey through a task. Each controller
 * instance builds a PanelServicesFacade for the client's panel database and the current user. Most
 * actions work on the active panel from Session.PanelId. The class filters require the panel
 * license feature and the ViewSample permission on every action. Linking adds ModifySample through
 * its own filter, and deletion adds an inline DeleteSample check.
 */
using A4Survey.Areas.Panel.ViewModels;
using A4Survey.Filters;
using A4Survey.Helpers;
using A4Survey.Results;
using Evsano.API;
using Evsano.API.DTO;
using Evsano.API.Enums.Client;
using Evsano.API.Enums.Security;
using Evsano.API.Exceptions;
using Evsano.API.Panel;
using Evsano.Data;
using Evsano.Data.Facades.Security;
using Evsano.Data.Facades.Survey;
using Evsano.Model.ClientDatabase;
using System;
using System.Web.Mvc;
using A4Survey.Areas.Panel.Models;
using Resources;
using Torrira.A4Panel.Services;
using Torrira.Diagnostic;

namespace A4Survey.Controllers.Panel
{
    [LicenseFeatureFilter(FeatureType.Panel)]
    [PanelAuthorizationFilter(PanelPermissions.ViewSample)]
    public class SamplesController : Controller
    {
        private TaskFacade taskFacade;
        private SurveyFacade surveyFacade;
        private SecurityFacade securityFacade;
        private PanelServicesFacade panelService;

        /// <summary>
        /// The panel service gets the client's panel connection string and the current user id, so
        /// for this controller's lifetime it is bound to that one client and user.
        /// </summary>
        public SamplesController()
        {
            taskFacade = DataContext.Current.Task;
            surveyFacade = DataContext.Current.Survey;
            securityFacade = DataContext.Current.Security;
            var panelConnectionString = DataContext.Config.GetClientPanelDBConnectionString(Session.ClientId);
            panelService = new PanelServicesFacade(
                panelConnectionString,
                securityFacade,
                DataContext.Current.License,
                DataContext.Current.Task,
                Session.User.Id
            );
        }

        [UpdateLastPanelFilter]
        public ActionResult Index(int id = 0)
        {
            SamplesViewModel model = new SamplesViewModel();

            // These flags only shape what the view offers, and they are read again for the current
            // user on every request.
            model.CanModify = securityFacade.HasPermission(PanelPermissions.ModifySample, Session.User.Id);
            model.CanDelete = securityFacade.HasPermission(PanelPermissions.DeleteSample, Session.User.Id);
            model.CanReadPII = securityFacade.CanReadPII(Session.User.Id);
            model.HasCustomExport = panelService.PanelCustomExport.HasCustomExport(Session.PanelId);

            // Try to load the returned panel record for the user's active workspace.
            // Fallback, as needed, to the default last-modified panel.
            PanelPropertiesDTO currentWorkSpace = PanelHelpers.GetSessionPanelOrLoadLastModified(panelService, Session);

            // When neither a session panel nor a last-modified panel is found, the page is
            // rendered without a panel name.
            if (currentWorkSpace != null)
            {
                model.PanelName = currentWorkSpace.Name;
            }
            return View(model);
        }

        public ActionResult SampleEditor(int id = 0, bool copy = false)
        {
            // A blank editor with SampleId 0 is returned for a missing or non-positive id and for
            // an id whose sample is not found, so the form then acts as a create form.
            var result = View(new SampleEditorViewModel() { SampleId = 0 });
            if (id < 1)
            {
                return result;
            }
            var sample = panelService.PanelSample.GetSample(id);
            if (sample == null)
            {
                return result;
            }
            // The filter is resolved in two steps, from its id to the filter itself; if no filter
            // comes back, FilterDefinition is null through the null-conditional access.
            var sampleFilterId = this.panelService.PanelistFilter.GetSampleFilterId(id);
            var sampleFilter = this.panelService.PanelistFilter.GetPanelistFilter(sampleFilterId);

            // With copy set, SampleId is forced to 0 so the POST creates a new sample, and the
            // name is wrapped in the CopyOf label. A stored MaxSize of 0 or less shows as an empty
            // field; for example, -1 saved for an empty size comes back as null.
            var model = new SampleEditorViewModel()
            {
                SampleId = copy ? 0 : id,
                SampleName = copy ? string.Format(Labels.CopyOf, sample.Name) : sample.Name,
                MaxSize = sample.MaxSize <= 0 ? (int?)null : sample.MaxSize,
                Dynamic = sample.Dynamic,
                FilterDefinition = sampleFilter?.Configuration
            };
            return View(model);
        }

        [HttpPost]
        [CloseDialogFilter]
        public ActionResult SampleEditor(SampleEditorViewModel model)
        {
            try
            {
                // An invalid model skips saving and re-renders the form with its validation
                // errors.
                if (ModelState.IsValid)
                {
                    // SampleId 0 means create, and any other value updates that sample in the
                    // active panel; an empty MaxSize is sent as -1, which the GET editor turns
                    // back into an empty field.
                    if (model.SampleId == 0)
                    {
                        panelService.PanelSample.CreateSample(Session.PanelId, model.SampleName, model.MaxSize ?? -1, model.Dynamic, model.FilterDefinition, Session.User.Id);
                    }
                    else
                    {
                        panelService.PanelSample.UpdateSample(Session.PanelId, model.SampleId, model.SampleName, model.MaxSize ?? -1, model.Dynamic, model.FilterDefinition, Session.User.Id);
                    }
                }
            }
            catch (DuplicatedNameException ex)
            {
                // A duplicate name is reported on the SampleName field and the same model is shown
                // again; other exceptions are not caught here.
                ModelState.AddModelError("SampleName", ex.Message);
            }
            return View(model);
        }

        [PanelAuthorizationFilter(PanelPermissions.ModifySample)]
        public ActionResult LinkToSurvey(int sampleId)
        {
            var model = new LinkToSurveyViewModel()
            {
                SampleId = sampleId
            };
            return View(model);
        }

        [HttpPost]
        [CloseDialogFilter]
        [PanelAuthorizationFilter(PanelPermissions.ModifySample)]
        public ActionResult LinkToSurvey(LinkToSurveyViewModel model)
        {
            // Invalid input or a non-positive sample id re-renders the form without creating
            // anything.
            if (!ModelState.IsValid || model.SampleId < 1)
            {
                return View(model);
            }

            PanelSampleDTO sample = panelService.PanelSample.GetSample(model.SampleId);
            // Linking happens only for an existing sample with no linked task yet, so posting
            // again for an already linked sample just returns the view. The task is created first
            // because its id is stored with the Linked status afterwards.
            if (sample != null && sample.LinkedTaskId == null)
            {
                // create task
                LinkSampleToSurveyTaskConfig config = new LinkSampleToSurveyTaskConfig
                {
                    ClientId = this.Session.ClientId,
                    PanelId = this.Session.PanelId,
                    UserId = this.Session.User.Id,
                    SampleId = model.SampleId,
                    DestinationSurveyId = model.DestinationSurveyId,
                    DoPanelistDataTransfer = model.PanelistDataTransfer,
                    DoSurveyDataCopy = model.SurveyDataCopy,
                    SourceSurveyId = model.SourceSurveyId,
                    AutoGeneratePIN = model.AutoGeneratePIN,
                    PINAttributeSource = model.PinSourceName
                };
                int taskId = this.panelService.Panel.CreateLinkSampleToSurveyTask(this.Session.ClientId, this.Session.User.Id, this.Session.PanelId, model.SampleId, model.DestinationSurveyId, config);
                Logger.CreateAccessLog(new LinkToSurveyLog(this.Session, model.SampleId, model.SourceSurveyId, model.DestinationSurveyId));
                this.panelService.PanelSample.UpdateSampleStatus(config.PanelId, config.SampleId, SampleStatus.Linked, taskId);
            }

            return View(model);
        }

        public JsonNetGridActionResult GetSamples(DataTableParamsDTO tableParams)
        {
            DataTableResultDTO<PanelSampleDTO> result = panelService.PanelSample.GetSamples(Session.PanelId, tableParams);

            // Each row is enriched in place with its own lookups. It gets the linked task's
            // message only when that message is non-empty, and the survey status only when the
            // linked survey still exists, so a removed survey leaves the status unset.
            foreach (var item in result.TData)
            {
                if (item.LinkedTaskId != null)
                {
                    Task task = taskFacade.GetTask(item.LinkedTaskId.Value);
                    item.Message = (task != null && !string.IsNullOrEmpty(task.Message)) ? task.Message : null;
                }

                if (item.LinkedSurveyId != null)
                {
                    if (surveyFacade.SurveyExists(item.LinkedSurveyId.Value))
                    {
                        item.LinkedSurveyStatus = surveyFacade.GetSurveyStatus(item.LinkedSurveyId.Value);
                    }
                }
            }

            return new JsonNetGridActionResult(result, true, "g");
        }

        public JsonNetActionResult UpdateSample(int id)
        {
            // Refreshes one sample of the active panel, writes an access log entry and replies
            // with an empty success result.
            panelService.PanelSample.RefreshSample(Session.User.Id, Session.PanelId, id);
            Torrira.Diagnostic.Logger.CreateAccessLog(new UpdateSampleLog(Session, id));
            return new JsonNetSuccessActionResult("");
        }

        public JsonNetActionResult DeleteSelected(int[] ids)
        {
            bool result = false;
            // The class filters only require ViewSample, so deletion checks DeleteSample here;
            // without it the reply is data=false and nothing is removed.
            if (securityFacade.HasPermission(PanelPermissions.DeleteSample, Session.User.Id))
            {
                panelService.PanelSample.DeleteSamples(Session.PanelId, ids);
                result = true;
            }
            return new JsonNetActionResult(new { data = result });
        }
    }
}
