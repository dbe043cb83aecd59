/*
 * Serves the task scheduler screens: a schedule grid, a create/edit/copy dialog, a log view, and
 * JSON endpoints that run, sync, override or delete schedules by id. Every action forwards to
 * MultiModeContext.Current.TaskSchedules, and the class-level MultiModeFeatureFilter with the
 * task-scheduler permission covers all of them. Dates pass through Session.TimeZone both ways: the
 * TaskScheduleModel constructor takes the stored schedule plus that zone, and Convert gets the
 * same zone on save. In the GET/POST EditTaskSchedule pair, an empty ScheduleId on post means
 * create and any other id means update.
 */
using Evsano.API;
using Evsano.API.DTO;
using Evsano.API.Enums.Security;
using Evsano.API.MultiMode;
using Evsano.API.Projects.DTO;
using Evsano.API.TaskSchedule.DTO;
using Evsano.Data;
using A4Survey.Areas.TaskSchedule.Models;
using A4Survey.Filters;
using A4Survey.Results;
using System;
using System.Linq;
using System.Web.Mvc;

namespace A4Survey.Controllers.Project.TaskSchedules
{
    [MultiModeFeatureFilter(FeaturePermission.USM_CC_USE_TASKSSCHEDULER)]
    public class TaskSchedulesController : Controller
    {
        public ActionResult Index()
        {
            // The view receives only a flag telling whether the user holds ViewInstallation on
            // projects; the grid rows arrive separately through GetTaskSchedules.
            var model = new TaskSchedulesModel
            {
                CanViewProjects = MultiModeContext.Current.Security.HasPermission(ObjectType.Project, ObjectPermission.ViewInstallation)
            };
            return View(model);
        }

        public JsonNetGridActionResult GetTaskSchedules(DataTableParamsDTO tableParams)
        {
            return new JsonNetGridActionResult(MultiModeContext.Current.TaskSchedules.GetTaskSchedules(tableParams));
        }

        [CloseDialogFilter]
        public ActionResult EditTaskSchedule(string taskScheduleId = "", bool isCopy = false)
        {
            TaskScheduleModel model = null;

            Guid taskId = Guid.Empty;
            // An id that fails to parse, including the default empty string, or that parses to
            // Guid.Empty, takes the new-schedule branch, so the dialog opens blank instead of
            // failing.
            if (Guid.TryParse(taskScheduleId, out taskId) && taskId != Guid.Empty)
            {
                model = new TaskScheduleModel(MultiModeContext.Current.TaskSchedules.GetTaskSchedule(taskId), Session.TimeZone);
            }
            else
            {
                // A new schedule starts at the server's current time, converted into the user's
                // zone.
                model = new TaskScheduleModel();

                //Show the current date
                model.StartDateTime = TimeZoneInfo.ConvertTime(DateTime.Now, Session.TimeZone);
            }

            if(isCopy)
            {
                // The old name gets a leading underscore before going into the CopyOf label, so
                // "Weekly" is passed as "_Weekly"; clearing ScheduleId makes the later post create
                // a new schedule instead of overwriting the source.
                model.ScheduleName = string.Format(Resources.Labels.CopyOf, $"_{model.ScheduleName}");
                model.ScheduleId = Guid.Empty;
            }

            return View(model);
        }

        [HttpPost]
        [CloseDialogFilter]
        public ActionResult EditTaskSchedule(TaskScheduleModel model)
        {
            // Clearing the end date first means the start/end check below is skipped whenever the
            // end date is disabled.
            if (model.DisableEndDateTime)
            {
                model.EndDateTime = null;
            }

            // A start equal to the end passes; only a start strictly later than the end is
            // rejected.
            if (model.EndDateTime != null && model.StartDateTime != null && model.StartDateTime.Value.CompareTo(model.EndDateTime.Value) > 0)
            {
                ModelState.AddModelError("EndDateTime", Resources.ErrorMessages.EndDateSmallerThanStartDate);
            }

            if (ModelState.IsValid)
            {
                try
                {
                    if (model.ScheduleId == Guid.Empty)
                    {
                        MultiModeContext.Current.TaskSchedules.CreateTaskSchedule(model.Convert(Session.TimeZone));
                    }
                    else
                    {
                        MultiModeContext.Current.TaskSchedules.UpdateTaskSchedule(model.Convert(Session.TimeZone));
                    }
                }
                catch (Exception ex)
                {
                    // Failures from create or update are shown on the name field, and the same
                    // model is returned so the dialog keeps the user's input.
                    ModelState.AddModelError("ScheduleName", ex.Message);
                }
            }
            return View(model);
        }

        public ActionResult TaskScheduleLogs(string scheduleId)
        {
            // The Guid constructor throws on a null or malformed id, so this action needs a
            // well-formed id; the same holds for the run, sync and override actions below.
            TaskScheduleLogsDTO logs = MultiModeContext.Current.TaskSchedules.GetTaskScheduleLogs(new Guid(scheduleId));
            logs.UserTimeZone = Session.TimeZone;
            return View(logs);
        }

        public JsonNetActionResult RunTaskSchedule(string scheduleId)
        {
            MultiModeContext.Current.TaskSchedules.RunTaskSchedule(new Guid(scheduleId));
            return new JsonNetActionResult(new { success = true });
        }

        public JsonNetActionResult SyncTaskSchedule(string scheduleId)
        {
            MultiModeContext.Current.TaskSchedules.SyncTaskSchedule(new Guid(scheduleId));
            return new JsonNetActionResult(new { success = true });
        }

        public JsonNetActionResult OverrideTaskSchedule(string scheduleId)
        {
            MultiModeContext.Current.TaskSchedules.OverrideTaskSchedule(new Guid(scheduleId));
            return new JsonNetActionResult(new { success = true });
        }

        public JsonNetActionResult DeleteTaskSchedule(string[] schedules)
        {
            foreach (string item in schedules)
            {
                Guid scheduleId = Guid.Empty;
                // Ids that fail to parse are skipped silently, and the reply still reports
                // success.
                if (Guid.TryParse(item, out scheduleId))
                {
                    MultiModeContext.Current.TaskSchedules.DeleteTaskSchedule(scheduleId);
                }
            }

            return new JsonNetActionResult(new { success = true });
        }

        public JsonNetActionResult GetProjectsForAutocomplete()
        {
            // Projects are sorted by name here, after the API call returns them.
            return new JsonNetActionResult(MultiModeContext.Current.TaskSchedules.GetProjectsForAutocomplete().OrderBy(p => p.Name));
        }
    }
}
