/*
 * Unlike IQuestionEditor, this receives the question, context and language through settable
 * properties rather than in one call.
 */
using Evsano.API.Entities;
using Evsano.API.SAT;


namespace Evsano.API
{
    public interface IQuestionQuickEditor
    {
        IQuestion Question { get; set; }

        IQuestionnaireContext QuestionnaireContext { get; set; }

        string Language { get; set; }
    }
}
