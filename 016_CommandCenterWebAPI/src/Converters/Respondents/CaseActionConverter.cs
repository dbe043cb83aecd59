/*
 * Turns rows describing case actions into CaseAction objects. Each action's stored filter XML is
 * rebuilt into a case filter that carries the requesting user's case restriction for the project.
 * ConvertToDto maps the columns directly and passes the filter XML to GetFilterDefinition, which
 * hands the loaded definition to CaseFilterConverter.
 */
using CommandCenter.API.Definition.CasesFilter;
using CommandCenter.API.Definition.Respondents;
using CommandCenter.WebAPI.Converters.CaseFilter;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Torrira.Common.FilterLib;
using Torrira.Common.Logging;
using Torrira.Data;

namespace CommandCenter.WebAPI.Converters.Respondents
{
    public class CaseActionConverter : DataTableConverter
    {
        public static IEnumerable<CaseAction> ConvertToDto(DataTable dt, int projectId, int userId)
        {
            // The projection is lazy, so rows are read and GetFilterDefinition runs again each
            // time the result is enumerated. A missing DataSourceName column yields an empty
            // string.
            return dt.Rows.Cast<DataRow>().Select(row => new CaseAction
            {
                Id = row.Field<int>("ActionId"),
                DataSourceName = dt.Columns.Contains("DataSourceName") ? row.Field<string>("DataSourceName") : "",
                Count = row.Field<long>("CaseCount"),
                FirstCase = row.Field<string>("FirstCase"),
                LastCase = row.Field<string>("LastCase"),
                CaseFilter = GetFilterDefinition(row.Field<string>("FilterDefinitionXML"), projectId, userId),
                Description = row.Field<string>("DescriptionOnly"),
                DateTime = row.Field<System.DateTime>("Modified"),
                User = row.Field<string>("ModifiedBy"),
                ProjectId = projectId

            });
        }

        private static CommandCenter.API.Definition.CasesFilter.CaseFilter GetFilterDefinition(string caseFilter, int projectId, int userId)
        {
            // The user's case restriction is set on the definition before the XML is loaded into
            // it.
            var definition = new FilterDefinition()
            {
                CaseRestrictionCriterion = new CaseRestrictionDefinition().GetUserCaseRestrictionAcces((uint)projectId, userId),
            };
            definition.SetFilterDefinitionFromXML(caseFilter);
            return CaseFilterConverter.Convert(projectId, definition);
        }
    }
}
