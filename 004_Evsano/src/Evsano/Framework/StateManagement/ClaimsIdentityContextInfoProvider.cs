/*
 * Supplies the current user id and client id by reading two claim types, chosen at construction,
 * from the claims identity of the current HTTP request.
 */
using Evsano.Framework.Extensions;
using System.Security.Claims;
using System.Web;
using Torrira.StateManagement;

namespace Evsano.Framework.StateManagement
{
    public class ClaimsIdentityContextInfoProvider : IContextInfoProvider
    {
        private readonly string userIdClaimType;
        private readonly string clientIdClaimType;
        public ClaimsIdentityContextInfoProvider(string userIdClaimType, string clientIdClaimType)
        {
            this.userIdClaimType = userIdClaimType;
            this.clientIdClaimType = clientIdClaimType;
        }

        public int UserId 
        { 
            get 
            { 
                // Outside a request, or when the identity is not a ClaimsIdentity, the id falls
                // back to 0. ClientId below follows the same rule.
                if ( HttpContext.Current != null )
                {
                    ClaimsIdentity identity = HttpContext.Current.User.Identity as ClaimsIdentity;
                    if ( identity != null )
                    {
                        // The value is read through the GetValue extension, using the claim type
                        // given to the constructor.
                        return identity.GetValue<int>(this.userIdClaimType);
                    }
                }

                return 0;
            } 
        }

        public int ClientId 
        { 
            get 
            {
                if ( HttpContext.Current != null )
                {
                    ClaimsIdentity identity = HttpContext.Current.User.Identity as ClaimsIdentity;
                    if ( identity != null )
                    {
                        return identity.GetValue<int>(this.clientIdClaimType);
                    }
                }

                return 0;
            } 
        }
    }
}
