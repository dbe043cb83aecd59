/*
 * Lists every user of the working company and creates new users in the directory. Listing starts
 * at the company's top users placeholder group and reads the ID of each user item below it. It
 * then fetches each user separately and converts it with UserConverter. Creation makes the
 * directory user inside a group, copies the profile fields from the request onto the stored user,
 * sets its item state to match Active, and saves.
 */
using Evsano.Framework.Security;
using CommandCenter.API.Definition.Users;
using CommandCenter.WebAPI.Converters.Users;
using CommandCenter.WebAPI.Filters;
using DirectoryServer;
using System;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;

namespace CommandCenter.WebAPI.Controllers.Users
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class UsersController : BaseApiController
    {
        /// <summary>
        /// Gets all users
        /// </summary>
        /// <returns>All users</returns>
        [HttpResponseContentType(typeof(CommandCenter.API.Definition.Users.User))]
        [AuthorizeSecurityRole(SecurityRole.Client, SecurityRole.System)]
        public HttpResponseMessage Get()
        {
            var top = CurrentIdentity.DirectoryServerClient
                .GetTopGroupWithKindForWorkingCompany(DirSrvCDLL.KIND_PLACE_HOLDER_USERS);

            // Each row triggers its own GetUser call, so the number of directory calls grows with
            // the number of users.
            var users = CurrentIdentity.DirectoryServerClient
                .GetDataListFromItemID(top, VxItemType.TYPE_USER, 0, true)
                .Datatable
                .AsEnumerable()
                .Select(row => row.Field<uint>("ID"))
                .Select(userId => new { userId, user = CurrentIdentity.DirectoryServerClient.GetUser(userId) })
                .Select(a => UserConverter.Convert((VxUser)a.user))
                .ToArray();

            return Request.CreateResponse(HttpStatusCode.OK, users);
        }

        /// <summary>
        /// Creates a user
        /// </summary>
        /// <param name="user">User to add</param>
        /// <returns>User created</returns>
        [HttpResponseContentType(typeof(CommandCenter.API.Definition.Users.User))]
        [AuthorizeSecurityRole(SecurityRole.Client, SecurityRole.System)]
        public HttpResponseMessage Post(CommandCenter.API.Definition.Users.User user)
        {
            var groupId = (uint)user.ParentId;
            // A ParentId of 0 means no group was given, and the user goes into the company group
            // whose Name matches the reserved name. If no such row exists, groupId stays 0 and
            // CreateUser receives 0.
            if (groupId == 0)
            {
                // Assign to default user group
                var groups = CurrentIdentity.DirectoryServerClient.GetUserGroups(CurrentIdentity.DirectoryServerClient.WorkingCompanyId);
                var rows = groups.GetDataTable().Select(@"[Name]='_Reserved_Torrira_Users_PG_1963_'");
                if (rows.Length > 0)
                {
                    groupId = Convert.ToUInt32(rows[0]["ID"]);
                }
            }

            // The user name is trimmed before creation. The new directory id becomes user.Id,
            // which is used in the response body and the Location header.
            user.Id = (int)CurrentIdentity.DirectoryServerClient.CreateUser(groupId, user.UserName.Trim());

            var vxUser = (VxUser)CurrentIdentity.DirectoryServerClient.GetUser((uint)user.Id);   // FOGBUGZ 13269: Required to convert from IVxUser to VxUser
            if (vxUser != null)
            {
                var timeZone = APIHelper.ConvertToCCTimeZone(user.TimeZoneName);
                // The state is read before any change, so SetItemState is called only when it
                // differs; for example, Active true on a stopped user moves it to VXD_ITEM_ACTIVE.
                var currentState = CurrentIdentity.DirectoryServerClient.GetItemState(vxUser.UserDescriptionId);

                vxUser.FirstName = user.Firstname;
                vxUser.LastName = user.Lastname;
                vxUser.Title = user.Title;
                vxUser.Description = user.Description;
                vxUser.EmailAddress = user.Email;
                // The password arrives encrypted and is decrypted before it is stored. Boolean
                // flags become bytes through Convert.ToByte, true as 1 and false as 0.
                vxUser.Password = Encrypter.Decrypt(user.Password);
                vxUser.Language = user.Language;
                vxUser.TimeZone = timeZone;
                vxUser.MustChangePsw = Convert.ToByte(user.MustChangePassword);
                vxUser.NeverExpirePsw = Convert.ToByte(user.PasswordNeverExpires);
                vxUser.RemoteAgentPhoneNumber = user.RemoteAgentPhoneNumber;
                vxUser.PreferedSupervisorProjectId = Convert.ToUInt32(user.DefaultAudioMonitoringProject);
                vxUser.Trusted = Convert.ToByte(user.Trusted);
                vxUser.LDAPdomain = user.Domain;

                if (user.Active && currentState != DirSrvCDLL.ItemState.VXD_ITEM_ACTIVE)
                {
                    CurrentIdentity.DirectoryServerClient.SetItemState(vxUser.UserDescriptionId, DirSrvCDLL.ItemState.VXD_ITEM_ACTIVE);
                }
                else if (!user.Active && currentState != DirSrvCDLL.ItemState.VXD_ITEM_STOP)
                {
                    CurrentIdentity.DirectoryServerClient.SetItemState(vxUser.UserDescriptionId, DirSrvCDLL.ItemState.VXD_ITEM_STOP);
                }

                // Save runs after any state change. If GetUser returns null, no profile fields are
                // applied, yet 201 is still returned.
                vxUser.Save();
            }

            var response = Request.CreateResponse(HttpStatusCode.Created, user);

            // As with roles, the UserApi route link is resolved against the request URI to form an
            // absolute Location.
            var userUrl = Url.Link("UserApi", new { id = user.Id });
            response.Headers.Location = new Uri(Request.RequestUri, userUrl);

            return response;
        }
    }
}
