/*
 * Converts CAPI module statistics rows into StatisticsCAPIModule objects.
 */
using CommandCenter.API.Definition.Statistics;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
namespace CommandCenter.WebAPI.Converters
{
	public class StatisticsCAPIModulesConverter
	{
		public static IEnumerable<StatisticsCAPIModule> Convert(DataTable modules)
		{
			// Objective, Dispatched and LastSyncDate are read as nullable, so a DBNull value
			// becomes null. The other value columns use non-nullable Field<T>, which throws on
			// DBNull.
			return modules.Rows.Cast<DataRow>()
				.Select(row => new StatisticsCAPIModule
				{
					Id = row.Field<int>("ProjectID"),
					Name = row.Field<string>("ProjectName"),
					ProjectName = row.Field<string>("containerName"),
					ProjectId = row.Field<int>("ParentId"),
					Cases = row.Field<int>("Cases"),
					Objective = row.Field<int?>("Objective"),
					Completed = row.Field<int>("Completed"),
					Dispatched = row.Field<int?>("Dispatched"),
					Interviewers = row.Field<int>("TotalInterviewer"),
					LastSyncDate = row.Field<DateTime?>("LastSyncDate"),
				});
		}
	}
}
