/*
 * Both constructors use the PermissionDenied resource as the message; the second also keeps the
 * given exception as InnerException.
 */
using System;

namespace Evsano.API.Exceptions
{
    public class PermissionDeniedException : ApplicationException
    {
        public PermissionDeniedException() : base(Resources.Exceptions.PermissionDenied)
        {
        }

        public PermissionDeniedException(Exception innerException) : base(Resources.Exceptions.PermissionDenied, innerException)
        {
        }
    }
}
