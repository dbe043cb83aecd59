/*
 * Returns agent activity rows to client-role callers, with paging, sorting, searching and
 * filtering. A field mapping from the converter turns the sort, filter and search strings into SQL
 * pieces. A per-context setting caps the page size, and the data-layer rows are converted before
 * being returned.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Web.Http;
using Evsano.Framework.Security;
using CommandCenter.API.Definition.InformationCenter;
using CommandCenter.API.Definition.Visualization;
using CommandCenter.WebAPI.Converters;
using CommandCenter.WebAPI.Converters.Visualization;
using CommandCenter.WebAPI.Converters.SurveyAdministration.QuotaUtilization;
using CommandCenter.WebAPI.Extensions;
using CommandCenter.WebAPI.Filters;
using Torrira.Expressions.Translations;

namespace CommandCenter.WebAPI.Controllers.AgentActivity
{
    public class AgentActivityController : BaseApiController
    {
        
        [HttpResponseContentType(typeof(IEnumerable<API.Definition.AgentActivity.AgentActivity>))]
        [AuthorizeSecurityRole(SecurityRole.Client)]

        public HttpResponseMessage Get(int? offset = null, int? limit = null, string sort = null, string search = null,
            string filter = null)
        {
            var fieldMapping = Converters.AgentActivity.AgentActivityConverter.GetSqlFieldMapping();
            var sqlSort = DataTableHelper.GetSqlSort(sort, fieldMapping);
            var sqlFilterAndSearchConditions =
               Request.GetSqlFilterAndSearchConditions<API.Definition.AgentActivity.AgentActivity>(filter, search, fieldMapping);

            if (Torrira.Configuration.ConfigManager.ApplicationConfig.TryGetContextInt("WebAPI_AgentActivity_MaxLimit", CurrentIdentity.Context, out var maxLimit))
            {
                // If the setting exists, the limit is clamped to it. Examples with a maximum of
                // 200: a limit of 500 gives 200, no limit gives 200, and 50 stays 50. Without the
                // setting, the limit passes through unchanged and may stay null.
                limit = limit.HasValue ? Math.Min(limit.Value, maxLimit) : maxLimit;
            }

            // Only the SQL filter part of the translated conditions is passed on; the raw search
            // string goes along separately.
            var result = Converters.AgentActivity.AgentActivityConverter.Convert(Torrira.Data.AgentActivity.GetAgentActivity(
                CurrentIdentity.DSContextId, CurrentIdentity.TimeZone, offset, limit, sqlSort, sqlFilterAndSearchConditions.SQLfilter, search));
            return Request.CreateResponse(result);
        }

    }
}
