using Evsano.API.Entities;
using Evsano.API.SAT;

namespace A4Survey.Areas.Survey.Models
{
    /// <summary>
    /// Signature questions have no settings beyond the base model (the signature editor shows the basic panel and
    /// the common options; its style options are in SignatureAdvanceModel).
    /// </summary>
    public class SignatureQuestionModel : QuestionModelBase
    {
        public SignatureQuestionModel(IQuestionnaireContext context, IQuestion question, string language)
            : base(context, question, language)
        {
        }
    }
}
