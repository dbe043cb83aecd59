/*
 * Carries no data; Message always returns the fixed InvalidFileFormat resource string.
 */
using System;

namespace Evsano.API.Exceptions
{
    public class InvalidFileFormatException : ApplicationException
    {
        public override string Message
        {
            get
            {
                return Resources.Exceptions.InvalidFileFormat;
            }
        }
    }
}
