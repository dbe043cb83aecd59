/*
 * An exception that carries a caller-supplied message and, optionally, the inner exception that
 * caused it.
 */
using System;

namespace Evsano.API.Exceptions.Renderers
{
    public class InvalidQuestionDefinition : Exception
    {
        public InvalidQuestionDefinition(string _message) : base(_message)
        {

        }
        public InvalidQuestionDefinition(string _message, Exception _innerException) : base(_message, _innerException)
        {

        }
    }
}
