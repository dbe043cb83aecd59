using System;

namespace Evsano.API.Exceptions.Renderers
{
    /// <summary>
    /// Raised by a renderer asked to draw a question or cell type it does not know; the message is
    /// the type's name.
    /// </summary>
    public class UnknownQuestionTypeException : Exception
    {
        public UnknownQuestionTypeException(string questionType) : base(questionType)
        {
            QuestionType = questionType;
        }

        public string QuestionType { get; private set; }
    }
}
