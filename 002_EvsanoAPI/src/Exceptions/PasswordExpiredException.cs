/*
 * Carries a username and a context, set only in the constructor, and leaves Message at the
 * framework default.
 */
using System;

namespace Evsano.API.Exceptions
{
    public class PasswordExpiredException : Exception
    {
        public string Username { get; private set; }
        public string Context { get; private set; }

        public PasswordExpiredException(string username, string context)
        {
            this.Username = username;
            this.Context = context;
        }
    }
}
