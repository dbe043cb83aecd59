/*
 * Exposes one interviewer's tablet synchronization log. GET loads the CAPI log rows for that
 * interviewer, converts the first table to CAPISyncHistory entries and passes them to the shared
 * table helper with offset, limit, sort, search and filter. DELETE clears the same interviewer's
 * logs. Both actions hand the numeric interviewer id to the dashboard manager as a string.
 */
#region NameSpaceImports
using CommandCenter.API.Definition;
using CommandCenter.API.Definition.Projects;
using CommandCenter.API.Definition.Security;
using CommandCenter.WebAPI.Converters;
using CommandCenter.WebAPI.Filters;
using DirectoryServer.ProjectManagement;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using Torrira.Business.Dashboard;
using Evsano.Framework.Security;
#endregion

namespace CommandCenter.WebAPI.Controllers.Diagnostics
{

    /// <summary> Returns and clears the tablet synchronization logs of an interviewer. </summary>

    [ApiExplorerSettings(IgnoreApi = true)]
    public class CapiInterviewersSyncLogsController : BaseApiController
    {
        /// <summary> Gets the synchronization logs of the given interviewer. </summary>

        [HttpResponseContentType(typeof(IEnumerable<CAPISyncHistory>))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Get(int interviewerId, int? offset = null,
            int? limit = null, string sort = null, string search = null, string filter = null)
        {
            // The log object type is fixed to CAPI, and the current user's time zone goes with the
            // request.
            DataSet logs = DashboardManager.GetGlobalSyncLogsByAgents(interviewerId.ToString(), DashboardManager.LogObjectType.CAPI, CurrentIdentity.TimeZone);
            // Starts empty so that a null data set, or one with no tables, still yields an empty
            // table result instead of an exception.
            IEnumerable<CAPISyncHistory> logCollection = Enumerable.Empty<CAPISyncHistory>();
            if (logs != null && logs.Tables.Count > 0)
            {
                // Only the first table is converted; any further tables in the set are ignored.
                logCollection = CAPISyncHistoryConverters.Convert(logs.Tables[0]);
            }
            return Request.CreateResponse(DataTableHelper.GetDataTableResult(logCollection, CurrentIdentity.Language, 
                offset, limit, sort, search, filter));
        }

        /// <summary> Clears the synchronization logs of the given interviewer. </summary>
        public HttpResponseMessage Delete(int interviewerId)
        {
            // The id is sent as text, as in GET.
            DashboardManager.ClearSynchLogsByAgents(interviewerId.ToString());
            // The response is a bare 200 with no content.
            return Request.CreateResponse(HttpStatusCode.OK);
        }

    }
}
