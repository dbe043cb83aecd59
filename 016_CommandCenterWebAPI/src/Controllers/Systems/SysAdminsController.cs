/*
 * Lists and creates system administrator users, all kept under the base item that
 * GetBaseItemId(6u) returns. Listing reads the IDs under that item, loads each user from the
 * directory server and converts it. Creation makes the user there, then fills in its details
 * through UserHelper.Update.
 */
using CommandCenter.API.Definition.Users;
using CommandCenter.WebAPI.Converters.Users;
using DirectoryServer;
using System.Collections.Generic;
using System.Data;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using CommandCenter.WebAPI.Filters;
using Evsano.Framework.Security;
using System.Web.Http.Description;

namespace CommandCenter.WebAPI.Controllers.Systems
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class SysAdminsController : BaseApiController
    {
        [HttpResponseContentType(typeof(IEnumerable<User>))]
        [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
        public HttpResponseMessage Get(int type = 0, int? offset = null, int? limit = null,
            string sort = null, string search = null, string filter = null)
        {
            var dsc = CurrentIdentity.DirectoryServerClient;
            // Each listed ID costs one GetUser call. The LINQ chain is deferred, so these lookups
            // run only when the sequence is enumerated.
            var sysAdmins = dsc.GetDataListFromItemID(dsc.GetBaseItemId(6u), 4u, 0u, false, 0u)
                .Datatable.AsEnumerable().Select(row => row.Field<uint>("ID"))
                .Select(userId => new {userId, user = (IVxUser)dsc.GetUser(userId)})
                .Select(a => (User)UserConverter.Convert((VxUser)a.user));
            // Paging, sorting, search and filter are applied to the converted users in memory, not
            // in the directory query.
            return Request.CreateResponse(sysAdmins.GetDataTableResult(CurrentIdentity.Language, offset, limit, sort, search, filter, true));
          
        }

        [HttpResponseContentType(typeof(User))]
        [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
        public HttpResponseMessage Post(User user)
        {
            var parentId = CurrentIdentity.DirectoryServerClient.GetBaseItemId(6u);
            // CreateUser returns the new id, which must be set before Update so that the details
            // go to the user just created.
            user.Id = (int)CurrentIdentity.DirectoryServerClient.CreateUser(parentId, user.UserName);

            UserHelper.Update(CurrentIdentity.DirectoryServerClient, user.Id, user, true);

            var response = Request.CreateResponse(HttpStatusCode.Created, user);
            // The Location header is built from the UserApi route with the new id and resolved
            // against the request URI.
            string link = Url.Link("UserApi", new { user.Id });
            response.Headers.Location = new System.Uri(Request.RequestUri, link);
            return response;
        }
    }
}
