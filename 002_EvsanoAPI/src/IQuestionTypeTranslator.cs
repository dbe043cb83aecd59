/*
 * Translates a question between two languages: Initialize takes the context, the question and both
 * languages, and SetCurrentValues takes no arguments.
 */
using Evsano.API.Entities;
using Evsano.API.SAT;

namespace Evsano.API
{
    public interface IQuestionTypeTranslator
    {
        void SetCurrentValues();

        void Initialize(IQuestionnaireContext context, IQuestion question, string fromLanguage, string toLanguage);
    }
}
