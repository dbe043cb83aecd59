/*
 * Returns the CAPI synchronization history of the given modules, optionally narrowed to a date
 * range. The quick-filter string is parsed into a period. If either bound is the empty date
 * sentinel, the unbounded query is used; otherwise the dated overload is used. Rows of the first
 * returned table become CAPISyncHistory items, which go to the shared table helper with the paging
 * and filter values.
 */
#region NameSpaceImports
using CommandCenter.API.Definition;
using CommandCenter.API.Definition.Projects;
using CommandCenter.API.Definition.Security;
using CommandCenter.WebAPI.Converters;
using CommandCenter.WebAPI.Filters;
using DirectoryServer.ProjectManagement;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Resources;
using System.Web.Http;
using System.Web.Http.Description;
using Torrira.Business.Dashboard;
using Torrira.Common.DateAndTime;
using Evsano.Framework.Security;
#endregion

namespace CommandCenter.WebAPI.Controllers.Diagnostics
{
    /// <summary> Returns the tablet synchronization history of project modules. </summary>

    [ApiExplorerSettings(IgnoreApi = true)]
    public class ProjectModuleCapiSyncHistoryController : BaseApiController
    {
        /// <summary> Gets the synchronization logs of the given modules, optionally within a period. </summary>

        [HttpResponseContentType(typeof(IEnumerable<CAPISyncHistory>))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Get(int projectId, string moduleId, int? offset = null,
            int? limit = null, string sort = null, string search = null,
            string filter = null, string qfilter = null)
        {
            // The quick filter is parsed using the current user's language, and its "period" entry
            // supplies the date bounds read next.
            var period = DataTableHelper.ParseQuickFilter(qfilter, CurrentIdentity.Language);
            DateTime startDate, endDate;
            period.GetDateInterval("period", out startDate, out endDate);
            DataSet logs;
            // A range needs both bounds. If either equals Tools.EmptyDateTime(), all logs of the
            // modules are requested, so a period with only a start date counts as no period.
            if (startDate == Tools.EmptyDateTime() || endDate == Tools.EmptyDateTime())
            {
                logs = DashboardManager.GetGlobalSyncLogsByModules(moduleId, DashboardManager.LogObjectType.CAPI, CurrentIdentity.TimeZone);
            }
            else
            {
                // The dated overload gets the bounds exactly as parsed, together with the user's
                // time zone.
                logs = DashboardManager.GetGlobalSyncLogsByModules(moduleId, DashboardManager.LogObjectType.CAPI, CurrentIdentity.TimeZone, startDate, endDate);
            }
            // The empty default covers a null data set or one without tables.
            IEnumerable<CAPISyncHistory> logCollection = Enumerable.Empty<CAPISyncHistory>();
            if (logs != null && logs.Tables.Count > 0)
            {
                // Only the first table is converted.
                logCollection = CAPISyncHistoryConverters.Convert(logs.Tables[0]);
            }
            // Only filter reaches the helper here; qfilter has already been used for the date
            // range.
            return Request.CreateResponse(DataTableHelper.GetDataTableResult(logCollection, CurrentIdentity.Language, 
                offset, limit, sort, search, filter));
        }
    }
}
