/*
 * Reads and deletes a web space folder by its directory item id. Get answers 404 when no item
 * comes back or its name is blank. Otherwise it returns the folder's id, name, parent id and
 * status as a Folder.
 */
using System.Net;
using System.Net.Http;

using Evsano.Framework.Security;

using CommandCenter.API.Definition;
using CommandCenter.WebAPI.Filters;

namespace CommandCenter.WebAPI.Controllers.Webspaces
{
    public class WebSpaceFolderController : BaseApiController
    {
        // GET api/<controller>
        [HttpResponseContentType(typeof(Folder))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        [AuthorizeObject("folderId", "READ")]
        public HttpResponseMessage Get(int folderId)
        {
            var item = CurrentIdentity.DirectoryServerClient.GetItem((uint)folderId);
            if ((item == null) || string.IsNullOrWhiteSpace(item.Name))
            {
                return Request.CreateErrorResponse(HttpStatusCode.NotFound, "The folder does not exists");
            }

            var folder = new Folder();
            folder.Id = folderId;
            folder.Name = item.Name;
            folder.ParentId = (int)item.ParentID;
            folder.Status = (int)item.Status;

            return Request.CreateResponse(HttpStatusCode.OK, folder);
        }

        // DEL api/<controller>/5
        [AuthorizeSecurityRole(SecurityRole.Client)]
        [AuthorizeObject("folderId", "DELETE")]
        public HttpResponseMessage Delete(int folderId)
        {
            // Unlike the web space delete, this passes true as the second DeleteItem argument.
            CurrentIdentity.DirectoryServerClient.DeleteItem((uint)folderId, true);
            return Request.CreateResponse(HttpStatusCode.OK);
        }
    }
}
