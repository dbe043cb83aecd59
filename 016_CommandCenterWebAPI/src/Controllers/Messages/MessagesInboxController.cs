/*
 * Lists the current user's inbox messages within the user's directory context, then applies
 * optional paging, sorting and searching through the shared data-table helper. The sort value goes
 * to both the messaging helper and the data-table helper, and no filter value is passed.
 */
using System.Collections.Generic;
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
	public class MessagesInboxController : BaseApiController
	{
		[HttpResponseContentType(typeof(IEnumerable<Messaging>))]
		[AuthorizeSecurityRole(Evsano.Framework.Security.SecurityRole.Client)]
		public HttpResponseMessage Get(int? offset = null, int? limit = null, string sort = null, string search = null)
		{
			var message = MessagingHelper.GetMessages(MessageTypes.Inbox, sort, CurrentIdentity.DSContextId, CurrentIdentity.DSUserId);
			return Request.CreateResponse(DataTableHelper.GetDataTableResult(message, CurrentIdentity.Language, offset, limit, sort, search, null, true));
		}
	}
}
