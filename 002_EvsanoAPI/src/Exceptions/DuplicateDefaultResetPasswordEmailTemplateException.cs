/*
 * Carries no data; Message always returns the DuplicateDefaultResetPasswordEmailTemplate resource
 * string in place of the base message.
 */
using System;

namespace Evsano.API.Exceptions
{
    public class DuplicateDefaultResetPasswordEmailTemplateException : ApplicationException
    {
        public override string Message
        {
            get
            {
                return Resources.Exceptions.DuplicateDefaultResetPasswordEmailTemplate;
            }
        }
    }
}
