using Evsano.API.Entities;
using Evsano.API.SAT;
using Evsano.Model.SAT.Converters;

namespace A4Survey.Areas.Survey.Models
{
    /// <summary>
    /// Editor model of a text highlighter question, as the questionnaire controller's question editor builds it.
    /// Its editor view (_TextHighlighterEditor) is in no folder, so it holds only what every editor reads (the
    /// basic panel and the common options); the highlighter's own options are in TextHighlighterAdvanceModel.
    /// </summary>
    public class TextHighlighterQuestionModel : QuestionModelBase
    {
        public TextHighlighterQuestionModel(IQuestionnaireContext context, IQuestion question, JsonSkipLogicConverter skipLogicConverter, string language)
            : base(context, question, language)
        {
        }
    }
}
