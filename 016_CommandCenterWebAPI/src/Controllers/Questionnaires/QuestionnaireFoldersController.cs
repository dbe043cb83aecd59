/*
 * Lists the questionnaire folders under a parent folder from the directory server. A parentId of
 * 0, which is the default, is replaced with the top group the directory server returns for the
 * working company, and APIHelper.GetFolders does the listing with fixed type and kind filters.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using Evsano.Framework.Security;
using CommandCenter.API.Definition;
using CommandCenter.WebAPI.Filters;
using DirectoryServer;

namespace CommandCenter.WebAPI.Controllers.Questionnaires
{
    //Not yet public
    [ApiExplorerSettings(IgnoreApi = true)]
    public class QuestionnaireFoldersController : BaseApiController
    {
        /// <summary>
        /// Gets questionnaire folders
        /// </summary>
        /// <param name="parentId">optional, by default gets top-level folders</param>
        /// <returns></returns>
        [HttpResponseContentType(typeof(IEnumerable<Folder>))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Get(int parentId = 0)
        {
            // Zero is the marker for a top-level listing, so a folder with id 0 cannot be listed
            // directly.
            if (parentId == 0)
            {
                // The directory returns an unsigned id, cast to int to match parentId.
                parentId = (int)CurrentIdentity.DirectoryServerClient.GetTopGroupWithKindForWorkingCompany(11005u);
            }
            // Only the item type given in typeList is listed, and pageTypeList is passed as an
            // empty array.
            var folders = APIHelper.GetFolders(CurrentIdentity.DirectoryServerClient, parentId, typeList: new uint[] { 1u }, kind: 0, pageTypeList: new uint[0]);

            return Request.CreateResponse(HttpStatusCode.OK, folders);
        }
    }
}
