using Evsano.API.Entities;
using Evsano.API.SAT;

namespace A4Survey.Areas.Survey.Models
{
    /// <summary>
    /// The part every question type's editor model shares: the basic panel (the question and the survey engine)
    /// and the common options panel. Written from its derived classes and the editor views, which read Basic and
    /// CommonOptions of each of them.
    /// </summary>
    public abstract class QuestionModelBase
    {
        protected QuestionModelBase(IQuestionnaireContext context, IQuestion question, string language)
        {
            this.Basic = new BasicQuestionModel(context, question, language);
            this.CommonOptions = new QuestionCommonOptionsModel(context, question);
        }

        public BasicQuestionModel Basic { get; set; }

        public QuestionCommonOptionsModel CommonOptions { get; set; }
    }
}
