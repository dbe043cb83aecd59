/*
 * A question editor is set up by passing it the questionnaire context and the question.
 */
using Evsano.API.Entities;
using Evsano.API.SAT;

namespace Evsano.API
{
    public interface IQuestionEditor
    {
        void Initialize(IQuestionnaireContext context, IQuestion question);
    }
}
