/*
 * An ASP.NET MVC controller for panel users to create, edit, schedule, list, activate, delete and
 * download panelist export tasks. The constructor builds facades from the data context, the
 * session's client and the session's user. Each action scopes its work with the session's panel id
 * and user id. The wizard GET turns a stored task's serialized configuration into a view model.
 * The wizard POST either merges edits into that configuration or builds a new one, then saves it
 * through EditPanelistExportTask. The schedule editor stores a schedule in the same configuration,
 * and the download action streams the task's first file or an empty one.
 */
using A4Survey.Areas.Panel.ViewModels;
using A4Survey.Filters;
using A4Survey.Models;
using A4Survey.Results;
using Evsano.API;
using Evsano.API.DTO;
using Evsano.API.DTO.Tasks;
using Evsano.API.Exceptions;
using Evsano.API.Enums;
using Evsano.API.Enums.Client;
using Evsano.API.Enums.Panel;
using Evsano.API.Enums.Security;
using Evsano.API.Panel;
using Evsano.API.Schedule;
using Evsano.Data;
using Evsano.Data.Facades;
using Evsano.Data.Facades.Security;
using Evsano.Data.Facades.Survey;
using Evsano.Framework.Configuration;
using Evsano.Framework.Utilities;
using Evsano.Utilities;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Torrira.A4Panel.Services;
using Torrira.Util;

namespace A4Survey.Controllers.Panel
{
    /// <summary>
    /// These two filters apply to every action: the Panel license feature is required, and so is
    /// Modify permission on the panel.
    /// </summary>
    [LicenseFeatureFilter(FeatureType.Panel)]
    [PanelAuthorizationFilter(PanelPermissions.Modify)]
    public class PanelistExportationsController : Controller
    {
        /// <summary>
        /// These facades are set once per controller instance in the constructor, and every action
        /// reads them without reassigning them.
        /// </summary>
        TaskFacade taskFacade;
        SystemTaskFacade systemTaskFacade;
        SecurityFacade securityFacade;
        PanelServicesFacade panelService;

        public PanelistExportationsController()
        {
            taskFacade = DataContext.Current.Task;
            securityFacade = DataContext.Current.Security;
            systemTaskFacade = DataContext.SystemTask;
            // The panel service connects to the client's own panel database, which is looked up
            // from the session's client id, and it is bound to the session user's id.
            string panelConString = DataContext.Config.GetClientPanelDBConnectionString(Session.ClientId);
            panelService = new PanelServicesFacade(panelConString, securityFacade, DataContext.Current.License, DataContext.Current.Task, Session.User.Id);
        }

        [UpdateLastPanelFilter]
        public ActionResult Index()
        {
            // The view is told whether the user may read personally identifiable data.
            // GetExportationFile checks the same permission before it sends a real file.
            ViewBag.hasPIIReadPermission = securityFacade.CanReadPII(Session.User.Id);
            return View();
        }

        /// <summary>
        /// With an id, the task's stored configuration is deserialized by its recorded
        /// configuration type and cast to PanelistExportationDTO, so the id must refer to a
        /// panelist export task. The format parameter is used only when no id is given; a loaded
        /// task keeps its own ExportFormat.
        /// </summary>
        public ActionResult ExportPanelistWizard(int? id, bool copyTask = false, ExportFormat format = ExportFormat.CSV)
        {
            PanelistExportTaskViewModel model = new PanelistExportTaskViewModel(Session.PanelId);

            if (id.HasValue)
            {
                Evsano.Model.ClientDatabase.Task extraction = taskFacade.GetTask(id.Value);
                var extractionDTO = (PanelistExportationDTO)Serializer.Deserialize(extraction.XMLConfiguration, extraction.ConfigurationType);

                model = new PanelistExportTaskViewModel(extraction.Id, extraction.Name, extractionDTO.PanelistFilter, copyTask, extractionDTO.DestinationFileName)
                {
                    PublishToFTP = extractionDTO.PublishToFTP,
                    FTPAddress = extractionDTO.FTPAddress,
                    FTPUsername = extractionDTO.FTPUsername,
                    FTPPassword = extractionDTO.FTPPassword,
                    FTPFolder = extractionDTO.FTPFolder,
                    CompressFiles = extractionDTO.CompressFiles,
                    FTPSecurity = extractionDTO.FTPSecurity,
                    OpenSSHPrivateKey = extractionDTO.OpenSSHPrivateKey,
                    AdditionalExportOptions = extractionDTO.AdditionalExportOptions,
                    ExportFormat = extractionDTO.ExportFormat
                };

                // The attributes are shown as a subset only when the task does not include all
                // attributes and lists at least one. The list is also serialized to JSON for the
                // view, which posts it back as JSONAttributes.
                if (!extractionDTO.IncludeAllAttributes && extractionDTO.Attributes.Count > 0)
                {
                    model.IsAttributeSubset = true;

                    foreach (PanelAttributeDTO attribute in extractionDTO.Attributes)
                    {
                        model.Attributes.Add(attribute);
                    }

                    model.JSONAttributes = JsonConvert.SerializeObject(model.Attributes);
                }

                return View(model);
            }

            model.ExportFormat = format;
            return View(model);
        }

        [HttpPost]
        public ActionResult ExportPanelistWizard(PanelistExportTaskViewModel model)
        {
            // Invalid input redisplays the form and leaves the stored task untouched.
            if (!ModelState.IsValid)
            {
                return View(model);
            }

            try
            {
                // When no task matches TaskId, the else branch below creates a new task instead of
                // editing one.
                Evsano.Model.ClientDatabase.Task extraction = taskFacade.GetTask(model.TaskId);

                // The filter definition arrives from the form as JSON text and is used as the
                // panelist filter in both branches.
                PanelistFilterDefinition definition = JsonConvert.DeserializeObject<PanelistFilterDefinition>(model.FilterDefinition);
                
                if (extraction != null)
                {
                    var extractionDTO = (PanelistExportationDTO)Serializer.Deserialize(extraction.XMLConfiguration, extraction.ConfigurationType);

                    // A null posted password keeps the stored one, so a form that leaves the field
                    // empty does not erase it.
                    if (model.FTPPassword != null)
                        extractionDTO.FTPPassword = model.FTPPassword;

                    extractionDTO.DestinationFileName = model.DestinationFileName;
                    extractionDTO.PanelistFilter = definition;
                    extractionDTO.PublishToFTP = model.PublishToFTP;
                    extractionDTO.FTPAddress = model.FTPAddress;
                    extractionDTO.FTPUsername = model.FTPUsername;
                    extractionDTO.FTPFolder = model.FTPFolder;
                    extractionDTO.CompressFiles = model.CompressFiles;
                    extractionDTO.FTPSecurity = model.FTPSecurity;
                    extractionDTO.OpenSSHPrivateKey = model.OpenSSHPrivateKey;
                    extractionDTO.AdditionalExportOptions = model.AdditionalExportOptions;
                    // The session's time zone id is stored, or null when the session has no time
                    // zone.
                    extractionDTO.UserTimeZone = Session.TimeZone?.Id;
                    extractionDTO.ExportFormat = model.ExportFormat;

                    if (model.IsAttributeSubset && !string.IsNullOrEmpty(model.JSONAttributes))
                    {
                        // update only if new list is subset and has some attributes
                        extractionDTO.Attributes = JsonConvert.DeserializeObject<List<PanelAttributeDTO>>(model.JSONAttributes);
                    }
                    else {
                        // reset list when all attributes are used
                        extractionDTO.Attributes.Clear();
                    }

                    // IncludeAllAttributes is derived, not posted. For example, a subset of three
                    // attributes gives false. Unticking the subset clears the list, which gives
                    // true, and so does a posted empty JSON list.
                    extractionDTO.IncludeAllAttributes = !extractionDTO.Attributes.Any();

                    // An edit keeps the task's current schedule type, status and schedule date;
                    // only the name and the configuration change.
                    panelService.Panel.EditPanelistExportTask(model.TaskId, Session.User.Id, model.TaskName, extractionDTO, extraction.ScheduleTypeEnum, extraction.StatusEnum, extraction.ScheduleDateTime);
                }
                else
                {
                    var extractionDTO = new PanelistExportationDTO
                    {
                        PanelId = Session.PanelId,
                        PanelistFilter = definition,
                        UserId = Session.User.Id,
                        DestinationFileName = model.DestinationFileName,
                        PublishToFTP = model.PublishToFTP,
                        FTPAddress = model.FTPAddress,
                        FTPUsername = model.FTPUsername,
                        FTPFolder = model.FTPFolder,
                        CompressFiles = model.CompressFiles,
                        FTPSecurity = model.FTPSecurity,
                        OpenSSHPrivateKey = model.OpenSSHPrivateKey,
                        AdditionalExportOptions = model.AdditionalExportOptions,
                        UserTimeZone = Session.TimeZone?.Id,
                        ExportFormat = model.ExportFormat,
                    };

                    if (model.IsAttributeSubset && !string.IsNullOrEmpty(model.JSONAttributes))
                    {
                        extractionDTO.Attributes = JsonConvert.DeserializeObject<List<PanelAttributeDTO>>(model.JSONAttributes);
                    }

                    extractionDTO.IncludeAllAttributes = !extractionDTO.Attributes.Any();

                    // A newly created export is always saved as Pending (active) with an Immediate schedule,
                    // with no schedule date.
                    panelService.Panel.EditPanelistExportTask(null, Session.User.Id, model.TaskName, extractionDTO, Evsano.API.Enums.ScheduleType.ExecuteNow, Evsano.API.Enums.TaskStatus.Pending);
                }

                // A successful save returns to the list. A duplicate task name instead lands in
                // the catch, which attaches the message to the TaskName field and redisplays the
                // form.
                return RedirectToAction("Index", new { id = Session.PanelId });
            }
            catch (DuplicatedNameException ex)
            {
                ModelState.AddModelError("TaskName", ex.Message);
            }

            return View(model);
        }

        [CloseDialogFilter()]
        public ActionResult ScheduleEditor(int taskId)
        {
            // If no task matches taskId, the shared editor is rendered with an empty default
            // model.
            ScheduleDefinitionModel schedule = new ScheduleDefinitionModel();

            Evsano.Model.ClientDatabase.Task detail = taskFacade.GetTask(taskId);
            if (detail != null)
            {
                var extractionDTO = (PanelistExportationDTO)Serializer.Deserialize(detail.XMLConfiguration, detail.ConfigurationType);
                // A task with no stored schedule gets a fresh definition built from the session's
                // time zone.
                ScheduleDefinition definition = extractionDTO != null && extractionDTO.Schedule != null ? extractionDTO.Schedule : new ScheduleDefinition(Session.TimeZone);
                schedule = new ScheduleDefinitionModel(Context.Session.PanelId, taskId, detail.Name, definition, ConfigManager.ApplicationConfig.IsSaaS, ScheduleForType.Export);
            }

            return View("~/Areas/Home/Views/Shared/ScheduleEditor.cshtml", schedule);
        }

        [HttpPost, CloseDialogFilter()]
        public ActionResult ScheduleEditor(ScheduleDefinitionModel schedule)
        {
            Evsano.Model.ClientDatabase.Task detail = taskFacade.GetTask(schedule.Id);
            if (detail != null)
            {
                var extractionDTO = (PanelistExportationDTO)Serializer.Deserialize(detail.XMLConfiguration, detail.ConfigurationType);
                extractionDTO.UserTimeZone = Session.TimeZone?.Id;
                // The posted model is refreshed through UpdateDefinition before its Schedule is
                // copied into the configuration and before the first run date is computed from it.
                schedule.UpdateDefinition();
                extractionDTO.Schedule = schedule.Schedule;

                var date = schedule.GetInitialScheduleDate(Session.TimeZone);

                // If the schedule yields a first run date, the task becomes a one-time Pending (active) task
                // from that date. Otherwise it waits for a schedule and keeps its current status.
                // For example, a Disabled task whose schedule has no initial date stays Disabled.
                var scheduleType = date.HasValue ? Evsano.API.Enums.ScheduleType.OneTimeOnly : Evsano.API.Enums.ScheduleType.NotScheduled;
                var status = date.HasValue ? Evsano.API.Enums.TaskStatus.Pending : detail.StatusEnum;

                // The name is taken from the stored task, not from the post. The session time zone
                // is passed along with the first run date.
                panelService.Panel.EditPanelistExportTask(detail.Id, Session.User.Id, detail.Name, extractionDTO, scheduleType, status, date, Session.TimeZone);
            }

            // The same shared view is returned after the save, and it is rendered even when no
            // task was found.
            return View("~/Areas/Home/Views/Shared/ScheduleEditor.cshtml", schedule);
        }

        public JsonNetGridActionResult GetExportations(DataTableParamsDTO tableParams)
        {
            // The rows are limited to the session panel's panelist export tasks, and null is
            // passed for the optional integer argument.
            var dataTable = taskFacade.GetExtractions(tableParams, Session.PanelId, default(int?), Evsano.API.Enums.TaskApplication.PanelistExportation);
            return new JsonNetGridActionResult(dataTable);
        }

        public JsonNetActionResult UpdateExportationStatus(int taskId, Evsano.API.Enums.TaskStatus status)
        {
            // An activation time is recorded only when switching to Pending (active). Any other status
            // passes null.
            var lastActivationDate = status == Evsano.API.Enums.TaskStatus.Pending ? DateTime.UtcNow : default(DateTime?);
            // The change is scoped to the panelist export application and recorded against the
            // session user.
            taskFacade.UpdateTaskStatus(taskId, Session.User.Id, Evsano.API.Enums.TaskApplication.PanelistExportation, status, lastActivationDate);

            // The reply reports success whenever UpdateTaskStatus returns without throwing.
            return new JsonNetActionResult(new { status = true });
        }

        public JsonNetActionResult DeleteExportations(int[] taskIds)
        {
            // Tasks are deleted one at a time. An exception from any call stops the loop, and
            // tasks already deleted stay deleted; an empty array deletes nothing and still reports
            // success.
            foreach (var taskId in taskIds)
            {
                taskFacade.DeleteTask(taskId, Session.User.Id, Evsano.API.Enums.TaskApplication.PanelistExportation);
            }

            return new JsonNetActionResult(new { status = true });
        }

        public void GetExportationFile(int taskId)
        {
            // The files are looked up by task id together with the session's client id.
            var taskfiles = systemTaskFacade.GetTaskFiles(taskId, Session.ClientId);

            bool hasTask = taskfiles != null && taskfiles.Count > 0;
            bool canReadPII = securityFacade.CanReadPII(Session.User.Id);

            // A real file is sent only when at least one file exists and the user may read
            // personally identifiable data; in every other case the empty download below is sent.
            if (hasTask && canReadPII)
            {
                // Only the first file in the list is ever sent.
                TaskFileDTO file = taskfiles[0];

                string fileName = file.Name;

                fileName = Html.RemoveDiacritics(fileName);

                // Spaces become underscores so the unquoted filename in the header stays one
                // token; for example, "panel export.csv" becomes "panel_export.csv".
                fileName = fileName.Replace(" ", "_");

                // CR and LF sequences are removed from the header name and value before they reach
                // the response, so a file name cannot break the header into extra lines.
                Response.AppendHeader(InputSanitizer.RemoveCRLFSequences("Content-Disposition"), InputSanitizer.RemoveCRLFSequences("attachment; filename=" + fileName));
                Response.ContentType = InputSanitizer.RemoveCRLFSequences("application/octet-stream");
                // The file's content is written straight into the response output stream rather
                // than loaded into memory first.
                DataContext.SystemTask.WriteTaskFile(file.Id, Session.ClientId, Response.OutputStream);

                Response.Flush();
                // Flushing and then ending the response sends the body and stops further output
                // from being appended.
                Response.End();
            }
            else
            {
                //answer with empty csv file
                string filename = "empty.csv";

                Response.AppendHeader(InputSanitizer.RemoveCRLFSequences("Content-Disposition"), InputSanitizer.RemoveCRLFSequences("attachment; filename=" + filename));
                Response.ContentType = InputSanitizer.RemoveCRLFSequences("application/octet-stream");
                // The body is zero bytes under the name empty.csv, so the client gets a download
                // either way, whether the file was missing or the permission was lacking.
                Response.BinaryWrite(new byte[] { });
                Response.Flush();
                Response.End();
            }
        }
    }
}
