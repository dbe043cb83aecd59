/*
 * Converts per-interviewer CAPI statistics rows, optionally filling up to five custom columns
 * whose names the caller supplies.
 */
using CommandCenter.API.Definition.Statistics;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
namespace CommandCenter.WebAPI.Converters
{
	public class StatisticsCAPIInterviewersConverter
	{
		public static IEnumerable<StatisticsCAPIInterviewer> Convert(DataTable dt, StatisticsInterviewerCustomColumn[] customColumns = null)
		{
			// A null array becomes empty, which leaves every Custom field null. Columns after the
			// fifth are ignored. For example, with two columns Custom1 and Custom2 are read and
			// Custom3 to Custom5 stay null.
			customColumns = customColumns ?? new StatisticsInterviewerCustomColumn[0];

			return dt.Rows.Cast<DataRow>()
				.Select(row => new StatisticsCAPIInterviewer
				{
					Id = row.SafeRead<int>("AgentId"),
					Name = row.SafeRead<string>("AgentName"),
					Modules = row.SafeRead<int>("TotalModules"),
					Quotas = row.SafeRead<int>("TotalQuotas"),
					Cases = row.SafeRead<int>("TotalCases"),
					Completed = row.SafeRead<int>("TotalCompleted"),
					LastSyncDate = row.SafeRead<DateTime?>("LastSynchro"),
					Custom1 = customColumns.Length == 0 ? null : row.SafeRead<string>(customColumns[0].Name),
					Custom2 = customColumns.Length <= 1 ? null : row.SafeRead<string>(customColumns[1].Name),
					Custom3 = customColumns.Length <= 2 ? null : row.SafeRead<string>(customColumns[2].Name),
					Custom4 = customColumns.Length <= 3 ? null : row.SafeRead<string>(customColumns[3].Name),
					Custom5 = customColumns.Length <= 4 ? null : row.SafeRead<string>(customColumns[4].Name),
				});
		}
	}
}
