/*
 * Serves a client-role GET that returns a pageable, sortable and searchable list of interviewer
 * dashboard rows. It loads a DataSet from DashboardManager for the caller's directory client and
 * time zone, converts only its first table, and passes the rows to DataTableHelper with the
 * caller's language and the paging arguments.
 */
#region Imports

using Evsano.Framework.Security;
using CommandCenter.API.Definition;
using CommandCenter.API.Definition.Statistics;
using CommandCenter.WebAPI.Converters;
using CommandCenter.WebAPI.Filters;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Http.Description;
using Torrira.Business.Dashboard;
using Torrira.Data;

#endregion

namespace CommandCenter.WebAPI.Controllers.Statistics
{
    [ApiExplorerSettingsAttribute(IgnoreApi = true)]
    public class StatisticsCAPIInterviewersController : BaseApiController
    {
        [HttpResponseContentType(typeof(IEnumerable<StatisticsCAPIInterviewer>))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Get(int? offset = null, int? limit = null, string sort = null, string search = null)
        {
            IEnumerable<StatisticsCAPIInterviewer> statisticsCAPIInterviewers = Enumerable.Empty<StatisticsCAPIInterviewer>();
            var data = DashboardManager.GetDataForCapiInterviewerDashboard(CurrentIdentity.DirectoryServerClient, CurrentIdentity.TimeZone);

            // A null DataSet or one with no tables leaves the empty sequence in place, so the
            // response is an empty result rather than an error.
            if (data != null && data.Tables.Count > 0)
            {
                statisticsCAPIInterviewers = StatisticsCAPIInterviewersConverter.Convert(data.Tables[0]);
            }
            DataTableResult<StatisticsCAPIInterviewer> result = DataTableHelper.GetDataTableResult(statisticsCAPIInterviewers, CurrentIdentity.Language, offset, limit, sort, search, UseCache: true);
            return Request.CreateResponse(result);
        }
    }
}
