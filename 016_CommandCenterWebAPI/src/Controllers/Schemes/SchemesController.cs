using Evsano.Framework.Security;
using CommandCenter.API.Definition.Schemes;
using CommandCenter.WebAPI.Filters;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;

namespace CommandCenter.WebAPI.Controllers.Schemes
{
	/// <summary>
	/// Provides endpoint to fetch all the schemes.
	/// </summary>
	[ApiExplorerSettings(IgnoreApi = true)]
	public class SchemesController : BaseApiController
	{
		/// <summary>
		/// Returns all the schemes content.
		/// </summary>
		/// <returns></returns>
		[HttpResponseContentType(typeof(IEnumerable<Scheme>))]
		[AuthorizeSecurityRole(SecurityRole.Client)]
		public HttpResponseMessage Get()
		{
			// Only schemes visible to the caller's context and user are listed; the result is
			// materialized as an array before serialization.
			return Request.CreateResponse(HttpStatusCode.OK, SchemeHelper.GetSchemes(CurrentIdentity.DSContextId, CurrentIdentity.DSUserId).ToArray());
		}
	}
}
