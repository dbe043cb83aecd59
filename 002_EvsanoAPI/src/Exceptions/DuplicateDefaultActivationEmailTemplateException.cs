/*
 * Carries no data; Message always returns the DuplicateDefaultActivationEmailTemplate resource
 * string in place of the base message.
 */
using System;

namespace Evsano.API.Exceptions
{
    public class DuplicateDefaultActivationEmailTemplateException : ApplicationException
    {
        public override string Message
        {
            get
            {
                return Resources.Exceptions.DuplicateDefaultActivationEmailTemplate;
            }
        }
    }
}
