/*
 * Reads and deletes a single questionnaire folder kept in the directory server, each call guarded
 * by the client role and a per-folder READ or DELETE object check. Get maps the directory item to
 * a Folder, or answers 404 when the item is missing or has a blank name; Delete forwards the id to
 * DeleteItem and answers 200.
 */
using System.Net;
using System.Net.Http;
using System.Web.Http.Description;
using Evsano.Framework.Security;
using CommandCenter.API.Definition;
using CommandCenter.WebAPI.Filters;
using DirectoryServer;

namespace CommandCenter.WebAPI.Controllers.Questionnaires
{
    //Not yet public
    [ApiExplorerSettings(IgnoreApi = true)]
    public class QuestionnaireFolderController : BaseApiController
    {
        /// <summary>
        /// Get a questionnaire specific folder
        /// </summary>
        /// <param name="folderId"></param>
        /// <returns></returns>
        [HttpResponseContentType(typeof(Folder))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        [AuthorizeObject("folderId", "READ")]
        public HttpResponseMessage Get(int folderId)
        {
            // The int id is cast to uint in an unchecked context, so a negative id wraps, for
            // example -1 becomes 4294967295, and is then looked up as that id.
            DirectoryItem folder = CurrentIdentity.DirectoryServerClient.GetItem((uint)folderId);
            // An item whose name is empty or whitespace is treated the same as a missing one and
            // gets the 404 below.
            if (folder == null || string.IsNullOrWhiteSpace(folder.Name))
            {
                return Request.CreateErrorResponse(HttpStatusCode.NotFound, "The folder does not exists");
            }
            var result = new Folder();
            result.Id = folderId;
            result.Name = folder.Name;
            // The directory's parent id is cast to int for the API model.
            result.ParentId = (int)folder.ParentID;

            return Request.CreateResponse(HttpStatusCode.OK, result);
        }

        /// <summary>
        /// Deletes a questionnaire specific folder
        /// </summary>
        /// <param name="folderId"></param>
        /// <returns></returns>
        [AuthorizeSecurityRole(SecurityRole.Client)]
        [AuthorizeObject("folderId", "DELETE")]
        public HttpResponseMessage Delete(int folderId)
        {
            // No existence check is made first; 200 is returned whenever DeleteItem returns
            // without throwing.
            CurrentIdentity.DirectoryServerClient.DeleteItem((uint)folderId, true);
            return Request.CreateResponse(HttpStatusCode.OK);
        }
    }
}
