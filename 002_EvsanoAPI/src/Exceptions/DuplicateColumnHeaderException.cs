/*
 * Replaces the base message with the fixed DuplicateColumnHeader resource text and carries no
 * other data.
 */
using System;

namespace Evsano.API.Exceptions
{
    public class DuplicateColumnHeaderException : ApplicationException
    {
        public override string Message
        {
            get
            {
                return Resources.Exceptions.DuplicateColumnHeader;
            }
        }
    }
}
