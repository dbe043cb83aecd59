/*
 * Carries no data; Message always returns the fixed FolderNotEmpty resource string.
 */
using System;

namespace Evsano.API.Exceptions
{
    public class FolderNotEmptyException : ApplicationException
    {
        public override string Message
        {
            get
            {
                return Resources.Exceptions.FolderNotEmpty;
            }
        }
    }
}
