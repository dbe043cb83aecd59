/*
 * Fixes Message at construction to the raw LastLoginAttempt resource text, without string.Format,
 * and records the username.
 */
using System;

namespace Evsano.API.Exceptions
{
    public class InvalidLoginException : Exception
    {
        public string Username { get; private set; }

        public InvalidLoginException(string username) : base(Resources.Exceptions.LastLoginAttempt)
        {
            this.Username = username;
        }
    }
}
