/*
 * Carries no data; Message always returns the fixed QuestionnairePublishFailed resource string.
 */
using System;

namespace Evsano.API.Exceptions
{
    public class QuestionnairePublishFailedException : ApplicationException
    {
        public override string Message
        {
            get
            {
                return Resources.Exceptions.QuestionnairePublishFailed;
            }
        }
    }
}
