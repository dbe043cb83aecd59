/*
 * Reads, updates and deletes one SQL server entry for client-role callers. Get and Delete call
 * Convert(false), while Put calls Convert(true) only to read the stored password. Delete refuses
 * with 403 while projects are still associated with the server.
 */
using System.Net;
using System.Net.Http;
using System.Web.Http;
using CommandCenter.API.Definition.System;
using CommandCenter.WebAPI.Converters;
using CommandCenter.WebAPI.Filters;
using Evsano.Framework.Security;
using System.Collections.Generic;
using System.Web.Http.Description;

namespace CommandCenter.WebAPI.Controllers.Systems
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class SqlServerController : BaseApiController
    {
        [HttpResponseContentType(typeof(IEnumerable<Server>))]
        [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
        public HttpResponseMessage Get(int serverId)
        {
            var srv = CurrentIdentity.DirectoryServerClient.GetServerById((uint)serverId);
            return Request.CreateResponse(HttpStatusCode.OK, srv.Convert(false));
        }

        [HttpResponseContentType(typeof(SqlServer))]
        [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
        public HttpResponseMessage Put(int serverId, SqlServer sqlServer)
        {
            // The incoming password is decrypted first. A blank result keeps the stored password
            // instead of overwriting it with empty text.
            var decrptedPass = Encrypter.Decrypt(sqlServer.Password);
            if (!string.IsNullOrWhiteSpace(decrptedPass))
            {
                sqlServer.Password = decrptedPass;
            }
            else
            {
                var server = CurrentIdentity.DirectoryServerClient.GetServerById((uint)serverId);
                var expectedServer = server.Convert(true);
                sqlServer.Password = expectedServer.Password;
            }
            // SystemSettingsHelper receives the id taken from the body object, and the response
            // echoes the object after its password was set.
            SystemSettingsHelper.UpdateSqlServer(CurrentIdentity.DirectoryServerClient, (uint)sqlServer.Id, sqlServer);
            return Request.CreateResponse(HttpStatusCode.OK, sqlServer);
        }

        [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
        public HttpResponseMessage Delete(int serverId)
        {
            var server = CurrentIdentity.DirectoryServerClient.GetServerById((uint)serverId);
            var expectedServer = server.Convert(false);

            HttpResponseMessage result = null;
            // A null AssociatedProjectCount counts as no projects, so the item is deleted. Any
            // positive count yields 403 and nothing is deleted.
            if (expectedServer.AssociatedProjectCount != null && expectedServer.AssociatedProjectCount > 0)
            {
                result = Request.CreateResponse(HttpStatusCode.Forbidden);
            }
            else
            {
                // The id is taken from the converted server, and false is passed to DeleteItem as
                // it stands.
                CurrentIdentity.DirectoryServerClient.DeleteItem((uint)expectedServer.Id, false);
                result = Request.CreateResponse(HttpStatusCode.OK);
            }
            return result;
        }
    }
}
