/*
 * Carries no data; Message always returns the fixed PublishQuestionnaireAlreadyInProgress resource
 * string.
 */
using System;

namespace Evsano.API.Exceptions
{
    public class PublishQuestionnaireAlreadyInProgressException : ApplicationException
    {
        public override string Message
        {
            get
            {
                return Resources.Exceptions.PublishQuestionnaireAlreadyInProgress;
            }
        }
    }
}
