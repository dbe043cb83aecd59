/*
 * Message comes from global::Resources.ErrorMessages, which is a root-namespace lookup rather than
 * the Resources.Exceptions class used by the neighbouring exceptions.
 */
using System;

namespace Evsano.API.Exceptions
{
    public class InvalidDirectoryServerNameException : ApplicationException
    {
        public override string Message
        {
            get
            {
                return global::Resources.ErrorMessages.InvalidDirectoryServerName;
            }
        }
    }
}
