/*
 * Holds view models for choice-based questions and for editing choice lists. ChoiceQuestionModel
 * and SystemChoiceQuestionModel wrap a ChoiceListModel built for a given variable, the first
 * adding randomization and min/max settings; CustomQuestionModel carries translated content and
 * the question's variables. ChoiceListTableModel serializes choice DTOs to JSON for a table,
 * ChoiceSkipLogicModel resolves skip and display logic from posted JSON or from an existing
 * choice, and ChoiceListTableChoiceModel wraps one choice row.
 */
using System;
using System.Collections.Generic;

using Evsano.API.SAT;
using Evsano.API.Entities;
using Evsano.API.Questionnaire_Model;
using Evsano.API.Questionnaire_Model.DTO;


namespace A4Survey.Areas.Survey.Models
{

    public class ChoiceQuestionModel : QuestionModelBase
    {
        public ChoiceQuestionModel(IQuestionnaireContext context, IQuestion question, IVariable variable, string language)
            : base(context, question, language)
        {

            this.ChoiceList = new ChoiceListModel(context, variable, question.Type, language, false);
            this.Randomization = new QuestionRandomizationModel(question, Resources.Labels.ChoiceRandomizationOptions, true);
            // Min/max inputs apply only to "CheckBox" and "ImageSelector" types; a radio-style
            // question gets false and its count strings stay null.
            this.MinMaxSettings = new QuestionMinMaxSettingModel(question, question.Type.Name == "CheckBox" || question.Type.Name == "ImageSelector");
        }

        public ChoiceListModel ChoiceList { get; set; }

        public QuestionRandomizationModel Randomization { get; set; }

        public QuestionMinMaxSettingModel MinMaxSettings { get; set; }
    }

    /// <summary>
    /// Carries only the choice list, with no randomization or min/max settings.
    /// </summary>
    public class SystemChoiceQuestionModel : QuestionModelBase
    {
        public SystemChoiceQuestionModel(IQuestionnaireContext context, IQuestion question, IVariable variable, string language)
            : base(context, question, language)
        {

            this.ChoiceList = new ChoiceListModel(context, variable, question.Type, language, false);
        }

        public ChoiceListModel ChoiceList { get; set; }

    }

    public class CustomQuestionModel : QuestionModelBase
    {
        public CustomQuestionModel(IQuestionnaireContext context, IQuestion question, string language)
            : base(context, question, language)
        {

            // Content is the translated value for the requested language.
            this.Content = question.GetTranslatableSetting<string>(language, "Content");
            this.Variables = question.Variables;
        }

        public string Content { get; set; }
        public IEnumerable<IVariable> Variables { get; set; }
    }

    public class ChoiceListTableModel
    {
        public ChoiceListTableModel(int choiceListId, IEnumerable<ChoiceDTO> choices, bool multiVariable = false)
        {
            this.ChoiceListId = choiceListId;
            // Choices are serialized up front with default Json.NET settings; a null collection
            // becomes the text "null".
            this.Choices = Newtonsoft.Json.JsonConvert.SerializeObject(choices);
            this.MultiVariable = multiVariable;
        }

        public int ChoiceListId { get; set; }
        public string Choices { get; set; }
        public bool MultiVariable { get; set; }
    }

    public class ChoiceSkipLogicModel
    {
        public ChoiceSkipLogicModel(IQuestionnaireContext context, int choiceListId, int choiceId, string skipLogic, string displayLogic, IChoice choice = null)
        {
            // A supplied choice takes precedence over the integer ids.
            this.ChoiceListId = choice != null ? choice.ChoiceListId : choiceListId;
            this.ChoiceId = choice != null ? choice.Id : choiceId;
            // A non-empty JSON string wins and is deserialized with a converter bound to the
            // context. Otherwise the choice's own logic is used, and without a choice a new empty
            // logic object. Display logic on the next line follows the same order and also
            // deserializes to ISkipLogic.
            this.SkipLogic = string.IsNullOrEmpty(skipLogic) ? (choice != null ? choice.SkipLogic : new Torrira.SAT.DAL.Entities.SkipQuestionLogic()) : Newtonsoft.Json.JsonConvert.DeserializeObject<Evsano.API.Entities.ISkipLogic>(skipLogic, new Evsano.Model.SAT.Converters.JsonSkipLogicConverter(context));
            this.DisplayLogic = string.IsNullOrEmpty(displayLogic) ? (choice != null ? choice.DisplayLogic : new Torrira.SAT.DAL.Entities.ChoiceDisplayLogic()) : Newtonsoft.Json.JsonConvert.DeserializeObject<Evsano.API.Entities.ISkipLogic>(displayLogic, new Evsano.Model.SAT.Converters.JsonSkipLogicConverter(context));
            // Checked once for the current session user against this questionnaire, so an active
            // session is required.
            this.CanModify = Evsano.Data.DataContext.Current.Security.HasPermission(Evsano.API.Enums.Security.Permissions.ModifyQuestionnaire, context.QuestionnaireId, A4Survey.StateManagement.Context.Current.Session.User.Id);
        }

        public int ChoiceListId { get; set; }
        public int ChoiceId { get; set; }
        public ISkipLogic SkipLogic { get; set; }
        public ISkipLogic DisplayLogic { get; set; }
        public bool CanModify { get; set; }
    }


    public class ChoiceListTableChoiceModel
    {
        /// <summary>
        /// Light constructor holding only the choice id and language; ChoiceDisplay stays null.
        /// </summary>
        public ChoiceListTableChoiceModel(int choiceId,string language)
        {
            Choice = new ChoiceDTO() { Id = choiceId };
            this.Language = language;
        }
        /// <summary>
        /// Reads question.Type.QuestionTypeGroup.Name, so the question's type must have a group.
        /// </summary>
        public ChoiceListTableChoiceModel(IQuestionnaireContext context,IQuestion question, ChoiceDTO choice, string language, bool isPostLoad = false)
        {
            ChoiceDisplay = new ChoiceListChoiceDisplay(context, question.Type, question.Type.QuestionTypeGroup.Name);
            this.Choice = choice;
            this.IsPostLoad = isPostLoad;
            this.Language = language;
        }

        public ChoiceListChoiceDisplay ChoiceDisplay { get; set; }

        public ChoiceDTO Choice { get; set; }

        public bool IsPostLoad { get; set; }
        public string Language { get; set; }
    }
}
