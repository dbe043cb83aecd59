/*
 * Returns the caller's own directory-server account as a User object. It reads the account by the
 * identity's DSUserId and adds context data held on CurrentIdentity. The endpoint is hidden from
 * API description and requires the Client security role.
 */
using CommandCenter.API.Definition.Users;
using CommandCenter.WebAPI.Filters;
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;

namespace CommandCenter.WebAPI.Controllers.Users
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class CurrentUserController : BaseApiController
    {
        [HttpResponseContentType(typeof(User))]
        [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
        public System.Net.Http.HttpResponseMessage Get()
        {
            // The signed DSUserId is cast to uint for the lookup, and the result is cast to
            // VxUser, so any other return type from GetUser throws here.
            var user = (DirectoryServer.VxUser)CurrentIdentity.DirectoryServerClient.GetUser((uint)CurrentIdentity.DSUserId);

            User result = null;

            // When no user is found, result stays null and the response is still 200 OK with a
            // null body, not 404.
            if (user != null)
            {
                // ContextId and Context come from the identity, not the directory record. The time
                // zone is converted through APIHelper, and Locked is true only when AccountLock
                // equals 1. A new reporting token is built from the identity and the user on every
                // call.
                result = new User
                {
                    Id = (int)user.ID,
                    ParentId = (int)user.ParentID,
                    ContextId = CurrentIdentity.DSContextId,
                    Context = CurrentIdentity.Context,
                    UserName = user.UserName,
                    Firstname = user.FirstName,
                    Lastname = user.LastName,
                    Title = user.Title,
                    Description = user.Description,
                    Email = user.EmailAddress,
                    Language = user.Language,
                    TimeZoneName = APIHelper.ConvertToA4STimeZone(user.TimeZone),
                    Active = user.Status == DirectoryServer.DirectoryServerClient.ObjectStatus.Active,
                    MustChangePassword = Convert.ToBoolean(user.MustChangePsw),
                    RemoteAgentPhoneNumber = user.RemoteAgentPhoneNumber,
                    DefaultAudioMonitoringProject = Convert.ToInt32(user.PreferedSupervisorProjectId),
                    IsSystemUser = Torrira.USM.Business.USMUser.IsSystemUser((long)user.USMId),
                    Locked = user.AccountLock == 1,
                    ReportingToken = SecurityHelper.BuildExchangeAuthenticationString(CurrentIdentity, user),
                };
            }

            return this.Request.CreateResponse(HttpStatusCode.OK, result);
        }
    }
}
