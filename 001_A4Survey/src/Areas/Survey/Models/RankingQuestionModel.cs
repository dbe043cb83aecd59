/*
 * Builds the view model for a ranking question: a choice list for the given variable,
 * randomization, min/max settings and the DisplayOrder setting.
 */
using Evsano.API.Entities;
using Evsano.API.SAT;
using Resources;

namespace A4Survey.Areas.Survey.Models
{
    public class RankingQuestionModel : QuestionModelBase
    {
        public RankingQuestionModel(IQuestionnaireContext context, IQuestion question, IVariable variable, string language) : base(context, question, language)
        {
            // The choice list comes from the variable the caller passes, not from the question's
            // first variable.
            ChoiceList = new ChoiceListModel(context, variable, question.Type, language, false);
            Randomization = new QuestionRandomizationModel(question, true);
            var numericRanking = question.Type.Name == "NumericRanking";
            // "NumericRanking" swaps in ranking-specific min/max labels; every other ranking type
            // keeps the default answer-count labels. Both read the counts, since condition is
            // true.
            MinMaxSettings = numericRanking ? new QuestionMinMaxSettingModel(question, true, Resources.Labels.RankingMinAnswers, Resources.Labels.RankingMaxAnswers) : new QuestionMinMaxSettingModel(question, true);
            DisplayOrder = question.GetSetting<string>("DisplayOrder");
        }
                
        public ChoiceListModel ChoiceList { get; set; }


        public QuestionRandomizationModel Randomization { get; set; }

        public ImageAreaSelectorModel Selector { get; set; }
        
        public QuestionMinMaxSettingModel MinMaxSettings { get; set; }

        public string DisplayOrder { get; set; }
    }
}
