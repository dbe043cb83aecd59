/*
 * Carries no data; Message always returns the fixed FolderDoesNotExist resource string.
 */
using System;

namespace Evsano.API.Exceptions
{
    public class FolderDoesNotExistException : ApplicationException
    {
        public override string Message
        {
            get
            {
                return Resources.Exceptions.FolderDoesNotExist;
            }
        }
    }
}
