using Evsano.Framework.Security;
using CommandCenter.API.Definition;
using CommandCenter.API.Definition.Browse;
using CommandCenter.API.Definition.Respondents;
using CommandCenter.WebAPI.Converters.Respondents;
using CommandCenter.WebAPI.Filters;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using Torrira.Configuration;
using Torrira.Data;
using BrowseDetailsEnum = Torrira.Data.BrowseDetailsEnum;

namespace CommandCenter.WebAPI.Controllers.Respondents
{
    /// <summary>
    /// The RespondentsDataTable controller
    /// </summary>
    public class RespondentsDataTableController : BaseApiController
    {
        /// <summary>
        /// Gets respondents as a paginated data table.
        /// </summary>
        /// <param name="projectId">The ID of the project.</param>
        /// <param name="browseParams">The browse params.</param>
        /// <param name="offset">The index of the first item to return.</param>
        /// <param name="limit">The maximum number of items to return.</param>
        /// <param name="sort">The property by which to sort the items.</param>
        /// <param name="search">The search string.</param>
        /// <param name="filter">The filterObject JSON object as a string.</param>
        /// <returns>An HttpResponseMessage.</returns>
        [HttpResponseContentType(typeof(IEnumerable<Respondent>))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        [AuthorizeObject("projectId", "USE_DATA_BROWSER")]
        public HttpResponseMessage Post(int projectId, [FromBody] BrowseParams browseParams, int? offset = null, int? limit = null, string sort = null, string search = null, string filter = null)
        {
            //Build
            var customerView = BrowseHelper.GetRespondentsViewManager(projectId, browseParams.CaseFilter, browseParams.Variables, CurrentIdentity.DSUserId, CurrentIdentity.TimeZone, CurrentIdentity.DirectoryServerClient);
            // Interruption codes come from the questionnaire attached to the project and are
            // passed to the converter along with the rows.
            var dbQuestionnaire = QuestionnaireManager.GetQuestionnaire((int)QuestionnaireManager.GetProjectQuestionnaireId(projectId));
            var interruptionCodes = dbQuestionnaire.GetInterruptionCodes().Rows.Cast<DataRow>().Select(row => new Variable
            {
                Name = row.Field<string>("code"),
                Alias = row.Field<string>("CODETEXT")
            }).ToList();
            var sortSign = string.Empty;
            if (!string.IsNullOrWhiteSpace(sort))
            {
                // A minus sign anywhere in the key means descending; for example, "-Name" gives "
                // DESC" and "Name" gives " ASC".
                sortSign = sort.IndexOf("-") > -1 ? " DESC" : " ASC";
            }

            // Variables is a comma-separated list; null or empty yields no selected variables.
            var longSelectedVars = string.IsNullOrEmpty(browseParams.Variables) ? new List<string>() : browseParams.Variables.Split(',').ToList();
            var sqlFieldMapping = RespondentConverter.GetBrowseSqlFieldMapping(CurrentIdentity.TimeZone, longSelectedVars);
            // With no sort key, this stays null or blank and sortSign stays empty, so the order
            // text passed to the query is empty or blank.
            var mappedSortItem = sort;

            if (!string.IsNullOrWhiteSpace(sort))
            {
                sort = sort.Replace("-", "").Trim();
                // Minus signs are stripped before the DTO field name is mapped to SQL fields. For
                // example, "-Name" is mapped as "Name", and " DESC" is appended at the query call.
                mappedSortItem = DataTableHelper.ReplaceDtoFieldWithSqlFields(sort.Replace("-", "").Trim(), sqlFieldMapping);
            }

            // Filter and search use the same field mapping, and the caller's time zone and PII
            // permission are passed to the condition builder.
            var sqlFilter = DataTableHelper.GetSqlFilterAndSearchConditions<Respondent>(filter, search, CurrentIdentity.TimeZone, SecurityHelper.CanReadPII(CurrentIdentity), sqlFieldMapping);

            // This applies only when the context defines a maximum. A missing or zero limit
            // becomes the maximum, and any other limit is capped. For example, limit 500 with
            // maximum 200 gives 200, and a null limit gives 200. Without the setting, the limit is
            // left as sent.
            if (ConfigManager.ApplicationConfig.TryGetContextInt("WebAPI_RespondentsDataTable_MaxLimit", CurrentIdentity.Context, out var maxLimit))
                limit = limit.HasValue && limit.Value != 0 ? Math.Min(limit.Value, maxLimit) : maxLimit;

            // A missing offset is sent as -1, and a missing limit as 0.
            var respondentsResult = RespondentConverter.Convert(customerView.GetRespondentsForDataTable(offset.HasValue ? offset.Value : -1, limit.HasValue ? limit.Value : 0, mappedSortItem + sortSign, sqlFilter, dbQuestionnaire, search), browseParams.Variables, interruptionCodes);
            var respondents = respondentsResult.ToArray();
            if (!SecurityHelper.CanReadPII(CurrentIdentity))
            {
                SecurityHelper.Obfuscate(respondents);
            }

            var result = DataTableHelper.GetDataTableResult(respondents, CurrentIdentity.Language, hasPanel: SecurityHelper.CanReadPII(CurrentIdentity));
            // The total is counted with the same SQL filter and search as the page, and the
            // displayed total is set equal to it.
            result.TotalRecords = customerView.RowCountForDataTable(sqlFilter, search);
            result.TotalDisplayedRecords = result.TotalRecords;

            //Return
            return Request.CreateResponse(result);
        }
    }
}
