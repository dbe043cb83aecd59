/*
 * Turns task-history rows into TaskLog entries marked as History. Title and result texts are
 * trimmed and translated into the requested language, and the project name is fetched from the
 * directory server client. The Select is lazy, so translation and one project lookup per row
 * happen while the result is enumerated.
 */
using CommandCenter.API.Definition;
using CommandCenter.API.Enums;
using DirectoryServer;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace CommandCenter.WebAPI.Converters
{
	public class TasksHistoryConverter
	{
		public static IEnumerable<TaskLog> Convert(DataTable dt, string language, DirectoryServerClient dsc)
		{

			return dt.Rows.Cast<DataRow>().Select(dr =>
			{

				var da = new TaskLog()
				{
					Id = dr.Field<Guid>("taskId"),
					Title = Torrira.Service.InternationalService.Instance.RessourceManagerInstance.GetStringTranslated((dr.Field<string>("tasktitle") ?? "").Trim(), language),
					ProjectName = dsc.GetProject(System.Convert.ToUInt32(dr.Field<string>("projectId"))).Name ?? "",
					UserName = dr.Field<string>("userName") ?? "",
					CreatedOn = dr.Field<DateTime>("createdOn"),
					TerminatedOn = dr.Field<DateTime?>("terminatedOn"),
					Result = Torrira.Service.InternationalService.Instance.RessourceManagerInstance.GetStringTranslated((dr.Field<string>("taskResult") ?? "").Trim(), language),
					Status = GetTaskStatus(dr.Field<bool?>("success").GetValueOrDefault(), dr.Field<bool?>("aborted").GetValueOrDefault(), dr.Field<DateTime?>("createdOn"), dr.Field<DateTime?>("terminatedOn")),
					TaskType = TaskLogTypes.History
				};
				return da;
			});


		}

		/// <summary>
		/// The first matching rule wins. Success counts only when createdOn is set. An aborted flag
		/// outranks running and failed. A row matching no rule stays Pending.
		/// </summary>
		private static TaskStatusEnum GetTaskStatus(bool success, bool aborted, DateTime? createdOn, DateTime? terminatedOn)
		{
			TaskStatusEnum status = TaskStatusEnum.Pending;
			if (success && createdOn != null)
			{
				status = TaskStatusEnum.Completed;
			}
			else if (aborted)
			{
				status = TaskStatusEnum.Stopped;
			}
			else if (createdOn != null && terminatedOn == null)
			{
				status = TaskStatusEnum.Running;
			}
			else if (!success && !aborted && terminatedOn != null)
			{
				// Example: success false, aborted false, and both createdOn and terminatedOn set
				// fail the first three rules and end here.
				status = TaskStatusEnum.Failed;
			}

			return status;

		}
	}
}
