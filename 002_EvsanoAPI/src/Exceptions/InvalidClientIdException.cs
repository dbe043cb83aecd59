/*
 * Keeps a client id but does not override Message, so the framework's default text is used.
 */
using System;

namespace Evsano.API.Exceptions
{
    public class InvalidClientIdException : Exception
    {
        public int ClientId { get; set; }

        public InvalidClientIdException(int clientId)
        {
            ClientId = clientId;
        }
    }
}
