/*
 * Message is always the UserUnauthorized resource string. The System flag passed to the
 * constructor is stored but not included in the text.
 */
using System;

namespace Evsano.API.Exceptions
{
    public class UserUnauthorizedException : ApplicationException
    {
        public bool System { get; set; }

        public UserUnauthorizedException(bool system)
        {
            this.System = system;
        }

        public override string Message
        {
            get
            {
                return Resources.Exceptions.UserUnauthorized;
            }
        }
    }
}
