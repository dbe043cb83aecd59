/*
 * Converts rows pairing interviewers with modules into StatisticsModuleInterviewer objects.
 */
using CommandCenter.API.Definition.Statistics;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
namespace CommandCenter.WebAPI.Converters
{
	public class StatisticsModuleInterviewersConverter
	{
		public static IEnumerable<StatisticsModuleInterviewer> Convert(DataTable dt)
		{
			// AgentId and ModuleId must be stored as uint. In an unchecked context the int cast
			// wraps any value above int.MaxValue to a negative number.
			return dt.Rows.Cast<DataRow>()
				.Select(row => new StatisticsModuleInterviewer
				{
					InterviewerId = (int)row.Field<uint>("AgentId"),
					InterviewerName = row.Field<string>("AgentName"),
					ModuleId = (int)row.Field<uint>("ModuleId"),
					ModuleName = row.Field<string>("ModuleName"),
					ProjectName = row.Field<string>("ProjectName"),
				});
		}
	}
}
