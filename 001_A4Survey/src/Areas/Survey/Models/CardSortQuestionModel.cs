/*
 * Builds the editor view model for a card-sort question by assembling sub-models from the
 * question: a choice list for the question's first variable, a card list, separate randomization
 * settings for cards and for choices, and min/max answer-count settings. Every sub-model is
 * created once in the constructor and exposed as a settable property for the view.
 */
using System;

using Evsano.API.SAT;
using Evsano.API.Entities;
using System.Web.Mvc;
using System.Linq;
using Evsano.API.Questionnaire_Model;
using Evsano.API.Enums;

namespace A4Survey.Areas.Survey.Models
{
    public class CardSortQuestionModel : QuestionModelBase
    {
        public CardSortQuestionModel(IQuestionnaireContext context, IQuestion question, Newtonsoft.Json.JsonConverter jsonConverter, string language)
            : base(context, question, language)
        {
            // FirstOrDefault passes null when the question has no variables, so ChoiceListModel
            // must cope with a missing variable.
            this.ChoiceList = new ChoiceListModel(context, question.Variables.FirstOrDefault(), question.Type, language, false);
            this.CardList = new CardListModel(question, jsonConverter, language);
            // Card randomization names its four setting keys explicitly. The choice randomization
            // on the next line uses the overload without keys.
            this.Randomization = new QuestionRandomizationModel(question, Resources.Labels.CardRandomizationOptions, "VariableRandomizationPattern", "VariableRandomizationSyncQuestionId", "VariableRandomizationGroupCount", "VariableRandomizationGroupPattern", true);
            this.ChoicesRandomization = new QuestionRandomizationModel(question, Resources.Labels.ChoiceRandomizationOptions, true);
            // Passing condition true means the min and max answer counts are always read from the
            // question's settings.
            this.MinMaxSettings = new QuestionMinMaxSettingModel(question, condition: true);
        }

        public ChoiceListModel ChoiceList { get; set; }

        public CardListModel CardList { get; set; }

        public QuestionRandomizationModel Randomization { get; set; }

        public QuestionRandomizationModel ChoicesRandomization { get; set; }

        public QuestionMinMaxSettingModel MinMaxSettings { get; set; }
    }
}
