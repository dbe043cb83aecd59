/*
 * Converts interviewer session rows into statistics objects. Missing durations become zero, and up
 * to ten caller-named custom columns are copied as strings.
 */
using CommandCenter.API.Definition.Statistics;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
namespace CommandCenter.WebAPI.Converters
{
	public class StatisticsInterviewersConverter
	{
		/// <summary>
		/// customColumns has no default here, but a null argument is still accepted and treated as
		/// empty.
		/// </summary>
		public static IEnumerable<StatisticsInterviewer> Convert(DataTable dt, StatisticsInterviewerCustomColumn[] customColumns)
		{
			customColumns = customColumns ?? new StatisticsInterviewerCustomColumn[0];

			// The five time columns map DBNull to 0, whereas sessionId and loginDateTime must be
			// non-null. Custom values go through the row indexer and Convert.ToString, so DBNull
			// becomes an empty string rather than null, and a column name the table lacks throws
			// ArgumentException. For example, three columns fill Custom1 to Custom3 and leave
			// Custom4 to Custom10 null.
			return dt.Rows.Cast<DataRow>()
				.Select(row => new StatisticsInterviewer
				{
					Id = row.Field<int>("sessionId"),
					Name = row.Field<string>("AgentName"),
					TalkTime = row.IsNull("TalkTime") ? 0 : row.Field<int>("TalkTime"),
					WaitingTime = row.IsNull("WaitingTime") ? 0 : row.Field<int>("WaitingTime"),
					PauseTime = row.IsNull("PauseTime") ? 0 : row.Field<int>("PauseTime"),
					ReviewTime = row.IsNull("ReviewTime") ? 0 : row.Field<int>("ReviewTime"),
					ConnectionTime = row.IsNull("ConnectionTime") ? 0 : row.Field<int>("ConnectionTime"),
					LoginDateTime= row.Field<DateTime>("loginDateTime"),
					Custom1 = customColumns.Length == 0 ? null : System.Convert.ToString(row[customColumns[0].Name]),
					Custom2 = customColumns.Length <= 1 ? null : System.Convert.ToString(row[customColumns[1].Name]),
					Custom3 = customColumns.Length <= 2 ? null : System.Convert.ToString(row[customColumns[2].Name]),
					Custom4 = customColumns.Length <= 3 ? null : System.Convert.ToString(row[customColumns[3].Name]),
					Custom5 = customColumns.Length <= 4 ? null : System.Convert.ToString(row[customColumns[4].Name]),
					Custom6 = customColumns.Length <= 5 ? null : System.Convert.ToString(row[customColumns[5].Name]),
					Custom7 = customColumns.Length <= 6 ? null : System.Convert.ToString(row[customColumns[6].Name]),
					Custom8 = customColumns.Length <= 7 ? null : System.Convert.ToString(row[customColumns[7].Name]),
					Custom9 = customColumns.Length <= 8 ? null : System.Convert.ToString(row[customColumns[8].Name]),
					Custom10 = customColumns.Length <= 9 ? null : System.Convert.ToString(row[customColumns[9].Name]),
				});
		}
	}
}
