/*
 * Declares a controller hidden from the API explorer that holds two table-name constants,
 * "Stratum" and "Role", and defines no actions.
 */
using Evsano.Framework.Security;
using CommandCenter.API.Definition.Quotas;
using CommandCenter.WebAPI.Filters;
using Torrira.Data;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;

namespace CommandCenter.WebAPI.Controllers.Quotas
{
	[ApiExplorerSettings(IgnoreApi=true)]
	public class ProjectStratasCopyController : BaseApiController
	{		
		private const string TableNameStratum = "Stratum";
		private const string TableNameRoles = "Role";
	}
}
