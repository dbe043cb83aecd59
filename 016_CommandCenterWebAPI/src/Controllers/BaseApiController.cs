using Evsano.Framework.Security;
using System.Web;
using System.Web.Http;

namespace CommandCenter.WebAPI.Controllers
{
    /// <summary>
    /// Base of the Command Center controllers: CurrentIdentity is the identity that the
    /// authentication handler's principal carries (AuthenticatedIdentity, or SystemIdentity for
    /// system routes); null on anonymous routes. productName is the product the role hierarchy (USM)
    /// names for the Command Center, as SecurityHelper names it.
    /// </summary>
    public abstract class BaseApiController : ApiController
    {
        protected const string productName = "Command Center";

        public AuthenticatedIdentity CurrentIdentity
        {
            get { return (User ?? HttpContext.Current?.User)?.Identity as AuthenticatedIdentity; }
        }
    }
}
