using Evsano.Framework.Security;
using System.Web;
using System.Web.Http;

namespace Evsano.WebAPI.Controllers
{
    /// <summary>
    /// Base of the Evsano Web API controllers: CurrentIdentity is the identity of the principal that
    /// the authentication handler set for the request (its client, user and time zone); null on
    /// anonymous and system routes.
    /// </summary>
    public abstract class BaseApiController : ApiController
    {
        public AuthenticatedIdentity CurrentIdentity
        {
            get { return (User ?? HttpContext.Current?.User)?.Identity as AuthenticatedIdentity; }
        }
    }
}
