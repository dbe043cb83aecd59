using Evsano.Framework.Security;
using System.Web;
using System.Web.Http;

namespace CommandCenter.WebAPI.Controllers
{
    /// <summary>
    /// Base of the Command Center controllers: CurrentIdentity is the identity that the
    /// authentication handler's principal carries (AuthenticatedIdentity, or SystemIdentity for
    /// system routes); null on anonymous routes. productName is the product the role hierarchy (USM)
    /// names for the Command Center, as SecurityHelper names it. Logger is the controller's log.
    /// </summary>
    public abstract class BaseApiController : ApiController
    {
        protected const string productName = "Command Center";

        /// <summary>The controller's log (NLog, under the controller's type name).</summary>
        protected NLog.Logger Logger
        {
            get { return NLog.LogManager.GetLogger(GetType().FullName); }
        }

        public AuthenticatedIdentity CurrentIdentity
        {
            get { return (User ?? HttpContext.Current?.User)?.Identity as AuthenticatedIdentity; }
        }
    }
}
