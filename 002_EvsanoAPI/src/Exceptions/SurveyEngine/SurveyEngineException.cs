using System;

namespace Evsano.API.Exceptions.SurveyEngine
{
    /// <summary>
    /// This class is the base class of all exceptions of Survey Engine
    /// </summary>
    public abstract class SurveyEngineException : Exception
    {
        public SurveyEngineException() : this(null)
        {
        }

        /// <summary>
        /// The base message is empty, so each subclass overrides Message to supply its text.
        /// </summary>
        public SurveyEngineException(Exception _innerException) : base("", _innerException)
        {
        }

        /// <summary>
        /// Each subclass reports the code the interface translates.
        /// </summary>
        public abstract Enums.MessageCodeType ErrorMessageCode { get; }
    }
}
