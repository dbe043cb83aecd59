/*
 * Streams one StatisticsModule per row of a module statistics table. Because it is an iterator,
 * rows are read and the directory server is queried for each module's parent only while the caller
 * enumerates. Columns read with Field<T> for a non-nullable T must not hold DBNull, whereas
 * Objective and LastUpdate are read as nullable. A missing Objective becomes 0.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CommandCenter.API.Definition.Statistics;
using DirectoryServer;

namespace CommandCenter.WebAPI.Converters
{
    public class StatisticsModulesConverter
    {
        public static IEnumerable<StatisticsModule> Convert(DataTable modules, DirectoryServerClient dsc)
        {
            foreach (var row in modules.Rows)
            {
                int projectId = ((DataRow)row).Field<int>("ProjectID");
                var items = new StatisticsModule
                {
                    Id = projectId,
                    Name = ((DataRow)row).Field<string>("ProjectName"),
                    ProjectId = (int)dsc.ParentID((uint)projectId),
                    ProjectName = ((DataRow)row).Field<string>("containerName"),
                    Cases = ((DataRow)row).SafeRead<int>("Cases"),
                    Objective = ((DataRow)row).Field<int?>("Objective") ?? 0,
                    Completed = ((DataRow)row).SafeRead<int>("Completed"),
                    Interviewers = ((DataRow)row).SafeRead<int>("TotalInterviewer"),
                    OnlineInterviewers = ((DataRow)row).SafeRead<int>("OnlineInterviewer"),
                    LastUpdate = ((DataRow)row).Field<DateTime?>("LastUpdate"),
                    Status = ((DataRow)row).Field<short>("Status")
                };

                yield return items;
            }
        }
    }
}
