/*
 * Returns the count of new unread messages for the current user as a bare integer. The directory
 * context ID goes through Convert.ToInt32 first, so a value that cannot be represented as an int
 * throws instead of yielding a count.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Web.Http;
using System.Web.Http.Description;
using CommandCenter.API.Definition;
using CommandCenter.API.Enums;
using CommandCenter.WebAPI.Filters;
using Torrira.Data;

namespace CommandCenter.WebAPI.Controllers.Messages
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class MessagesUnreadCountController : BaseApiController
    {
        [HttpResponseContentType(typeof(int))]
        [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
        public HttpResponseMessage Get()
        {
            var unreadCount = Torrira.Data.DataManager.MailData.GetNewUnReadMessageCount(Convert.ToInt32(CurrentIdentity.DSContextId), CurrentIdentity.DSUserId);
            return Request.CreateResponse(HttpStatusCode.OK, unreadCount);
        }
    }
}
