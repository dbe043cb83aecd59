/*
 * Gets or deletes one message of the current user's inbox by its GUID, passing the Inbox message
 * type to the messaging helper for both. Delete answers 200 OK once the helper returns. The
 * controller is hidden from Web API explorer listings.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using CommandCenter.API.Definition;
using CommandCenter.API.Enums;
using CommandCenter.WebAPI.Filters;
using Torrira.Data;

namespace CommandCenter.WebAPI.Controllers.Messages
{
	//using MessagingHelper
	[ApiExplorerSettings(IgnoreApi = true)]
	public class MessageInboxController : BaseApiController
	{
		[HttpResponseContentType(typeof(Messaging))]
		[AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
		public HttpResponseMessage Get(Guid messageId)
		{
			var message = MessagingHelper.GetMessage(MessageTypes.Inbox, messageId);
			return Request.CreateResponse(HttpStatusCode.OK, message);
		}


		[AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
		public HttpResponseMessage Delete(Guid messageId)
		{

			MessagingHelper.DeleteMessage(MessageTypes.Inbox, messageId);
			return Request.CreateResponse(HttpStatusCode.OK);
		}
    }
}
