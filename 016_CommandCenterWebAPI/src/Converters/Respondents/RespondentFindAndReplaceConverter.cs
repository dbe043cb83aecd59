/*
 * Turns the first table of a find-and-replace result into FindAndReplace objects. It reads one of
 * two row shapes, chosen by the caseResult flag.
 */
using CommandCenter.API.Definition.Respondents;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace CommandCenter.WebAPI.Converters.Respondents
{
    public class RespondentFindAndReplaceConverter : DataTableConverter
    {
        public static IEnumerable<FindAndReplace> Convert(DataSet ds, bool caseResult)
        {
            // When true, only the respondent, case result and location are read. When false, the
            // question, matrix, mention, content and project id are read as well.
            if (caseResult)
            {
                return ds.Tables[0].Rows.Cast<DataRow>().Select(row => new FindAndReplace
                {
                    Id = row.Field<string>("ResRespondent"),
                    Value = row.Field<string>("ResCodeResult"),
                    Location = row.Field<string>("Location")
                });
            }
            else
            {
                // Field<long> and Field<int> throw InvalidCastException if RpsMatrix, RpsMention
                // or projectId is DBNull or stored as another type. Both projections are lazy.
                return ds.Tables[0].Rows.Cast<DataRow>().Select(row => new FindAndReplace
                {
                    Id = row.Field<string>("RpsRespondent"),
                    VariableName = row.Field<string>("RpsQuestion"),
                    Matrix = row.Field<long>("RpsMatrix"),
                    Mention = row.Field<int>("RpsMention"),
                    Value = row.Field<string>("RpsContent"),
                    ProjectId = row.Field<int>("projectId"),
                    Location = row.Field<string>("Location")
                });
            }
        }
    }
}
