/*
 * Declares a Guid session token lifecycle: create one for an Application with optional client and
 * user ids, check it, delete it.
 */
using Evsano.Framework;
using System;

namespace Evsano.API.Interfaces.Facades
{
    public interface IAuthenticationSessionFacade
    {
        Guid CreateAuthenticationSession(Application application, int? clientId = null, int? userId = null);

        bool AuthenticationTokenIsValid(Guid token);

        void DeleteAuthenticationSession(Guid token);
    }
}
