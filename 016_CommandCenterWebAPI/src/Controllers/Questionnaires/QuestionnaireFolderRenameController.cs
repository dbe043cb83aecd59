/*
 * Serves a directory folder's id, name and parent id to a client holding MODIFY permission on that
 * folder. The item is read straight from the caller's directory server client, and a missing item
 * or one with a blank name gives 404.
 */
using Evsano.Framework.Security;
using CommandCenter.API.Definition;
using CommandCenter.WebAPI.Filters;
using DirectoryServer;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace CommandCenter.WebAPI.Controllers.Questionnaires
{
    [System.Web.Http.Description.ApiExplorerSettings(IgnoreApi = true)]
    public class QuestionnaireFolderRenameController : BaseApiController
    {
        [HttpResponseContentType(typeof(Folder))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        [AuthorizeObject("folderId", "MODIFY")]
        public HttpResponseMessage Get(int folderId)
        {
            //Load
            var folder = CurrentIdentity.DirectoryServerClient.GetItem((uint)folderId);
            // A blank or whitespace name counts as a missing item, so both cases give the same
            // 404.
            if (folder == null || string.IsNullOrWhiteSpace(folder.Name))
            {
                return Request.CreateErrorResponse(HttpStatusCode.NotFound, "The folder does not exist.");
            }

            //Build
            var result = new Folder();
            result.Id = folderId;
            result.Name = folder.Name;
            // ParentID from the directory item is cast to int for the API model.
            result.ParentId = (int)folder.ParentID;

            //Return
            return Request.CreateResponse(HttpStatusCode.OK, result);
        }
    }
}
