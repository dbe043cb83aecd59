/*
 * Lists, aborts and shows the history of a project's tasks by delegating to
 * MultiModeContext.Current.Tasks[projectId]; task ids arrive as strings and are parsed into Guid
 * values.
 */
using Evsano.API.DTO;
using Evsano.Data;
using A4Survey.Results;
using System;
using System.Web;
using System.Web.Mvc;
using A4Survey.Areas.Project.Models;
using Torrira.Diagnostic;
using A4Survey.Filters;

namespace A4Survey.Controllers.Project.Tasks
{
	[Authorize]
    [CommandCenterFilter]
	public class TasksController : Controller
	{
		public ActionResult Index(int projectId)
		{
			return View();
		}

		public JsonNetGridActionResult GetTasks(int projectId, DataTableParamsDTO tableParams, int type=0)
		{
			// A type of 0 selects the active tasks; any other value selects the task logs.
			return new JsonNetGridActionResult(type == 0?MultiModeContext.Current.Tasks[projectId].GetActiveTasks(tableParams): MultiModeContext.Current.Tasks[projectId].GetTasksLogs(tableParams), false, "g");
		}

		public JsonNetActionResult AbortTasks(int projectId, string[] taskIds)
		{
			// new Guid throws on a malformed id, leaving tasks earlier in the array already
			// aborted.
			foreach (var taskId in taskIds)
			{
				MultiModeContext.Current.Tasks[projectId].AbortTask(new Guid(taskId));
			}
			return new JsonNetActionResult(new { success = true });
		}

		public ActionResult TaskHistory(int projectId, string taskId,string taskTitle)
		{
			return View(new TaskHistoryModel()
			{
				ProjectId = projectId,
				ReferenceTaskId = new Guid(taskId),
				Title = taskTitle
			});
		}

		public JsonNetGridActionResult GetTaskHistory(int projectId, string taskId, DataTableParamsDTO tableParams)
		{
			return new JsonNetGridActionResult(MultiModeContext.Current.Tasks[projectId].GetTaskLogs(taskId, tableParams), false, "g");
		}
	}
}
