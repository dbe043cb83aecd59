using Evsano.API.Entities;
using System.Web.Mvc;

namespace A4Survey.Helpers
{
    /// <summary>
    /// Changes a question to another question type.
    /// </summary>
    public interface IQuestionMorpher
    {
        /// <summary>
        /// Morph a question to a new type.
        /// </summary>
        /// <param name="question">The question to morph</param>
        /// <param name="type">The type to morph it to</param>
        void MorphToType(IQuestion question, IQuestionType type);
    }
}
