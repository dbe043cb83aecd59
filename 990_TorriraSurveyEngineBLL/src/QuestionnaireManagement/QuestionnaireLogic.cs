/*
 * Runs the pre-load and post-answer actions of the questions on a page, and decides whether a
 * question or block is skipped for the current respondent. Both public action entry points funnel
 * into ExecutionAction. It walks the page questions in order, picks the matching action list,
 * filters each action by the resume rules in IsActionCanBeExecuted, evaluates the action's
 * condition, records a trace, and runs the action. Skip decisions go through ExecuteAskIfLogic and
 * ExecuteSkipIfLogic, which share the three-way result of ExecuteSkipLogic but read a missing
 * definition differently. Besides the stored project, all respondent data comes from
 * RespondentContext.Current, so every call needs a current respondent context.
 */
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Exceptions.SurveyEngine;
using Evsano.API.SurveyEngine;
using Evsano.Framework.Diagnostic.SurveyEngine;
using System;
using System.Linq;
using Torrira.Diagnostic;
using Torrira.SurveyEngine.BLL.Context;
using Torrira.SurveyEngine.BLL.Parser;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic.Action;
using Torrira.SurveyEngine.BLL.SessionManagement;

namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement
{
    public class QuestionnaireLogic : IQuestionnaireLogic
    {
        /// <summary>
        /// The three-way result lets ask-if treat absent logic as met, while skip-if treats absent
        /// logic as not skipping.
        /// </summary>
        private enum LogicExecutionResult
        {
            NoLogicDefined = 0,
            Succeed = 1,
            Failed = 2
        }

        /// <summary>
        /// Chooses which action list ExecutionAction reads, which flag ActionExecutionSource
        /// receives and which trace type is recorded.
        /// </summary>
        private enum QuestionActionOrder
        {
            PostAnswer = 0,
            PreLoad = 1
        }

        private IProject project;

        /// <summary>
        /// The project's settings id is read for logging before the field is stored, so a null
        /// project throws here.
        /// </summary>
        public QuestionnaireLogic(IProject project)
        {
            Logger.Debug("Initializing Questionnaire Logic for ProjectID:{0}"
                , project.Settings.Id);
            this.project = project;
        }

        /// <summary>
        /// Pre-load actions run even for page questions marked as skipped, because the skipped
        /// check applies only to post-answer actions.
        /// </summary>
        public ActionLogicResult ExecuteQuestionPreLoadAction(PageDefinition pageDefinition, IQuestionSequence questionSequence, int startOrResumeQuestionIndex)
        {
            return ExecutionAction(
                    pageDefinition
                    , QuestionActionOrder.PreLoad
                    , questionSequence
                    , startOrResumeQuestionIndex);
        }

        /// <summary>
        /// Post-answer actions are not run for page questions whose IsSkipped is set.
        /// </summary>
        public ActionLogicResult ExecuteQuestionPostAnswerActions(PageDefinition pageDefinition, IQuestionSequence questionSequence, int startOrResumeQuestionIndex)
        {
            return ExecutionAction(
                    pageDefinition
                    , QuestionActionOrder.PostAnswer
                    , questionSequence
                    , startOrResumeQuestionIndex);
        }

        /// <summary>
        /// Returns the result of the first interrupting action whose condition is met, otherwise
        /// ActionLogicResult.None. Any of the three caught exception types ends the whole page:
        /// later actions and questions are not run and None is returned. Other exception types
        /// propagate to the caller.
        /// </summary>
        private ActionLogicResult ExecutionAction(PageDefinition pageDefinition, QuestionActionOrder actionOrder, IQuestionSequence questionSequence, int startOrResumeQuestionIndex)
        {
            try
            {
                foreach (PageQuestion pageQuestion in pageDefinition.Questions)
                {
                    var sequenceQuestion = pageQuestion.Question;
                    IQuestion question = pageQuestion.DataQuestion;
                    // A new execution source is built for each page question, even when that
                    // question has no actions to run; its boolean marks a pre-load run.
                    var actionExecutionSource = new ActionExecutionSource(project, RespondentContext.Current.Session, questionSequence, question
                        , actionOrder == QuestionActionOrder.PreLoad, startOrResumeQuestionIndex);
                    if ((actionOrder == QuestionActionOrder.PreLoad && sequenceQuestion.HasPreActions)
                        || (actionOrder == QuestionActionOrder.PostAnswer && sequenceQuestion.HasPostActions && !pageQuestion.IsSkipped))
                    {
                        SequenceActions actionSequenceForExecution = null;
                        if (actionOrder == QuestionActionOrder.PreLoad)
                        {
                            actionSequenceForExecution = sequenceQuestion.PreLoadActions;
                        }
                        else if (actionOrder == QuestionActionOrder.PostAnswer)
                        {
                            actionSequenceForExecution = sequenceQuestion.PostActions;
                        }

                        Logger.Trace("Executing Actions. Action count : {0}. (Question ID: {1}, Respondent ID: {2})", actionSequenceForExecution.QuestionActions.Count()
                            , sequenceQuestion.Id, RespondentContext.Current.Session.RespondentId);

                        if (actionSequenceForExecution != null)
                        {
                            foreach (QuestionAction questionAction in actionSequenceForExecution.QuestionActions)
                            {
                                // Actions rejected by the resume rules are dropped without a trace
                                // entry.
                                if (IsActionCanBeExecuted(questionAction))
                                {
                                    // The condition is evaluated against this question's
                                    // respondent data in the current session and against the
                                    // project's questionnaire quotas.
                                    bool isConditionMet = questionAction.IsExecutionConditionMet(new ParserRespondentProvider(project, RespondentContext.Current.Session, question)
                                        , new ParserQuotasProvider(project.QuestionnaireQuota));

                                    // A trace entry is added for every action that passes the
                                    // resume filter, met or not, with Result holding the condition
                                    // outcome.
                                    Tracer.Add(new LogicTrace(pageQuestion.Question.Id, pageQuestion.Question.Name
                                        , actionOrder == QuestionActionOrder.PreLoad ? LogicTrace.TraceType.PreLoadAction
                                        : LogicTrace.TraceType.PostAnswerAction)
                                        {
                                            Result = isConditionMet,
                                            LogicObjectId = questionAction.Id
                                        });

                                    if (isConditionMet)
                                    {
                                        questionAction.Execute(actionExecutionSource);

                                        // An interrupting action stops all further processing of
                                        // the page, including the actions of later questions, and
                                        // its result is returned at once.
                                        if (questionAction.IsInterruptingActionExecution)
                                        {
                                            return questionAction.GetActionResult();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (ActionExecutionFailedException ex)
            {
                // The error log names questionSequence.Current, which need not be the page
                // question whose action failed.
                Logger.Trace("ERROR: Action execution has failed. Action Type: {0} (Current Element ID:{1})", ex.ActionType.ToString(), questionSequence.Current.Id);
            }
            catch (InvalidActionPropertyException ipex)
            {
                Logger.Trace("ERROR: Invalid property for action defined in the element id: {0}, property: {1}, value: {2}. "
                    , questionSequence.Current.Id, ipex.Name, ipex.Value);
            }
            catch (MissingActionPropertyException matheException)
            {
                Logger.Trace("ERROR: Missing property for action defined in the element id: {0}, name : {1}, property: {2}. "
                    , questionSequence.Current.Id, questionSequence.Current.Name, matheException.PropertyName);
            }

            // Reached when no interrupting action ran, or after one of the caught exceptions was
            // logged.
            return ActionLogicResult.None;
        }

        /// <summary>
        /// Check if action needs to be executed
        /// </summary>
        /// <param name="questionAction">Question action. </param>
        /// <returns>True, if the action needs to be executed.</returns>
        private bool IsActionCanBeExecuted(QuestionAction questionAction)
        {
            // Every action is allowed unless all three hold: the project setting is off, the
            // session is Initializing, and the respondent is not new. In that case only
            // SelectOption and UncheckOption actions pass. For example, a returning respondent
            // during Initializing, with the setting off, runs a SelectOption action but not any
            // other type.
            return RespondentContext.Current.Project.Settings.ExecuteAdvancedActionsOnResume
                || RespondentContext.Current.Session.State != RespondentSessionState.Initializing
                || RespondentContext.Current.Session.Respondent.IsNew
                || (RespondentContext.Current.Session.State == RespondentSessionState.Initializing
                    && (questionAction.GetActionType() == QuestionActionType.SelectOption
                        || questionAction.GetActionType() == QuestionActionType.UncheckOption));
        }

        /// <summary>
        /// A question without skip logic is never skipped. Otherwise ask-if is checked first. If it
        /// is not met, the question is skipped without evaluating skip-if. If it is met, the
        /// question is skipped only when skip-if succeeds. For example, with no ask-if and no
        /// skip-if definition, ask-if counts as met, skip-if does not succeed, and the result is
        /// false.
        /// </summary>
        public bool IsSkipped(SequenceQuestion sequenceQuestion)
        {
            if (sequenceQuestion.HasSkipLogic)
            {
                SequenceSkipLogic sequenceSkipLogic = sequenceQuestion.SkipLogic;

                Logger.Trace(sequenceQuestion.Id, "IsSkipped", string.Format("Executing 'ask if' logic for question (ID:{0}, Name:{1})", sequenceQuestion.Id, sequenceQuestion.Name));
                if (ExecuteAskIfLogic(sequenceQuestion, RespondentContext.Current.Session, sequenceSkipLogic.AskIfLogic))
                {
                    Logger.Trace(sequenceQuestion.Id, "IsSkipped", string.Format("Executing 'skip if' logic for question (ID:{0}, Name:{1})", sequenceQuestion.Id, sequenceQuestion.Name));
                    if (ExecuteSkipIfLogic(sequenceQuestion, RespondentContext.Current.Session, sequenceSkipLogic.SkipIfLogic))
                    {
                        Logger.Trace(sequenceQuestion.Id, "IsSkipped", string.Format("Skipped because 'skip if' logic is met for question (ID:{0}, Name:{1})", sequenceQuestion.Id, sequenceQuestion.Name));
                        return true;
                    }
                }
                else
                {
                    Logger.Trace(sequenceQuestion.Id, "IsSkipped", string.Format("Skipped because 'ask if' logic is not met for question (ID:{0}, Name:{1})", sequenceQuestion.Id, sequenceQuestion.Name));
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Blocks are checked only against skip-if. There is no ask-if step, so missing logic or
        /// failed logic leaves the block shown.
        /// </summary>
        public bool IsSkipped(SequenceBlock sequenceBlock)
        {
            if (sequenceBlock.HasSkipLogic)
            {
                Logger.Trace("Executing skip logic for block (ID:{0})", sequenceBlock.Id);
                return ExecuteSkipIfLogic(sequenceBlock, RespondentContext.Current.Session, sequenceBlock.SkipLogic.SkipIfLogic);
            }
            return false;
        }

        /// <summary>
        /// The question counts as asked when its logic succeeds or is absent. A Failed result,
        /// including one caused by an evaluation error, makes IsSkipped skip the question.
        /// </summary>
        private bool ExecuteAskIfLogic(SequenceElement element, IRespondentSession respondentSession, ISkipLogicDefinition skipLogicDefinition)
        {
            QuestionnaireLogic.LogicExecutionResult logicExecutionResult = this.ExecuteSkipLogic(element, respondentSession, skipLogicDefinition);
            // A ShowIf trace is recorded only for logic that actually succeeded, not when none was
            // defined.
            if (Tracer.IsEnabled && logicExecutionResult == QuestionnaireLogic.LogicExecutionResult.Succeed)
            {
                Tracer.Add(new LogicTrace(element.Id, element.Name, LogicTrace.TraceType.ShowIf));
            }
            return logicExecutionResult == QuestionnaireLogic.LogicExecutionResult.Succeed || logicExecutionResult == QuestionnaireLogic.LogicExecutionResult.NoLogicDefined;
        }

        /// <summary>
        /// Only a Succeed result skips. Missing logic, logic that evaluates to false, and logic
        /// that throws all leave the element in place.
        /// </summary>
        private bool ExecuteSkipIfLogic(SequenceElement element, IRespondentSession respondentSession, ISkipLogicDefinition skipLogicDefinition)
        {
            QuestionnaireLogic.LogicExecutionResult logicExecutionResult = this.ExecuteSkipLogic(element, respondentSession, skipLogicDefinition);
            if (Tracer.IsEnabled && logicExecutionResult == QuestionnaireLogic.LogicExecutionResult.Succeed)
            {
                Tracer.Add(new LogicTrace(element.Id, element.Name, LogicTrace.TraceType.SkipIf));
            }
            return logicExecutionResult == QuestionnaireLogic.LogicExecutionResult.Succeed;
        }

        /// <summary>
        /// A null definition yields NoLogicDefined. Any exception raised while evaluating is logged
        /// and mapped to Failed rather than rethrown.
        /// </summary>
        private QuestionnaireLogic.LogicExecutionResult ExecuteSkipLogic(SequenceElement element, IRespondentSession respondentSession, ISkipLogicDefinition skipLogicDefinition)
        {
            if (skipLogicDefinition != null)
            {
                try
                {
                    // The respondent provider is tied to the question behind the element. For a
                    // block, that is the block's first question.
                    bool isValid = skipLogicDefinition.Execute(new ParserRespondentProvider(this.project, respondentSession, this.GetQuestionFromSequenceElement(element)), new ParserQuotasProvider(this.project.QuestionnaireQuota));
                    if (isValid)
                        Logger.Trace("Logic with definition : '{0}' is valid element (ID:{1}).", skipLogicDefinition.ToString(), element.Id);
                    return isValid ? LogicExecutionResult.Succeed : LogicExecutionResult.Failed;
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "Logic with definition : '{0}' is invalid element (ID:{1}).", skipLogicDefinition.ToString(), element.Id);
                    return QuestionnaireLogic.LogicExecutionResult.Failed;
                }
            }
            else
                return QuestionnaireLogic.LogicExecutionResult.NoLogicDefined;
        }

        /// <summary>
        /// Returns null for elements that are neither a question nor a block. A question is looked
        /// up by its element id through the project's questionnaire data provider.
        /// </summary>
        private IQuestion GetQuestionFromSequenceElement(SequenceElement element)
        {
            IQuestion question = null;
            if (element is SequenceQuestion)
            {
                question = this.project.GetQuestionnaireDataProvider().GetQuestion(element.Id);
            }
            else if (element is SequenceBlock)
            {
                // Takes the first SequenceQuestion among the block's elements, as returned with a
                // SequenceRandomizer built from 0, and resolves it recursively. When the block has
                // no question, FirstOrDefault gives null, which matches neither branch, so null is
                // returned.
                question = this.GetQuestionFromSequenceElement((element as SequenceBlock).GetElements(new SequenceRandomizer(0)).OfType<SequenceQuestion>().FirstOrDefault<SequenceQuestion>());
            }
            return question;
        }
    }
}
