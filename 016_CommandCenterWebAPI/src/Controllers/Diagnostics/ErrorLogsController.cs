/*
 * Returns Acuity error log entries for a web space or a project, hidden from API documentation. A
 * project id is translated to its interviewer project id, at least one usable id must be given,
 * and the caller needs the matching USM permission. A 'period' quick filter sets the date window.
 * The first table of the error log data set is read, each error label is localised through the
 * resource manager, and paging, sorting, search and filter are applied in memory.
 */
using CommandCenter.API.Definition.Projects;
using CommandCenter.WebAPI.Filters;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using Evsano.Framework.Security;
using System.Data.SqlClient;
using System.Data.Common;
using Torrira.Data;
using Torrira.Data.ReportGenerator;
using Torrira.Service;
using Torrira.Common.DateAndTime;
using Torrira.Common.Logging;
using CommandCenter.WebAPI.Converters;
using CommandCenter.WebAPI.Converters.Projects;


namespace CommandCenter.WebAPI.Controllers.Diagnostics
{
    /// <summary>
    /// Controller for the Acuity error logs
    /// </summary>
    [ApiExplorerSettings(IgnoreApi = true)]
    public class ErrorLogsController : BaseApiController
    {
        [HttpResponseContentType(typeof(IEnumerable<ErrorLog>))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Get(int webSpaceId = 0, int projectId = 0, int? offset = null, int? limit = null, string sort = null, string search = null, string qfilter = null, string filter = null)
        {
            int iProjectId = 0;

            if (projectId > 0)
            {
                // The log data is keyed by interviewer project id, but permissions below are still
                // checked on the original projectId.
                iProjectId = (int)CurrentIdentity.DirectoryServerClient.GetInterviewerProjectId(projectId);
            }

            // Validate that at least one id was provided!
            if (webSpaceId == 0 && iProjectId == 0)
            {
                // Returned when no web space id is given and projectId is 0 or negative, or maps
                // to interviewer project 0.
                return Request.CreateResponse(HttpStatusCode.NotFound);
            }

            // Verify that the caller has the permission
            // First we check against the web store (USMPermissions of a web store item)
            // If not, then against the project (USMPermissions of a project)
            if ((webSpaceId > 0 && !SecurityHelper.HasUSMPermissionOnObject(CurrentIdentity, webSpaceId, "STORE_VIEW_LOG"))
                || (projectId > 0 && !SecurityHelper.HasUSMPermissionOnObject(CurrentIdentity, projectId, "USE_INTWEBPROJECTLOGS")))
            {
                // When both ids are given, both permissions are required.
                return Request.CreateResponse(HttpStatusCode.Forbidden);
            }

            DateTime fromDate, toDate;            
            var quickFilter = DataTableHelper.ParseQuickFilter(qfilter, CurrentIdentity.Language);
            // The two dates from the 'period' quick filter bound the log query.
            quickFilter.GetDateInterval("period", out fromDate, out toDate);

            // Paging by offset and limit is applied only after this call, in GetDataTableResult.
            var result = IntWebServerStatistics.GetErrorLog(0, webSpaceId, iProjectId, fromDate, toDate, CurrentIdentity.TimeZone, int.MaxValue, 0).Tables[0];
            var rmi = InternationalService.Instance.RessourceManagerInstance;

            // errorLabel is treated as a resource key and translated into the caller's language.
            // DateTime keeps the string the data layer returned.
            var data = result.Rows.OfType<DataRow>().Select(row => new ErrorLog
            {
                ServerName = row.Field<string>("servername"),
                ProjectName = row.Field<string>("projectname"),
                ErrorCode = row.Field<int>("errorCode"),
                ErrorLabel = rmi.GetResource(row.Field<string>("errorLabel"), CurrentIdentity.Language),
                DateTime = row.Field<string>("errorDateTime"),
                Description = row.Field<string>("description")
            });
            return Request.CreateResponse(data.GetDataTableResult(CurrentIdentity.Language, offset, limit, sort, search, filter));
        }
    }
}
