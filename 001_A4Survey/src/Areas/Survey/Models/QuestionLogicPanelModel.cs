/*
 * Builds the models behind a question's logic panels. QuestionLogicPanelModel and
 * QuestionBranchExitLogicPanelModel split a question's pre-load and post-answer actions by
 * ActionType, so each action lands in exactly one of them; the first also copies skip and ask
 * logic. QuestionLogicPanelActionModel and QuestionBranchToLogicPanelItemModel each describe one
 * action from its stored string properties. QuestionLogicConditionModel exposes an execution
 * condition either as structured conditions or as raw syntax. Three of the constructors look up
 * the questionnaire context from the current session's client and user.
 */
using A4Survey.StateManagement;
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Enums.Actions;
using Evsano.API.SAT;
using Evsano.API.SurveyEngine;
using Evsano.Data;
using Evsano.Model.SAT.Enums;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace A4Survey.Areas.Survey.Models
{
    public class QuestionLogicPanelActionModel
    {
        #region properties
        public int Index { get; set; }

        public int QuestionnaireId { get; set; }

        public string Summary { get; set; }

        public string Type { get; set; }

        public List<SelectionDefinition.Selection> Selections { get; set; }
        #endregion

        #region constructor

        public QuestionLogicPanelActionModel(int questionnaireId, IQuestionAction action, int index)
        {
            IQuestionnaireContext questionnaireContext = Torrira.SAT.BLL.ContextProvider.GetQuestionnaireContext(Context.Current.Session.ClientId, questionnaireId, Context.Current.Session.User.Id, false);

            this.QuestionnaireId = questionnaireId;
            this.Index = index;
            // The summary comes from the context's action helper. Type is the resource string
            // keyed by the action's enum name, and it is null if no resource has that key.
            this.Summary = questionnaireContext.QuestionActions.GetActionSummary(action, null);
            this.Type = Resources.Types.ResourceManager.GetString(action.Action.ToString());

            // Only actions of ActionType 6 read a JSON definition from their JSONDefinition
            // property; for every other action Selections stays null.
            if (action.ActionType == 6)
            {
                // When the JSON deserializes to null, a new SelectionDefinition is used instead,
                // so d is never null on the next line.
                SelectionDefinition d = JsonConvert.DeserializeObject<SelectionDefinition>(action.GetPropertyValue("JSONDefinition")) ?? new SelectionDefinition();
                Selections = d.Selections;
            }
        }

        #endregion
    }

    public class QuestionLogicPanelModel
    {
        #region properties
        public ISkipQuestionLogic SkipLogic { get; set; }

        public IQuestionAskLogic AskLogic { get; set; }

        public IEnumerable<IQuestionPreLoadAction> PreLoadActions { get; set; }

        public IEnumerable<IQuestionPostAnswerAction> PostAnswerActions { get; set; }

        public string SkipLogicSyntax { get; set; }

        public string AskLogicSyntax { get; set; }

        public string Language { get; set; }

        public int ClientId { get; set; }

        public int UserId { get; set; }

        public int QuestionnaireId { get; set; }

        #endregion

        #region constructor

        public QuestionLogicPanelModel(IQuestion question)
        {
            IQuestionnaireContext questionnaireContext = Torrira.SAT.BLL.ContextProvider.GetQuestionnaireContext(Context.Current.Session.ClientId, question.Block.QuestionnaireId, Context.Current.Session.User.Id, false);

            // Either logic object may be null, and the checks below allow for that.
            this.SkipLogic = question.SkipQuestionLogic;
            this.AskLogic = question.AskQuestionLogic;

            // These filters exclude ActionType 0 and 2, the exact complement of the branch-exit
            // panel's filters. They stay deferred until the view enumerates them.
            PreLoadActions = question.PreLoadActions.Where(a => a.ActionType != 0 && a.ActionType != 2);
            PostAnswerActions = question.PostAnswerActions.Where(a => a.ActionType != 0 && a.ActionType != 2);
            // The syntax properties stay null when the logic is absent or its syntax is empty, so
            // a view needs to test for null only.
            if (this.SkipLogic != null && !string.IsNullOrEmpty(this.SkipLogic.Syntax))
            {
                this.SkipLogicSyntax = this.SkipLogic.Syntax;
            }

            if (this.AskLogic != null && !string.IsNullOrEmpty(this.AskLogic.Syntax))
            {
                this.AskLogicSyntax = this.AskLogic.Syntax;
            }

            this.Language = questionnaireContext.QuestionnaireVersion.SurveyOption.DefaultLanguage;

            this.ClientId = Context.Current.Session.ClientId;
            this.UserId = Context.Current.Session.User.Id;
            this.QuestionnaireId = question.Block.QuestionnaireId;
        }

        #endregion
    }

    public class QuestionBranchExitLogicPanelModel
    {
        #region properties
        public IEnumerable<IQuestionPreLoadAction> PreLoadBranchExitActions { get; set; }

        public IEnumerable<IQuestionPostAnswerAction> PostAnswerBranchExitActions { get; set; }

        public string Language { get; set; }

        public int ClientId { get; set; }

        public int UserId { get; set; }

        public int QuestionnaireId { get; set; }
        #endregion

        #region constructor

        public QuestionBranchExitLogicPanelModel(IQuestion question, string language)
        {
            // Unlike the other panels, this one takes the language from the caller and looks up no
            // questionnaire context.
            PreLoadBranchExitActions = question.PreLoadActions.Where(a => a.ActionType == 0 || a.ActionType == 2);
            PostAnswerBranchExitActions = question.PostAnswerActions.Where(a => a.ActionType == 0 || a.ActionType == 2);

            this.Language = language;

            this.ClientId = Context.Current.Session.ClientId;
            this.UserId = Context.Current.Session.User.Id;
            this.QuestionnaireId = question.Block.QuestionnaireId;
        }

        #endregion
    }

    public class QuestionBranchToLogicPanelItemModel
    {
        #region properties

        public int QuestionnaireId { get; set; }

        public string QuestionName { get; set; }

        public int Index { get; set; }

        public bool AutoClean { get; set; }

        public string Syntax { get; set; }

        public IQuestionActionExecutionCondition ExecutionCondition { get; set; }

        #endregion

        #region constructor

        public QuestionBranchToLogicPanelItemModel(int questionnaireId, int index, IQuestionAction action)
        {
            IQuestionnaireContext questionnaireContext = Torrira.SAT.BLL.ContextProvider.GetQuestionnaireContext(Context.Current.Session.ClientId, questionnaireId, Context.Current.Session.User.Id, false);

            this.QuestionnaireId = questionnaireId;
            this.Index = index;

            // If the stored property string is null it converts to 0, which is then either looked
            // up as a name or shown as "+0".
            int questionId = Convert.ToInt32(action.GetPropertyValue(BranchToProperties.Question));

            // With no stored branching type the action is treated as a branch to a question
            // (ForwardAbsolute, as the branch editor shows it); an unknown name makes Enum.Parse throw.
            QuestionActionBranchingType branchingTypeEnum = Evsano.API.Enums.QuestionActionBranchingType.ForwardAbsolute;
            string branchingType = action.GetPropertyValue(BranchToProperties.BranchToType);
            if (branchingType != null)
            {
                branchingTypeEnum = (QuestionActionBranchingType)Enum.Parse(typeof(QuestionActionBranchingType), branchingType);
            }

            // Only ForwardRelative counts as advanced; every other branching type resolves the
            // value as a question id.
            bool isAdvancedBranching = branchingTypeEnum == QuestionActionBranchingType.ForwardRelative;

            if (isAdvancedBranching)
            {
                // In relative branching the stored value is an offset, not an id, so it is shown
                // as, for example, "+3" instead of being looked up as a question.
                this.QuestionName = "+" + questionId.ToString(); // Add a plus to indicate that the branching is relative.
            }
            else
            {
                this.QuestionName = questionnaireContext.Questions.GetName(questionId);
            }

            this.ExecutionCondition = action.ExecutionCondition;
            // A missing AutoClean value converts to false, but a string other than true or false
            // makes Convert.ToBoolean throw.
            this.AutoClean = Convert.ToBoolean(action.GetPropertyValue(BranchToProperties.AutoClean));
        }

        #endregion
    }

    public class QuestionLogicConditionModel
    {
        #region properties
        public IEnumerable<ISkipLogicCondition> Conditions { get; set; }

        public string Syntax { get; set; }

        public Evsano.API.Enums.SkipLogicSyntaxType SyntaxType { get; set; }

        #endregion

        #region constructor

        public QuestionLogicConditionModel(IQuestionActionExecutionCondition condition)
        {
            // A null condition leaves every property at its default: SyntaxType at the enum's zero
            // value, and both Conditions and Syntax null.
            if (condition != null)
            {
                // The raw number is cast without a range check, so an unknown value fails the
                // Normal comparison and is kept as text syntax.
                SyntaxType = (Evsano.API.Enums.SkipLogicSyntaxType)condition.SyntaxType;
                // Normal syntax keeps structured conditions and leaves Syntax null; any other
                // syntax keeps only the text and leaves Conditions null.
                if (SyntaxType == Evsano.API.Enums.SkipLogicSyntaxType.Normal)
                {
                    this.Conditions = condition.SkipLogicConditions;
                }
                else
                {
                    Syntax = condition.Syntax;
                }
            }
        }

        #endregion
    }
}
