/*
 * Abstract base for PIN and other authentication failures, so callers can catch them together; the
 * optional inner exception is passed on to SurveyEngineException.
 */
using System;

namespace Evsano.API.Exceptions.SurveyEngine
{
    public abstract class AuthentificationException : SurveyEngineException
    {
        public AuthentificationException(Exception _innerException = null)
            : base(_innerException)
        {
        }
    }
}
