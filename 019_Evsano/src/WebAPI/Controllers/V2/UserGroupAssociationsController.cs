/*
 * Declares a V2 controller under PlatformSynchronizerFilter that defines no actions of its own.
 */
using System.Net.Http;
using System.Web.Http.Description;
using Evsano.API.WebAPI.Definition;
using Evsano.API.WebAPI.Results;
using Evsano.Framework.Security;
using Evsano.WebAPI.Filters;

namespace Evsano.WebAPI.Controllers.V2 {
	[PlatformSynchronizerFilter]
	public class UserGroupAssociationsController : BaseApiController {
	}
}
