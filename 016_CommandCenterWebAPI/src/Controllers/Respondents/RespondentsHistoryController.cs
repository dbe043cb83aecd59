using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Web.Http;
using CommandCenter.API.Definition.Respondents;
using CommandCenter.WebAPI.Converters.Respondents;
using CommandCenter.WebAPI.Filters;
using Evsano.Framework.Security;
using Torrira.Data;
using Torrira.Common.Configuration;
using Torrira.Configuration;

namespace CommandCenter.WebAPI.Controllers.Respondents
{
    public class RespondentsHistoryController : BaseApiController
    {
        /// <summary>
        /// Only callers with the Client role and USE_DATA_BROWSER rights on the project get
        /// through.
        /// </summary>
        [HttpResponseContentType(typeof(IEnumerable<Historic>))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        [AuthorizeObject("projectId", "USE_DATA_BROWSER")]
        public HttpResponseMessage Get(int projectId, int? offset = null, int? limit = null, string sort = null, string search = null, string filter = null)
        {
            bool hasPIIReadAccess = SecurityHelper.CanReadPII(CurrentIdentity);

            var dataBrowserMappings =
                CommandCenter.WebAPI.Converters.Respondents.HistoricConverter.GetRespondentsHistorySqlFieldMapping(
                    CurrentIdentity.Language);

            string sql_sort = DataTableHelper.GetSqlSort(sort, dataBrowserMappings);
            string sql_filters_and_search = DataTableHelper.GetSqlFilterAndSearchConditions<Historic>(filter, search,
                CurrentIdentity.TimeZone, hasPIIReadAccess,dataBrowserMappings);
            
            // The cap applies only when the context has this setting. With a max of 500, a limit
            // of 1000 becomes 500 and a missing limit becomes 500. Without the setting, the limit
            // stays as sent, possibly null.
            if (ConfigManager.ApplicationConfig.TryGetContextInt("WebAPI_RespondentsHistory_MaxLimit",
                    CurrentIdentity.Context, out int maxLimit))
            {
                limit = limit.HasValue ? Math.Min(limit.Value, maxLimit) : maxLimit;
            }

            // The raw search text is passed along as well as the search conditions already built
            // into the SQL fragment.
            var respondents = CommandCenter.WebAPI.Converters.Respondents.HistoricConverter.ConvertRespondentsHistory(Torrira.Data.Respondents.GetRespondentsHistory(projectId, CurrentIdentity.TimeZone,CurrentIdentity.Language, offset, limit, sql_sort,
                sql_filters_and_search, search),CurrentIdentity.Language);
            if (!hasPIIReadAccess)
            {
                SecurityHelper.Obfuscate(respondents);
            }
            return Request.CreateResponse(respondents);
        }
    }
}
