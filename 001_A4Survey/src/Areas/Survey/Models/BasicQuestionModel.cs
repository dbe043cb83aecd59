using Evsano.API.Entities;
using Evsano.API.SAT;

namespace A4Survey.Areas.Survey.Models
{
    /// <summary>
    /// What every question editor shows of the question itself: the question, and whether the survey runs on the
    /// S2 engine (the editors hide the options S2 doesn't render). The editors' basic and action panels take it.
    /// Written from its callers (the question editor models and views).
    /// </summary>
    public class BasicQuestionModel
    {
        public BasicQuestionModel(IQuestionnaireContext context, IQuestion question, string language)
        {
            this.Question = question;
            this.UseS2 = context.UseS2;
        }

        public IQuestion Question { get; set; }

        public bool UseS2 { get; set; }
    }
}
