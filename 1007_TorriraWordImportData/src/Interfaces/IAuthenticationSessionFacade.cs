using System;

namespace Torrira.WordImport.Data.Interfaces
{
    public interface IAuthenticationSessionFacade
    {
        /// <summary>
        ///     Deletes an authentication session from sessions DB based on the token value
        /// </summary>
        /// <param name="token">the token linked to the session that's being deleted</param>
        void DeleteAuthenticationSession(Guid token);

        /// <summary>
        ///     Checks if the given authentication token is valid (exists) in session DB
        /// </summary>
        /// <param name="token">the token linked to the session that's being checked</param>
        /// <returns>a boolean value determining if the session for the given token is valid</returns>
        bool AuthenticationTokenIsValid(Guid token);
    }
}
