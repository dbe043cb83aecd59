/*
 * Lists the web spaces in a folder, using the working company's top group when no folder is given.
 * Each row of the folder's web store table is paired with a full web store lookup, and the two are
 * merged into a WebSpace. Offset, limit, sort, search and filter are passed to GetDataTableResult.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Http;

using Evsano.Framework.Security;

using CommandCenter.API.Definition;
using CommandCenter.WebAPI.Filters;

using DirectoryServer;

namespace CommandCenter.WebAPI.Controllers.Webspaces
{
    public class WebSpacesController : BaseApiController
    {
        // GET api/<controller>
        [HttpResponseContentType(typeof(IEnumerable<WebSpace>))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Get(int folderId = 0, int? offset = null, int? limit = null, string sort = null, string search = null, string filter = null)
        {
            if (folderId == 0)
            {
                // Kind 11003 is looked up only when no folder was given. If this lookup also gives
                // 0, the request is refused with 403.
                folderId = (int)CurrentIdentity.DirectoryServerClient.GetTopGroupWithKindForWorkingCompany(11003);
            }
            if (folderId == 0)
            {
                return Request.CreateResponse(HttpStatusCode.Forbidden);
            }

            var webSpaces =
                CurrentIdentity.DirectoryServerClient
                    .GetWebStores((uint)folderId)
                    .GetDataTable()
                    .Rows.Cast<DataRow>()
                    .Select(row => new {row, webStore = CurrentIdentity.DirectoryServerClient.GetWebStore(row.Field<uint>("ID"))})
                    .Select(a => new WebSpace
                        {
                            Id = (int)a.webStore.ID,
                            Name = a.row.Field<string>("Name"),
                            Status = a.row.Field<int>("Status"),
                            WebServerId = (int)a.webStore.WebServerID,
                            WebServerNo = ((VxWebStore)a.webStore).WebServerNo,
                            WebServerName = a.webStore.WebServerName,
                            FolderId = (int)a.webStore.ParentID,
                            FolderName = CurrentIdentity.DirectoryServerClient.GetItem(a.webStore.ParentID).Name
                        });

            return Request.CreateResponse(webSpaces.GetDataTableResult(CurrentIdentity.Language, offset, limit, sort, search, filter, true));
        }
    }
}
