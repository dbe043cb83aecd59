/*
 * Carries no data; Message always returns the fixed PanelistMissingRequiredFields resource string.
 */
using System;

namespace Evsano.API.Exceptions
{
    public class PanelistMissingRequiredFieldsException : ApplicationException
    {
        public override string Message
        {
            get
            {
                return Resources.Exceptions.PanelistMissingRequiredFields;
            }
        }
    }
}
