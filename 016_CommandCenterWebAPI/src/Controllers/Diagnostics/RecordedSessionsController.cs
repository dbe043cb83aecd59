/*
 * Lists recorded sessions for the caller's working company, gated by the Client role and the
 * CAN_USE_MONITORING feature and hidden from API documentation. The sessions are loaded into a
 * RecordedSessionInfos collection for the caller's time zone, converted, and then paged, sorted
 * and filtered in memory.
 */
using CommandCenter.API.Definition.Statistics;
using CommandCenter.WebAPI.Converters;
using CommandCenter.WebAPI.Filters;
using CommandCenter.WebAPI.Helpers;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Web.Http.Description;
using Torrira.Common.Data;

namespace CommandCenter.WebAPI.Controllers.Diagnostics
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class RecordedSessionsController : BaseApiController
    {
        [HttpResponseContentType(typeof(IEnumerable<RecordedSession>))]
        [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
        [AuthorizeFeature("CAN_USE_MONITORING")]
        public HttpResponseMessage Get(int? offset = null, int? limit = null, string sort = null, string search = null, string filter = null)
        {
            IEnumerable<RecordedSession> recordedSessions = Enumerable.Empty<RecordedSession>();

            //Get Recorded Sessions
            RecordedSessionInfos recordedSessionInfos = new RecordedSessionInfos();
            // GetAll fills this collection in place, and the count check below relies on that.
            recordedSessionInfos.GetAll(CurrentIdentity.TimeZone, (int)CurrentIdentity.DirectoryServerClient.WorkingCompanyId);

            // With no rows, the empty sequence set above is returned.
            if(recordedSessionInfos != null && recordedSessionInfos.Count > 0)
            {
                recordedSessions = RecordedSessionsConverter.Convert(recordedSessionInfos);
            }

            return Request.CreateResponse(recordedSessions.GetDataTableResult(CurrentIdentity.Language, offset, limit, sort, search, filter));
        }
    }
}
