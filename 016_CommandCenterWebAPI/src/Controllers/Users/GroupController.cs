/*
 * Deletes a user group through the caller's directory server client, after checking that the
 * caller has either the CAN_USE_USM feature permission or DELETE permission on that group.
 */
using Evsano.Framework.Security;
using CommandCenter.WebAPI.Filters;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using DirectoryServer;

namespace CommandCenter.WebAPI.Controllers.Users
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class GroupController : BaseApiController
    {
        /// <summary>
        /// Deletes a specific user group
        /// </summary>
        /// <param name="groupId">User group id</param>
        /// <returns>No content</returns>
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Delete(int groupId)
        {
            // Either permission is enough; the request is refused with 403 only when both checks
            // fail.
            if (!SecurityHelper.HasPermissionOnFeature(CurrentIdentity, "CAN_USE_USM")
                && !SecurityHelper.HasPermissionOnObject(CurrentIdentity, groupId, "DELETE"))
            {
                return Request.CreateResponse(HttpStatusCode.Forbidden);
            }

            var item = CurrentIdentity.DirectoryServerClient.GetItem((uint)groupId);
            // Deletion happens only for an existing item that has a parent (ParentID above zero)
            // and whose type is user group, so a user id or an unknown id gets 404.
            if (item != null && item.ParentID > 0 && item.ItemDescription.ItemType == (long)VxItemType.TYPE_USERGROUP)
            {
                // Delete
                CurrentIdentity.DirectoryServerClient.DeleteItem(item.ID, true);
                return Request.CreateResponse(HttpStatusCode.OK);
            }

            return Request.CreateResponse(HttpStatusCode.NotFound);
        }
    }
}
