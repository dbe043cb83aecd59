/*
 * Turns the first table of a quota query result into interviewer stratum objects, one per row,
 * through a lazily evaluated LINQ projection over fixed column names.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CommandCenter.API.Definition.Quotas;
using CommandCenter.API.Enums;
using Torrira.Data;

namespace CommandCenter.WebAPI.Converters.Quotas
{
    public class InterviewerConverter : DataTableConverter
    {
        public static IEnumerable<InterviewerStratum> Convert(DataSet ds)
        {
            // Field<int> throws on a DBNull value, so the id, quota, stratum and status columns
            // must be filled. The three project counts are read as double and cast to int, which
            // truncates toward zero, so 12.9 becomes 12. Rows are read only when the result is
            // enumerated.
            return
                  ds.Tables[0].Rows.Cast<DataRow>()
                        .Select(row => new InterviewerStratum
                        {
                            Id = row.Field<int>("AgentId"),
                            Name = row.SafeRead<string>("AgentName"),
                            QuotaId = row.Field<int>("QtQuotaId"),
                            Stratum = row.Field<int>("QtStratum"),
                            Status = row.Field<int>("QuotaStatus"),
                            Criterion = row.Field<string>("QtCriterion"),
                            ProjectQuota = (int)row.SafeRead<double>("QtQuota"),
                            ProjectFrequency = (int)row.SafeRead<double>("QtFrequence"),
                            ProjectTodo = (int)row.SafeRead<double>("ProjectToDo"),
                            InterviewerQuota = row.SafeRead<int>("InterviewerQuota"),
                            InterviewerFrequency = row.SafeRead<int>("InterviewerFrequency"),
                            Label = row.Field<string>("QtLabel"),
                        });
        }
    }
}
