/*
 * Moves the respondent's question sequence to the question named by a branching action, or toward
 * the survey's completion point, and reports itself as interrupting further action execution.
 * Execute parses the properties and decides the direction. It turns a question target into a
 * forward or backward absolute jump by comparing block and question positions, then hands off to
 * ExecuteForwardBranching or ExecuteBackwardBranching. Both walk the shared
 * CurrentRespondentQuestionSequence cursor. If they reach the sequence end, they restore the
 * cursor to where it started and throw. Both finish with ValidateBlockSection, which clears
 * displayed pages when the jump enters a different section block. Forward jumps also record
 * skipped questions in display history, check each for completion, and may clean their answers.
 */
using System;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Enums.Actions;
using Evsano.API.SurveyEngine;
using Evsano.Data;
using Evsano.Data.Facades.Survey;
using Torrira.Diagnostic;
using Torrira.SurveyEngine.BLL.Context;
using Evsano.API.Exceptions.SurveyEngine;
using Evsano.API.DTO;
using Evsano.Framework.Diagnostic.SurveyEngine;
using Torrira.SurveyEngine.BLL.Reports;
using Evsano.API;

namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic.Action
{
    public class ActionBranchTo : QuestionAction
    {
        #region Constructor

        public ActionBranchTo(IQuestionAction questionAction)
            : base(questionAction, typeof(BranchToProperties))
        { }

        #endregion

        #region QuestionAction implementation

        public override QuestionActionType GetActionType()
        {
            return QuestionActionType.BranchTo;
        }

        public override void Execute(ActionExecutionSource source)
        {
            #region Getting the properties

            QuestionActionBranchingType branchingType;
            // The branching type text goes through recall transformation before parsing, so it can
            // come from a recalled value; the question id below is parsed without that step.
            if (!Enum.TryParse(source.RecallEvaluator.TransformRecalls(GetProperty(BranchToProperties.BranchToType)), out branchingType))
            {
                throw new InvalidActionPropertyException(
                    BranchToProperties.BranchToType.ToString(),
                    GetProperty(BranchToProperties.BranchToType));
            }

            int id;
            if (!int.TryParse(GetProperty(BranchToProperties.QuestionIdToBranchTo), out id))
            {
                throw new InvalidActionPropertyException(
                    BranchToProperties.QuestionIdToBranchTo.ToString(),
                    GetProperty(BranchToProperties.QuestionIdToBranchTo));
            }

            // Terminate and AskSurveyComplete keep their parsed type; any other type is replaced
            // by a forward or backward absolute jump derived from where the target question sits.
            // For AskSurveyComplete the id is not looked up as a question but later serves as a
            // question count.
            switch (branchingType)
            {
                case QuestionActionBranchingType.AskSurveyComplete:
                case QuestionActionBranchingType.Terminate:
                // Nothing to do
                break;
                default:
                // Find the branching type
                IQuestion targetQuestion = source.Project.GetQuestionnaireDataProvider().GetQuestion(id);
                if (targetQuestion == null)
                {
                    throw new InvalidActionPropertyException(
                        BranchToProperties.QuestionIdToBranchTo.ToString(),
                        GetProperty(BranchToProperties.QuestionIdToBranchTo));
                }

                // Backward when the target's block comes earlier, or when it shares the block and
                // its position is equal or earlier. E.g. with the current question at block 2
                // position 3, a target in block 1 or at block 2 position 3 gives BackwardAbsolute,
                // and a target at block 2 position 5 gives ForwardAbsolute.
                branchingType = targetQuestion.Block.Position < source.Question.Block.Position || (targetQuestion.Block.Position == source.Question.Block.Position && targetQuestion.Position <= source.Question.Position)
                    ? QuestionActionBranchingType.BackwardAbsolute
                    : QuestionActionBranchingType.ForwardAbsolute;
                break;
            }

            bool autoClean = false;
            // AutoClean is read, and must parse as a boolean, only for the two forward kinds;
            // backward jumps never clean answers.
            if (branchingType == QuestionActionBranchingType.ForwardAbsolute ||
                branchingType == QuestionActionBranchingType.AskSurveyComplete)
            {
                if (!bool.TryParse(GetProperty(BranchToProperties.AutoClean), out autoClean))
                {
                    throw new InvalidActionPropertyException(
                        BranchToProperties.AutoClean.ToString(),
                        GetProperty(BranchToProperties.AutoClean));
                }
            }

            #endregion
            // Terminate matches no case here, so the sequence is left where it is.
            switch (branchingType)
            {
                case QuestionActionBranchingType.ForwardAbsolute:
                case QuestionActionBranchingType.AskSurveyComplete:
                // Cleaning happens only when the action asks for it and the project's
                // AutomaticDataCleaning setting is on as well.
                ExecuteForwardBranching(source, branchingType,
                    id, autoClean && source.Project.Settings.AutomaticDataCleaning);
                break;
                case QuestionActionBranchingType.BackwardAbsolute:
                ExecuteBackwardBranching(source, branchingType, id);
                break;
            }

            if (Tracer.IsEnabled)
            {
                // Read after branching, so the trace names the element the respondent now sits on,
                // which is unchanged for Terminate or when a branch method returned early.
                SequenceElement nextElement = source.CurrentRespondentQuestionSequence.Current;

                Tracer.Add(new GenericTrace(source.Question.Id, source.Question.Name, "ActionBranchToMessage", nextElement.Name, nextElement.Id));
            }
        }


        /// <summary>
        /// Advances the sequence from the action's question, collecting each question passed over
        /// into an AnswerCleaner. For ForwardAbsolute it stops on the question whose id equals
        /// questionStopBranchingQuestion; for AskSurveyComplete that value is a count n, and it
        /// stops once n-1 questions are collected. Reaching SequenceEnd restores the starting
        /// position and throws ActionExecutionFailedException.
        /// </summary>
        private void ExecuteForwardBranching(ActionExecutionSource source, QuestionActionBranchingType branchType, int questionStopBranchingQuestion, bool autoClean)
        {
            // A zero or negative id leaves the sequence untouched, and nothing is cleaned or
            // recorded.
            if (questionStopBranchingQuestion <= 0)
            {
                return;
            }

            AnswerCleaner cleaner = new AnswerCleaner(source);
            // Kept so the cursor can be restored on failure and so ValidateBlockSection can
            // compare the starting and ending blocks.
            SequenceElement initialElement = source.CurrentRespondentQuestionSequence.Current;
            //this is to fix the issue when the ending sequence is a pagebreak, which is usually not something you would land on.
            FixEndingSequencePageBreak(source, ref initialElement);
            // When the cursor is not on the action's own question, for example after the
            // page-break adjustment moved it onto a block, the walk restarts from that question.
            if (initialElement.Id != source.Question.Id)
            {
                PositionAtActionElement(source);
            }

            VerifyCompletedQuestion(source);
            // On a preload action the calling question itself can join the cleaning, which also
            // counts toward the AskSurveyComplete threshold.
            if (source.IsPreloadAction && source.Project.Settings.CleanCallingQuestionOnPreloadBranching)
                cleaner.Add(source.CurrentRespondentQuestionSequence.Current as SequenceQuestion);

            // Only question elements are considered; blocks and page breaks are stepped over
            // without being added.
            while (source.CurrentRespondentQuestionSequence.MoveNext())
            {
                if (source.CurrentRespondentQuestionSequence.Current is SequenceEnd)
                {
                    ResetSequenceToInitialValue(source.CurrentRespondentQuestionSequence, initialElement);
                    throw new ActionExecutionFailedException(GetActionType());
                }

                SequenceQuestion currentQuestion = source.CurrentRespondentQuestionSequence.Current as SequenceQuestion;
                if (currentQuestion != null)
                {
                    if (branchType == QuestionActionBranchingType.ForwardAbsolute)
                    {
                        // The target is reached and left as the current element; it is neither
                        // recorded in history nor cleaned.
                        if (source.CurrentRespondentQuestionSequence.Current.Id == questionStopBranchingQuestion)
                        {
                            break;
                        }

                        Torrira.Diagnostic.Logger.Trace("Survey Display History: record skipped questions on branching forward absolute");
                        SetSurveyDisplayHistory(currentQuestion, SurveyDisplayHistoryType.Branching);
                    }
                    else if (branchType == QuestionActionBranchingType.AskSurveyComplete &&
                             cleaner.QuestionToCleanCount >= questionStopBranchingQuestion - 1) //users should receive question n-1 thru n to answer.  n is the Completion question
                    {
                        // Trace with n = 3 and an empty cleaner: the first question sees count 0
                        // and is added, the second sees 1 and is added, and the third sees 2 ≥ 2,
                        // so the walk stops there after skipping two questions. When a block
                        // header precedes the stop question, the cursor steps back onto it.
                        if (source.CurrentRespondentQuestionSequence.PeekPrevious() is SequenceBlock)
                        {
                            source.CurrentRespondentQuestionSequence.MovePrevious(); // for auto cleaning
                        }

                        break;
                    }

                    // mark current as completed, as it should be marked but the procedural loop logic is not covering the branching movement between question detection
                    VerifyCompletedQuestion(source);
                    // Every question passed over is added for possible cleaning, whether the
                    // branch is forward absolute or toward completion.
                    cleaner.Add(currentQuestion);
                }
            }

            // Without cleaning, skipped questions keep their answers and the collected list is
            // simply dropped.
            if (autoClean)
            {
                cleaner.CleanAll();
            }

            ValidateBlockSection(initialElement, source);
        }

        /// <summary>
        /// Writes one display-history entry for a skipped question, taking the survey and
        /// respondent ids from the current respondent session rather than from the action source.
        /// </summary>
        private void SetSurveyDisplayHistory(SequenceElement question, SurveyDisplayHistoryType displayType)
        {
            ISurveyDisplayHistoryFacade facade = DataContext.Current.SurveyDisplayHistory;
            int surveyId = RespondentContext.Current.Session.SurveyId;
            int respondentId = RespondentContext.Current.Session.RespondentId;
            SurveyDisplayHistoryDTO surveyDisplayHistory = new SurveyDisplayHistoryDTO
            {
                SurveyId = surveyId,
                QuestionId = question.Id,
                QuestionName = question.Name,
                RespondentId = respondentId,
                DisplayType = displayType
            };
            facade.AddSurveyDisplayHistoryEntry(surveyDisplayHistory);
        }

        /// <summary>
        /// If the cursor starts on a page break, it looks one element ahead. When that element is a
        /// block, the block becomes the starting element and the cursor stays on it; otherwise the
        /// cursor steps back to the page break and initialElement is unchanged.
        /// </summary>
        private void FixEndingSequencePageBreak(ActionExecutionSource source, ref SequenceElement initialElement)
        {
            if (initialElement is SequencePageBreak)
            {
                source.CurrentRespondentQuestionSequence.MoveNext();
                if (source.CurrentRespondentQuestionSequence.Current is SequenceBlock)
                {
                    initialElement = source.CurrentRespondentQuestionSequence.Current;
                }
                else
                {
                    source.CurrentRespondentQuestionSequence.MovePrevious();
                }
            }
        }

        /// <summary>
        /// Rewinds the sequence and searches for the action's own question from the start; if it is
        /// not found, the cursor is restored and the action fails.
        /// </summary>
        private void PositionAtActionElement(ActionExecutionSource source)
        {
            IQuestionSequence sequence = source.CurrentRespondentQuestionSequence;
            SequenceElement initialElement = source.CurrentRespondentQuestionSequence.Current;

            sequence.Reset();
            if (!sequence.MoveToQuestion(source.Question.Id))
            {
                ResetSequenceToInitialValue(sequence, initialElement);
                throw new ActionExecutionFailedException(GetActionType());
            }
        }

        /// <summary>
        /// Puts the cursor back on the given element from a fresh reset and clears the sequence's
        /// modified state, so a failed branch leaves none of the moves it made.
        /// </summary>
        private void ResetSequenceToInitialValue(IQuestionSequence sequence, SequenceElement initialElement)
        {
            sequence.Reset();
            sequence.MoveTo(initialElement);
            sequence.ResetModifiedState();
        }

        /// <summary>
        /// Rescans the whole sequence from its start until it reaches the element with the target
        /// id, instead of stepping backward from the current position. No answers are cleaned and
        /// no display history is recorded for backward jumps.
        /// </summary>
        private void ExecuteBackwardBranching(ActionExecutionSource source, QuestionActionBranchingType branchType, int questionStopBranchingQuestion)
        {
            // With backward branching disabled the call returns without moving, yet Execute still
            // traces and the action still reports itself as interrupting.
            if (source.Project.Settings.DisableBackwardBranching)
            {
                return;
            }

            SequenceElement initialElement = source.CurrentRespondentQuestionSequence.Current;

            source.CurrentRespondentQuestionSequence.Reset();
            while (source.CurrentRespondentQuestionSequence.MoveNext())
            {
                // The id check comes before the end check, so a matching element is taken before
                // SequenceEnd is reached.
                if (source.CurrentRespondentQuestionSequence.Current.Id == questionStopBranchingQuestion)
                {
                    // Stepping back onto a preceding block header happens only for projects not
                    // using S2.
                    if (!source.Project.UseS2 && source.CurrentRespondentQuestionSequence.PeekPrevious() is SequenceBlock)
                        source.CurrentRespondentQuestionSequence.MovePrevious(); // for auto cleaning
                    break;
                }

                if (source.CurrentRespondentQuestionSequence.Current is SequenceEnd)
                {
                    ResetSequenceToInitialValue(source.CurrentRespondentQuestionSequence, initialElement);
                    throw new ActionExecutionFailedException(GetActionType());
                }
            }

            ValidateBlockSection(initialElement, source);
        }

        /// <summary>
        /// Marks the respondent completed only when the current element is an active completion
        /// question lying past the index where the respondent started or resumed. A completion
        /// question at index 4 with a start index of 4 does not count.
        /// </summary>
        private void VerifyCompletedQuestion(ActionExecutionSource source)
        {
            SequenceQuestion question = source.CurrentRespondentQuestionSequence.Current as SequenceQuestion;
            if (question != null &&
                question.IsCompletion && question.IsActive &&
                source.CurrentRespondentQuestionSequence.Index > source.StartOrResumeQuestionIndex)
            {
                source.Project.MarkRespondentAsCompleted();
            }
        }

        private void ValidateBlockSection(SequenceElement initialElement, ActionExecutionSource source)
        {
            // A block element stands for itself; any other element is represented by its parent
            // block, which may be null.
            SequenceBlock initialBlock = initialElement is SequenceBlock ? initialElement as SequenceBlock : initialElement.Parent as SequenceBlock;
            SequenceElement endingElement = source.CurrentRespondentQuestionSequence.Current;
            SequenceBlock endBlock = endingElement is SequenceBlock ? endingElement as SequenceBlock : endingElement.Parent as SequenceBlock;

            // Only a move into a different block that is a section clears the displayed pages;
            // staying in one block or entering a non-section block keeps them.
            if (initialBlock != null && endBlock != null && initialBlock.Id != endBlock.Id && endBlock.IsSection)
            {
                source.RespondentSession.DisplayedPages.Clear();
                Tracer.Add(new GenericTrace(source.Question.Id, source.Question.Name, "ActionBranchToSectionMessage"));
            }
        }

        #endregion

        #region ActionLogic implementation

        public override bool IsInterruptingActionExecution
        {
            get { return true; }
        }

        #endregion

        #region QuestionAction implementation

        /// <summary>
        /// The reported result is InterruptedByBranching regardless of the branching type or
        /// whether the sequence actually moved.
        /// </summary>
        public override ActionLogicResult GetActionResult()
        {
            return ActionLogicResult.InterruptedByBranching;
        }

        #endregion
    }
}
