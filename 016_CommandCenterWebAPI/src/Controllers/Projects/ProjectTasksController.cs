using DirectoryServer.ProjectManagement;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using Torrira.DTS;
using Torrira.WebScheduler.Library.Helpers;
using Torrira.WebScheduler.Library.Models;
using Evsano.Framework.Security;
using CommandCenter.WebAPI.Filters;
using CommandCenter.API;
using CommandCenter.API.Definition;
using CommandCenter.API.Enums;
using Task = CommandCenter.API.Definition.Task;

namespace CommandCenter.WebAPI.Controllers.Projects
{
	/// <summary>
	/// Controller class for Project Task
	/// </summary>
	public class ProjectTasksController : BaseApiController
	{
		/// <summary>
		/// Unused in this method.
		/// </summary>
		private const int UTC_TIMEZONE = 76;

		/// <summary>
		/// Get list of tasks in projects
		/// </summary>
		/// <param name="projectId">Project Id</param>
		/// <param name="type">Task Type</param>
		/// <returns>Http Response</returns>
		[HttpResponseContentType(typeof(List<Task>))]
		[AuthorizeSecurityRole(SecurityRole.Client)]
		public HttpResponseMessage Get(int projectId, TaskTypes type = TaskTypes.Both)
		{
			List<Task> tasks = new List<Task>();

			// A projectId of zero or less skips every lookup and returns an empty list with status
			// OK.
			if (projectId > 0)
			{
				var projectContainer = new ProjectContainer(CurrentIdentity.DirectoryServerClient, (uint)projectId);
				// Schedule tasks are looked up by the project's database ID as a string, not by
				// the project id itself.
				var scheduleTasks = new ScheduleRepository(ScheduleWorker.GetSystemConnectionString()).GetTasks(projectContainer.Database.ID.ToString());

				// Any type other than Export or Both filters to import tasks.
				if (type != TaskTypes.Both)
				{
					var taskClassName = type == TaskTypes.Export ? "DTSRemoteExportTask" : "DTSRemoteImportTask";
					scheduleTasks = scheduleTasks.Where(x => x.taskClassName == taskClassName).ToList();
				}

				if (scheduleTasks.Count > 0)
				{
					foreach (var item in scheduleTasks)
					{
						DTSRemoteTask dtsTask = null;

						// Every task whose class name is not the import class is cast as an export
						// task, so with Both a task of any other class would fail this cast.
						if (item.taskClassName == "DTSRemoteImportTask")
						{
							dtsTask = (DTSRemoteImportTask)DtsServiceHelper.Instance.GetSavedTask(item.taskId);
						}
						else
						{
							dtsTask = (DTSRemoteExportTask)DtsServiceHelper.Instance.GetSavedTask(item.taskId);
						}

						var task = new Task()
						{
							Id = item.taskId,
							Title = item.taskTitle,
							TaskClassName = item.taskClassName,
							DtsType = EnumExtension.GetEnumValueFromDescription<DtsTypes>(dtsTask.AdaptorName.ToUpper())
						};
						tasks.Add(task);
					}
				}
			}
			return Request.CreateResponse(HttpStatusCode.OK, tasks);
		}
	}
}
