/*
 * Returns CAWI session log rows for a web space or a project, hidden from API documentation. A
 * project id is first mapped to its interviewer project id, the caller must supply at least one
 * usable id and hold the matching USM permission, and a 'period' quick filter sets the date
 * window. A parameterised SQL batch on the system database loads the matching rows, which are
 * mapped to CawiSession objects and then paged, sorted and filtered in memory.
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
using Torrira.Service;
using Evsano.Framework.Security;
using Torrira.Data;
using Torrira.Common.DateAndTime;
using System.Data.SqlClient;
using CommandCenter.API.Definition.Statistics;


namespace CommandCenter.WebAPI.Controllers.Diagnostics
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class CawiSessionsController : BaseApiController
    {
        [HttpResponseContentType(typeof(IEnumerable<StatisticsProject>))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Get(int webSpaceId = 0, int projectId = 0, int? offset = null, int? limit = null, string sort = null, string search = null, string qfilter = null, string filter = null)
        {
            int iProjectId = 0;

            if (projectId > 0)
            {
                // The log table is queried by interviewer project id, so the project id is
                // translated first; the permission check below still uses the original projectId.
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
            // The query treats a date equal to Tools.EmptyDateTime() as no bound on that side.
            quickFilter.GetDateInterval("period", out fromDate, out toDate);

            // Each condition is skipped when its parameter is 0 or the empty date. For a field
            // project, rows whose project has an InterviewerProjectId page value equal to
            // @projectId also match. Day-level datediff makes both ends inclusive by calendar day.
            // Test-mode rows show a resource token instead of the record number, and dates become
            // style 120 text.
            string query = $@"declare @isField bit			
                select @isField=dbo.ProjectIsField(@projectId)
                select logid,serverId,
                (select name from tblobjects where k_id=serverid) as servername,
                (select name from tblobjects where k_id=projectId) as projectname,
                ipAddress,
                case when testMode=1 then '##Global_Test##' else recordNo end as recordNo,
                resultCode,
                lastQ,
                convert(varchar,loginDateTime,120) as loginDateTime,
                convert(varchar,case when logoutDateTime > 0 then logoutDateTime else null end ,120) as logoutDateTime
                into #logTable from CAWISessionLog
                where 
                (@serverid=0 or serverid=@serverid) 
                and 
                (@projectId=0 or projectId=@projectId or (@isField=1 and projectId in (select k_id from tblpages where Name='InterviewerProjectId' and staticvalue=cast(@projectId as varchar))))
                and 
                (@fromDate = @emptyDate or datediff (dd,@fromDate,loginDateTime) >=0 )
                and
                (@toDate = @emptyDate or datediff (dd, @toDate ,logoutDateTime) <=0 )
                and 
                (@webSpaceId = 0 or projectId in (select k_id  from tblpages where name = 'WebStoreId' and staticvalue = cast(@webSpaceId as varchar(10))
                ) ) SELECT * from #logtable;   drop table #logtable"
            ;
            var dt = new DataTable();
            using (SqlConnection conn = Torrira.Service.ProviderFactory.Instance.GetSystemDBConnection() as SqlConnection)
            {
                conn.Open();
                using (SqlCommand cmd = new SqlCommand(query, conn))
                {
                    // Because @serverId is fixed at 0, the server condition in the query never
                    // narrows the result.
                    cmd.Parameters.AddWithValue("@serverId", 0);
                    cmd.Parameters.AddWithValue("@webSpaceId", webSpaceId);
                    cmd.Parameters.AddWithValue("@fromDate", fromDate);
                    cmd.Parameters.AddWithValue("@toDate", toDate);
                    cmd.Parameters.AddWithValue("@emptyDate", Tools.EmptyDateTime());
                    cmd.Parameters.AddWithValue("@projectId", iProjectId);

                    // DataTable.Load reads all rows before the connection closes, so the
                    // projection below works on in-memory data.
                    SqlDataReader reader = cmd.ExecuteReader();
                    dt.Load(reader);

                }
                conn.Close();
            }

            // The style 120 strings are parsed back to DateTime; a null logout text, produced when
            // the stored logout time is not after zero, becomes a null LogoutTime.
            IEnumerable<CawiSession> sessions = dt.Rows.OfType<DataRow>().Select(row => new CawiSession
            {
                ServerName = row.Field<string>("servername"),
                ProjectName = row.Field<string>("projectname"),
                IPAddress = row.Field<string>("ipAddress"),
                RecordNo = row.Field<string>("recordNo"),
                ResultCode = row.Field<string>("resultCode"),
                LastQuestion = row.Field<string>("lastQ"),
                LoginTime = DateTime.Parse(row.Field<string>("loginDateTime")),
                LogoutTime = !string.IsNullOrWhiteSpace(row.Field<string>("logoutDateTime")) ? DateTime.Parse(row.Field<string>("logoutDateTime")) : (DateTime?)null
            });
            // Paging happens only after every matching row is loaded, so offset and limit do not
            // reduce the database work.
            return Request.CreateResponse(sessions.GetDataTableResult(CurrentIdentity.Language, offset, limit, sort, search, filter));
        }
    }
}
