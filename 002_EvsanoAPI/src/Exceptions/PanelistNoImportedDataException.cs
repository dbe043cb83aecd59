/*
 * Carries no data; Message always returns the fixed PanelistNoImportedData resource string.
 */
using System;

namespace Evsano.API.Exceptions
{
    public class PanelistNoImportedDataException : ApplicationException
    {
        public override string Message
        {
            get
            {
                return Resources.Exceptions.PanelistNoImportedData;
            }
        }
    }
}
