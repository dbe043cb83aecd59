/*
 * Renames and deletes report folders, which the reporting store calls report groups, for callers
 * in the client security role. Each action first copies session data into the shared
 * DefaultSessionInformationProvider instance, then looks the group up by id. A missing group gives
 * 404; otherwise the store is changed and its cached report groups are cleared.
 */
using CommandCenter.WebAPI.Filters;

using DirectoryServer;
using Evsano.Framework.Security;
using System;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using System.Web.Http.Description;

using CommandCenter.API.Definition;
using CommandCenter.WebAPI.Controllers;
using Torrira.Data.Reporting;
namespace CommandCenter.WebAPI.Controllers.Reports
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class ReportFolderController : BaseApiController
    {
        [HttpResponseContentType(typeof(Folder))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Put(int folderId, Folder folder)
        {
            // The session must hold the directory client and the ticket, or the member accesses
            // below throw; a missing usmContextId becomes 0 through Convert.ToUInt64.
            VxUser directoryServerUser = (VxUser)((DirectoryServerClient)(HttpContext.Current.Session["DirectoryServerClient"])).GetSessionUser();
            AuthorizationTicket ticket = (AuthorizationTicket)HttpContext.Current.Session["Ticket"];
            // These assignments come before any reporting call, and the user's one language fills
            // both the data and the application language.
            DefaultSessionInformationProvider.GetInstance().Context = ticket.Context;
            DefaultSessionInformationProvider.GetInstance().ContextId = Convert.ToUInt64(HttpContext.Current.Session["usmContextId"]);
            DefaultSessionInformationProvider.GetInstance().DataLanguage = directoryServerUser.Language;
            DefaultSessionInformationProvider.GetInstance().ApplicationLanguage = directoryServerUser.Language;
            DefaultSessionInformationProvider.GetInstance().User = ticket.UserName;
            DefaultSessionInformationProvider.GetInstance().UserId = (ulong)ticket.UserId;

            // The group is fetched here only to test for existence and is fetched again when
            // updated.
            if ((Torrira.Data.Reporting.Manager.ReportGroups.GetReportGroup(folderId)) == null)
            {
                return Request.CreateResponse(HttpStatusCode.NotFound);
            }

            // Only the name from the body is applied; the body's other fields are ignored, though
            // the whole folder is echoed back with 200.
            Torrira.Data.Reporting.Manager.ReportGroups.GetReportGroup(folderId).Update(folder.Name);
            // Clearing the cache after the change keeps later reads from using the old group list.
            Torrira.Data.Reporting.Manager.ClearCachedReportGroups();
            return Request.CreateResponse(HttpStatusCode.OK, folder);
        }

        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Delete(int folderId)
        {
            VxUser directoryServerUser = (VxUser)((DirectoryServerClient)(HttpContext.Current.Session["DirectoryServerClient"])).GetSessionUser();
            AuthorizationTicket ticket = (AuthorizationTicket)HttpContext.Current.Session["Ticket"];
            DefaultSessionInformationProvider.GetInstance().Context = ticket.Context;
            DefaultSessionInformationProvider.GetInstance().ContextId = Convert.ToUInt64(HttpContext.Current.Session["usmContextId"]);
            DefaultSessionInformationProvider.GetInstance().DataLanguage = directoryServerUser.Language;
            DefaultSessionInformationProvider.GetInstance().ApplicationLanguage = directoryServerUser.Language;
            DefaultSessionInformationProvider.GetInstance().User = ticket.UserName;
            DefaultSessionInformationProvider.GetInstance().UserId = (ulong)ticket.UserId;

            // Same existence check as Put, so deleting an unknown id answers 404 instead of
            // calling Delete.
            if((Torrira.Data.Reporting.Manager.ReportGroups.GetReportGroup(folderId)) == null)
            {
                return Request.CreateResponse(HttpStatusCode.NotFound);
            }

            ((Torrira.Data.Reporting.Collection)Torrira.Data.Reporting.Manager.ReportGroups).Delete(folderId);
            Torrira.Data.Reporting.Manager.ClearCachedReportGroups();
            return Request.CreateResponse(HttpStatusCode.OK);
        }

    }
}
