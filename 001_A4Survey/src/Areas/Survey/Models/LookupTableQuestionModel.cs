using Evsano.API.Entities;
using Evsano.API.SAT;

namespace A4Survey.Areas.Survey.Models
{
    /// <summary>
    /// Editor model of a lookup table question: the lookup table it reads (its "Name" setting, as the lookup table
    /// manager stores it) and how many rows a respondent may pick (one text variable per column, repeated up to
    /// MaxAllowedAnswers). Written from the questionnaire controller and the _LookupTableEditor view.
    /// </summary>
    public class LookupTableQuestionModel : QuestionModelBase
    {
        public LookupTableQuestionModel(IQuestionnaireContext context, IQuestion question, string language)
            : base(context, question, language)
        {
            TableName = question.GetSetting<string>("Name");
            MinMaxSettings = new QuestionMinMaxSettingModel(question, true);
        }

        public string TableName { get; set; }

        public QuestionMinMaxSettingModel MinMaxSettings { get; set; }
    }
}
