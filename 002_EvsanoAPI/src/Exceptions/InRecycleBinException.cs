/*
 * Carries no data; Message always returns the fixed ItemInRecycleBin resource string.
 */
using System;

namespace Evsano.API.Exceptions
{
    public class InRecycleBinException : ApplicationException
    {
        public override string Message
        {
            get
            {
                return Resources.Exceptions.ItemInRecycleBin;
            }
        }
    }
}
