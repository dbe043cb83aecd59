/*
 * Serves a paged, sorted and filtered list of agent sessions for the caller's directory server
 * context. The converter's SQL field mapping turns the client's sort, filter and search strings
 * into SQL clauses, and an optional per-context configured cap lowers the page size. The data
 * layer's rows are then converted to AgentSession objects.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Web.Http;
using CommandCenter.API.Definition.AgentSessions;
using CommandCenter.API.Definition.Authentication;
using CommandCenter.API.Enums;
using CommandCenter.WebAPI.Converters.AgentSessions;
using CommandCenter.WebAPI.Filters;
using CommandCenter.WebAPI.Helpers;
using Torrira.Configuration;
using Torrira.Configuration.Constants;
using Torrira.Data;

namespace CommandCenter.WebAPI.Controllers.AgentSessions
{
    /// <summary>
    /// User Sessions controller for CC
    /// </summary>
    public class AgentSessionsController : BaseApiController
    {
        [HttpResponseContentType(typeof(IEnumerable<AgentSession>))]
        [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
        public HttpResponseMessage Get(int? offset = null, int? limit = null, string sort = null, string search = null, string filter = null)
        {
            // One field mapping drives both sort and filter translation, so an API field name
            // resolves to the same SQL column in both clauses.
            var definition = AgentSessionConverter.GetSqlFieldMapping();
            var sqlSort = DataTableHelper.GetSqlSort(sort, definition);
            var sqlFilter = DataTableHelper.GetSqlFilterAndSearchConditions<AgentSession>(filter, search, CurrentIdentity.TimeZone, false, definition);

            //use config for r&d max limit , if different config from limit use lower limit
            if (ConfigManager.ApplicationConfig.TryGetContextInt("WebAPI_AgentSessions_MaxLimit", CurrentIdentity.Context, out int maxLimit))
            {
                // When a cap is configured, a larger requested limit is lowered to it and a
                // missing limit becomes the cap; for example, limit 500 with cap 200 gives 200,
                // and a null limit also gives 200.
                limit = limit != null ? Math.Min(limit.Value, maxLimit) : maxLimit;
            }

            IEnumerable<AgentSession> result = AgentSessionConverter
                .Convert(Torrira.Data.AgentSessions
                .GetAgentSessions(
                CurrentIdentity.DSContextId,
                CurrentIdentity.TimeZone,
                offset, limit, sqlSort, sqlFilter, search
                ));

            return Request.CreateResponse(result);
        }
    }
}
