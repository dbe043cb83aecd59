/*
 * Lists the SQL servers known to the caller's directory server as a paged, sorted and filtered
 * grid result, and registers new ones. Post creates a directory entry by name under the SQL server
 * root, then writes the submitted settings into it.
 */
using CommandCenter.API.Definition.System;
using CommandCenter.WebAPI.Filters;
using Evsano.Framework.Security;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using Torrira.Task.BaseLib;
using CommandCenter.WebAPI.Converters;

namespace CommandCenter.WebAPI.Controllers.Systems
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class SqlServersController : BaseApiController
    {
        [HttpResponseContentType(typeof(IEnumerable<Server>))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Get(int type = 0, int? offset = null, int? limit = null, string sort = null, string search = null, string filter = null)
        {
            var sqlServers =SqlServerConverter.Convert(CurrentIdentity.DirectoryServerClient.GetSqlServers().GetDataTable());
            return Request.CreateResponse( sqlServers.GetDataTableResult( CurrentIdentity.Language, offset, limit, sort, search, filter));
        }
        
        [HttpResponseContentType(typeof(SqlServer))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Post(SqlServer sqlServer)
        {
            // A null or empty password is passed on unchanged; only non-empty values are
            // decrypted.
            if (!String.IsNullOrEmpty(sqlServer.Password))
            {
                sqlServer.Password = Encrypter.Decrypt(sqlServer.Password); // decrypt coming from frontend
            }

            // The entry is created first, and the id CreateSQLServer returns tells UpdateSqlServer
            // which entry to fill.
            SystemSettingsHelper.UpdateSqlServer(CurrentIdentity.DirectoryServerClient, CurrentIdentity.DirectoryServerClient.CreateSQLServer(SystemSettingsHelper.GetSqlServerRootId(), sqlServer.Name), sqlServer);

            // The response echoes the submitted object; no id from the creation is added to it.
            return Request.CreateResponse(HttpStatusCode.OK, sqlServer);
        }
    }
}
