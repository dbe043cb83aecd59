using Evsano.API.Entities;
using Evsano.API.SAT;

namespace A4Survey.Areas.Survey.Models
{
    /// <summary>
    /// Editor model of a description question: a description has no settings beyond the question itself, and its
    /// editor view (EditorsStructure/_DescriptionEditor) takes it as the basic question model. Written from the
    /// questionnaire controller's question editor, which builds it for the Description type.
    /// </summary>
    public class DescriptionQuestionModel : BasicQuestionModel
    {
        public DescriptionQuestionModel(IQuestionnaireContext context, IQuestion question, string language)
            : base(context, question, language)
        {
        }
    }
}
