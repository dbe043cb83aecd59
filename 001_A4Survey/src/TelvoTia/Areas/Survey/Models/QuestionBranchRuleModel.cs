/*
 * Builds the editor model for a branch rule on a question. It decides whether the rule's condition
 * is simple enough for the single-question editor and prepares that editor's model. For BranchTo
 * actions it resolves the target into a raw value and a display text. Permission and license
 * checks use the current data context and session user.
 */
using A4Survey.StateManagement;
using System;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Enums.Actions;
using Evsano.API.Enums.Client;
using Evsano.API.Enums.Security;
using Evsano.API.Exceptions;
using Evsano.Data;
using System.Linq;
using Evsano.API.SAT;
using Evsano.Model.SAT.Converters;
using Resources;

namespace TelvoTia.Areas.Survey.Models
{
    public class QuestionBranchRuleModel
    {
        public QuestionBranchRuleModel(IQuestionnaireContext context, IQuestionAction action, IQuestion question, bool autoSave, bool newAction, bool isPostAnswer = true)
        {
            CanModify = DataContext.Current.Security.HasPermission(Permissions.ModifyQuestionnaire, context.QuestionnaireId, Context.Current.Session.User.Id);

            Action = action;

            QuestionId = question.Id;

            // A caller's auto-save request is dropped when the user may not modify the
            // questionnaire.
            AutoSave = autoSave && CanModify;

            NewAction = newAction;
            
            IsPostAnswer = isPostAnswer;

            HasAdvanceLogicAccess = DataContext.Current.License.HasFeature(FeatureType.AdvancedLogic);

            // The condition counts as simple for a new action, for no condition, or when there is
            // at least one condition and each tests a variable of this question with Equals, or a
            // variable with no choice list, or a text variable. A condition on another question,
            // or a non-Equals test on a choice variable, makes it not simple. The lambda runs only
            // when the first two tests fail.
            SimpleCondition = newAction || action.ExecutionCondition == null ||
                              new Func<bool>(() =>
                              {
                                  return action.ExecutionCondition.SkipLogicConditions.Count() > 0 &&
                                         action.ExecutionCondition.SkipLogicConditions.All(x => x.VariableToEvaluate.QuestionId == question.Id &&
                                               (x.Operator == OperatorType.Equals || x.VariableToEvaluate.ChoiceList == null || x.VariableToEvaluate.VariableTypeEnum == VariableType.Text));
                              })();

            // The simple editor works in the questionnaire version's default language.
            SimpleLogicModel = new BranchSimpleLogicModel(question, action, context.QuestionnaireVersion.SurveyOption.DefaultLanguage);

            if (action != null && action.Action == QuestionActionType.BranchTo)
            {
                var branchType = action.GetPropertyValue<BranchToProperties>(BranchToProperties.BranchToType);
                // A missing branch type defaults to ForwardAbsolute; an unknown name makes Enum.Parse throw.
                var val = (branchType != null) ? (QuestionActionBranchingType)Enum.Parse(typeof(QuestionActionBranchingType), branchType) : QuestionActionBranchingType.ForwardAbsolute;
                // Both start as the raw BranchTo property. Value keeps that raw property, while
                // Text may be replaced by a question name below. For other branch types, both stay
                // raw.
                BranchQuestionValue = BranchQuestionText = action.GetPropertyValue<BranchToProperties>(BranchToProperties.BranchTo);

                // For absolute branches the target is a question id, shown by the question's name
                // (as the question action summaries show it).
                if (val == QuestionActionBranchingType.ForwardAbsolute || val == QuestionActionBranchingType.BackwardAbsolute)
                {
                    var parsedQId = 0;
                    // Text stays as the raw value when the target is not numeric, or when the id's
                    // lookup returns null or throws ItemNotFoundException. For example, "42" shows
                    // question 42's name when that question is found.
                    if (!string.IsNullOrEmpty(BranchQuestionText) && Int32.TryParse(BranchQuestionText, out parsedQId))
                    {
                        try
                        {
                            var branchQuestion = context.Questions.GetById(parsedQId);
                            if (branchQuestion != null)
                            {
                                BranchQuestionText = branchQuestion.Name;
                            }
                        }
                        catch (ItemNotFoundException)
                        {

                        }
                    }
                }
            }
        }

        public IQuestionAction Action { get; set; }

        public int QuestionId { get; set; }

        public bool AutoSave { get; set; }

        public bool NewAction { get; set; }
        
        public bool IsPostAnswer { get; set; }

        public bool SimpleCondition { get; set; }

        public bool HasAdvanceLogicAccess { get; set; }

        public string BranchQuestionText { get; set; }

        public string BranchQuestionValue { get; set; }

        public BranchSimpleLogicModel SimpleLogicModel { get; set; }

        public bool CanModify { get; set; }
    }

    /// <summary>
    /// Holds what the single-question condition editor needs: the question, the action's condition,
    /// the language, and whether the question is single-variable.
    /// </summary>
    public class BranchSimpleLogicModel
    {
        public BranchSimpleLogicModel(IQuestion question, IQuestionAction action, string language)
        {
            Question = question;

            Logic = action.ExecutionCondition;

            // True only when the question type reports a single variable and the question has
            // exactly one variable.
            IsSingleVariable = question.Type.IsSingleVariable &&
                               question.Variables.Count() == 1;

            Language = language;
        }
        
        public IQuestion Question { get; set; }

        public IQuestionActionExecutionCondition Logic { get; set; }

        public bool IsSingleVariable { get; set; }

        public string Language { get; set; }
    }
}
