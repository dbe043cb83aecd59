/*
 * Builds the editor view model for a carousel question, which presents statements as cards and
 * answers them from one shared choice list. The constructor creates the choice list, a card list
 * relabelled for statements, separate randomization for statements and for choices, the
 * back-button flag and min/max answer-count settings. All values are read once from the question
 * and its first variable.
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
    public class CarrouselQuestionModel : QuestionModelBase
    {
        public CarrouselQuestionModel(IQuestionnaireContext context, IQuestion question, Newtonsoft.Json.JsonConverter jsonConverter, string language)
            : base(context, question, language)
        {
            // Unlike the card-sort model, this passes the question itself as an extra argument.
            // FirstOrDefault gives null when the question has no variables.
            this.ChoiceList = new ChoiceListModel(context, question.Variables.FirstOrDefault(), question.Type, language,false,question);
            // The object initializer runs after the CardListModel constructor, so the statements
            // title and the hidden group column override whatever that constructor set.
            this.CardList = new CardListModel(question, jsonConverter, language)
            {
                CardSectionTitleLabel = Resources.Labels.Statements,
                HideGroupColumn = true
            };
            this.StatementRandomization = new QuestionRandomizationModel(question, Resources.Labels.StatementRandomizationOptions, "VariableRandomizationPattern", "VariableRandomizationSyncQuestionId", "VariableRandomizationGroupCount", "VariableRandomizationGroupPattern", true);
            this.ChoicesRandomization = new QuestionRandomizationModel(question, Resources.Labels.ChoiceRandomizationOptions, true);
            // GetSetting<bool> is read directly here rather than through
            // QuestionCommonOptionsModel.
            this.HideBackButton = question.GetSetting<bool>("HideBackButton");
            this.MinMaxSettings = new QuestionMinMaxSettingModel(question, true);
        }

        public ChoiceListModel ChoiceList { get; set; }

        public CardListModel CardList { get; set; }

        public QuestionRandomizationModel StatementRandomization { get; set; }

        public QuestionRandomizationModel ChoicesRandomization { get; set; }

        public bool HideBackButton { get; set; }

        public QuestionMinMaxSettingModel MinMaxSettings { get; set; }
    }
}
