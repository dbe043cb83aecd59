/*
 * Builds the view model for a drill-down question: a dropdown list for the question, its
 * DisplayOrder setting and the context's UseS2 flag.
 */
using Evsano.API.SAT;
using Evsano.API.Entities;


namespace A4Survey.Areas.Survey.Models
{
    public class DrillDownQuestionModel : QuestionModelBase
    {
        public DrillDownQuestionModel(IQuestionnaireContext context, IQuestion question, string language)
            : base(context, question, language)
        {
            this.DropdownList = new DropdownListModel(context, question, language);
            this.DisplayOrder = question.GetSetting<string>("DisplayOrder");
            // UseS2 is copied from the questionnaire context at construction time, so later
            // changes to the context are not reflected.
            this.UseS2 = context.UseS2;
        }

        public DropdownListModel DropdownList { get; set; }

        public ChoiceListModel ChoiceList { get; set; }

        public string DisplayOrder { get; set; }

        public bool UseS2 { get; set; }
    }
}
