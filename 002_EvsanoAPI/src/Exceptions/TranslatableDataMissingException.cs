/*
 * Message returns a fixed token string. string.Format leaves it unchanged because it has no
 * braces, and no resource lookup is made.
 */
using System;

namespace Evsano.API.Exceptions
{
    public class TranslatableDataMissingException : ApplicationException
    {
        public TranslatableDataMissingException() { }

        public override string Message
        {
            get
            {
                return string.Format("##ErrorMessage_TranslationDataMissing##");
            }
        }
    }
}
