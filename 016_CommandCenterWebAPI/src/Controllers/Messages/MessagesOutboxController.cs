/*
 * Lists the current user's outbox messages with optional paging, sorting and searching, and sends
 * new messages. Post builds the 201 Created response from the posted body first and then sends the
 * message. The message ID returned by the send fills the named MessagesOutboxApi route used as the
 * Location header.
 */
using System;
using System.Collections.Generic;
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
	//use MessagingHelper
	[ApiExplorerSettings(IgnoreApi = true)]
	public class MessagesOutboxController : BaseApiController
	{
		[HttpResponseContentType(typeof(IEnumerable<Messaging>))]
		[AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
		public HttpResponseMessage Get(int? offset = null, int? limit = null, string sort = null, string search = null)
		{
			var message = MessagingHelper.GetMessages(MessageTypes.Outbox, sort, CurrentIdentity.DSContextId, CurrentIdentity.DSUserId);
			return Request.CreateResponse(DataTableHelper.GetDataTableResult(message, CurrentIdentity.Language, offset, limit, sort, search, null, true));
		}

		
        [AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
		public HttpResponseMessage Post([FromBody]Messaging messaging)
		{			
            var response = Request.CreateResponse(HttpStatusCode.Created, messaging);
			// The message is actually sent here, while the route values for the link are built.
			// The response body stays the posted object and is not re-read after sending.
			string uri = Url.Link("MessagesOutboxApi", new { messageId = MessagingHelper.SendMessage(messaging, CurrentIdentity.DSContextId, CurrentIdentity.DSUserId) });
			response.Headers.Location = new Uri(Request.RequestUri, uri);
			return response;
		}
    }
}
