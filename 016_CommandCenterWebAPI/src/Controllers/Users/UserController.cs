/*
 * Reads, updates, activates or deactivates, and deletes a single directory user, addressed by id
 * through the caller's directory server client. Get maps the directory user onto the API user
 * shape, encrypting the stored password and converting the time zone. It adds a reporting token
 * only when the caller requests their own record. Put and Patch hand the work to UserHelper and
 * then invalidate the cached session user if callers changed their own account, so later requests
 * see the new values.
 */
using Evsano.Framework.Security;
using CommandCenter.WebAPI.Converters.Users;
using CommandCenter.WebAPI.Filters;
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using DirectoryServer;
using Torrira.USM.Business;

namespace CommandCenter.WebAPI.Controllers.Users
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class UserController : BaseApiController
    {
        /// <summary>
        /// Gets a user
        /// </summary>
        /// <param name="userId">User id</param>
        /// <returns>User</returns>
        [HttpResponseContentType(typeof(CommandCenter.API.Definition.Users.User))]
        [AuthorizeSecurityRole(SecurityRole.Client, SecurityRole.System)]
        public HttpResponseMessage Get(int userId)
        {
            // A missing user leaves apiUser null, and the response is still 200 with a null body.
            var user = (VxUser)CurrentIdentity.DirectoryServerClient.GetUser((uint)userId);     // FOGBUGZ 13269: Sometimes we need to convert from IVxUser to VxUser
            CommandCenter.API.Definition.Users.User apiUser = null;
            if (user != null)
            {
                // The password goes out through Encrypter.Encrypt, the counterpart of the
                // Encrypter.Decrypt applied when users are created. Active is true only for the
                // Active object status, and Locked only when AccountLock equals 1.
                apiUser = new CommandCenter.API.Definition.Users.User
                {
                    Id = (int)user.ID,
                    ParentId = (int)user.ParentID,
                    Context = user.LogInDomain,
                    UserName = user.UserName,
                    Firstname = user.FirstName,
                    Lastname = user.LastName,
                    Title = user.Title,
                    Description = user.Description,
                    Email = user.EmailAddress,
                    Password = Encrypter.Encrypt(user.Password),
                    Language = user.Language,
                    TimeZoneName = APIHelper.ConvertToA4STimeZone(user.TimeZone),
                    Active = user.Status == DirectoryServerClient.ObjectStatus.Active,
                    MustChangePassword = Convert.ToBoolean(user.MustChangePsw),
                    RemoteAgentPhoneNumber = user.RemoteAgentPhoneNumber,
                    DefaultAudioMonitoringProject = Convert.ToInt32(user.PreferedSupervisorProjectId),
                    IsSystemUser = USMUser.IsSystemUser(user.USMId),
                    Locked = user.AccountLock == 1,
                };

                // The token is built only when the requested id equals the caller's own directory
                // user id, so it is never returned for another user.
                if (CurrentIdentity.DSUserId == userId)
                {
                    apiUser.ReportingToken = SecurityHelper.BuildExchangeAuthenticationString(CurrentIdentity, user);
                }
            }

            return Request.CreateResponse(HttpStatusCode.OK, apiUser);
        }

        /// <summary>
        /// Updates a specific user
        /// </summary>
        /// <param name="userId">User id</param>
        /// <param name="user">User to update</param>
        /// <returns>User update</returns>
        [HttpResponseContentType(typeof(CommandCenter.API.Definition.Users.User))]
        [AuthorizeSecurityRole(SecurityRole.Client, SecurityRole.System)]
        public HttpResponseMessage Put(int userId, CommandCenter.API.Definition.Users.User user)
        {
            // The response echoes the request body rather than re-reading the stored user, so it
            // reflects what was sent, not what was saved.
            UserHelper.Update(CurrentIdentity.DirectoryServerClient, userId, user, false);
            // If an admin update this is own user, refresh VxUser in cache
            if (userId == CurrentIdentity.DSUserId)
            {
                CurrentIdentity.DirectoryServerClient.InvalidateCurrentSessionUser();
            }

            return Request.CreateResponse(HttpStatusCode.OK, user);
        }

        /// <summary>
        /// Partially Updates a specific user
        /// </summary>
        /// <param name="userId">User id</param>
        /// <param name="user">User to update</param>
        /// <returns>User update</returns>
        [HttpResponseContentType(typeof(CommandCenter.API.Definition.Users.User))]
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Patch(int userId, CommandCenter.API.Definition.Users.User user)
        {
            // Only the active flag is applied here; every other field in the body is ignored,
            // though the whole body is echoed back.
            UserHelper.UpdateStatus(CurrentIdentity.DirectoryServerClient, userId, user.Active);
            // If a user perform an update on his own profile, refresh VxUser in cache
            if (userId == CurrentIdentity.DSUserId)
            {
                CurrentIdentity.DirectoryServerClient.InvalidateCurrentSessionUser();
            }

            return Request.CreateResponse(HttpStatusCode.OK, user);
        }

        /// <summary>
        /// Deletes a specific user
        /// </summary>
        /// <param name="userId">User id</param>
        /// <returns>No content</returns>
        [AuthorizeSecurityRole(SecurityRole.Client)]
        public HttpResponseMessage Delete(int userId)
        {
            // Only an existing item that has a parent and is of user item type is deleted; a group
            // id or an unknown id returns 404.
            var item = CurrentIdentity.DirectoryServerClient.GetItem((uint)userId);
            if (item != null && item.ParentID > 0 && item.ItemDescription.ItemType == (long)DirSrvCDLL.VXD_ITEM_USER)
            {
                // Delete
                CurrentIdentity.DirectoryServerClient.DeleteItem(item.ID, true);
                return Request.CreateResponse(HttpStatusCode.OK);
            }

            return Request.CreateResponse(HttpStatusCode.NotFound);
        }
    }
}
