/*
 * Carries no data; Message always returns the fixed FolderHasActiveSurveys resource string.
 */
using System;

namespace Evsano.API.Exceptions
{
    public class FolderHasActiveSurveysException : ApplicationException
    {
        public override string Message
        {
            get
            {
                return Resources.Exceptions.FolderHasActiveSurveys;
            }
        }
    }
}
