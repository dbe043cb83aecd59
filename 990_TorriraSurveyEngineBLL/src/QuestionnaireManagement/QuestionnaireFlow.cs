/*
 * Moves one respondent through a questionnaire: it works out which page of questions comes next,
 * which page to go back to, and how to enter or leave shortcuts or jump to one question. The class
 * keeps no per-respondent fields. All of that state is read from and written to
 * RespondentContext.Current: the current page, the session's DisplayedPages history, the block
 * matrices that count loop iterations, the progression position and an infinite-loop validator.
 * Going forward runs post-answer actions, then GoToNextSequencePage, which calls
 * GenerateRespondentPage and CalculateNextPage and then runs pre-load actions. It recurses while a
 * page comes out empty or while logic moves the sequence. Each question decided along the way is
 * written to the survey display history as displayed, hidden, skipped, skipped block or inactive.
 * Going back pops the history, and RecalculateRespondentQuestionsFlow replays forward navigation
 * to rebuild that history up to a given question.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evsano.API.DTO;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Exceptions.SurveyEngine;
using Evsano.API.SAT;
using Evsano.API.SurveyEngine;
using Evsano.Data;
using Evsano.Framework.Diagnostic.SurveyEngine;
using Torrira.Diagnostic;
using Torrira.SurveyEngine.BLL.Context;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic.Action;
using Torrira.SurveyEngine.BLL.SessionManagement;

namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement
{
    /// <summary>
    /// The only instance state is the sequence built by Initialize, the project, a page factory
    /// bound to that project and the optional compiled JSON; everything else comes from
    /// RespondentContext.Current.
    /// </summary>
    public class QuestionnaireFlow : IQuestionnaireFlow
    {
        /// <summary>
        /// Replaced each time Initialize runs and exposed read-only through QuestionnaireSequence.
        /// </summary>
        private IQuestionnaireSequence            sequence;
        private IProject                         project;
        private RespondentPageFactory      PageFactory { get; set; }
        /// <summary>
        /// Filled only by the constructor, and only when the questionnaire's UseS2 flag is set;
        /// otherwise it stays null.
        /// </summary>
        public string                             Compiled { get; private set; }

        #region Constructors

        /// <summary>
        /// project is assigned before Initialize is called because Initialize reads
        /// project.QuestionnaireQuota to build the sequence.
        /// </summary>
        public QuestionnaireFlow(IProject project, IUnitOfWork unitOfWork, IQuestionnaireVersion questionnaire, ICompiledQuestionnaireCache compiledQuestionnaire)
        {
            Logger.Debug("Initializing Questionnaire Questions Flow for ProjectID:{0}", project.Settings.Id);
            this.project = project;
            this.PageFactory  = new RespondentPageFactory(project);
            Initialize(unitOfWork, questionnaire);

            if (questionnaire.Questionnaire.UseS2)
            {
                 // The cached JSON is looked up by the project's client id together with the
                 // questionnaire version's id and version number.
                 Compiled = compiledQuestionnaire.GetJson(project.Settings.ClientId, questionnaire.Id, questionnaire.Version);
            }
        }

        /// <summary>
        /// Public so the sequence can be rebuilt for another questionnaire version; it needs the
        /// project field to be set already.
        /// </summary>
        public void Initialize(IUnitOfWork unitOfWork, IQuestionnaireVersion questionnaire)
        {
            sequence = new QuestionnaireSequence(unitOfWork, questionnaire, project.QuestionnaireQuota);
        }

        #endregion

        #region Properties

        public IQuestionnaireSequence QuestionnaireSequence
        {
            get { return sequence; }
        }

        #endregion

        #region Stateless

        /// <summary>
        /// Only reads the shared sequence and builds a randomizer from the respondent id; it
        /// neither reads nor changes RespondentContext.
        /// </summary>
        public IEnumerable<SequenceElement> GetRespondentQuestionnaireFlow(int respondentId)
        {
            var randomizer = new SequenceRandomizer(respondentId);
            return sequence.GetRespondentSequence(randomizer);
        }

        /// <summary>
        /// Gets the block id of the shortcut page the respondent is currently located on, if any.
        /// </summary>
        private int? GetCurrentShortcutBlockId()
        {
            // Goes through GetCurrentRespondentPage, so when no page is current it checks the
            // first page in the history instead.
            var shortcutPage = GetCurrentRespondentPage() as RespondentShortcutPage;
            return shortcutPage == null ? (int?)null : shortcutPage.BlockId;
        }

        private RespondentPage GetCurrentRespondentPage()
        {
            // Prefers the page in the context and falls back to the first entry of DisplayedPages,
            // the same entry the pop loops in this class inspect before removing it.
            return RespondentContext.Current.CurrentPage ?? GetLastDisplayedPage();
        }

        private RespondentPage GetLastDisplayedPage()
        {
            return RespondentContext.Current.Session.DisplayedPages.FirstOrDefault();
        }

        /// <summary>
        /// Stacks the current respondent page (if not null) onto the History stack.
        /// </summary>
        private void StackCurrentPage()
        {
            // Does nothing when there is no session or no current page, so calling it twice with
            // no page change in between pushes the same page twice.
            if (RespondentContext.Current.Session != null && RespondentContext.Current.CurrentPage != null)
            {
                RespondentContext.Current.Session.DisplayedPages.AddPage(RespondentContext.Current.CurrentPage);
            }
        }

        /// <summary>
        /// Quits the respondent from the current shortcut context. This provokes the immediate end of the shortcut and returns to the main
        /// context in which it was called.
        /// </summary>
        /// <returns>The questionnaire's shortcut.</returns>
        private RespondentShortcutPage QuitRespondentFromCurrentShortcut()
        {
            var respondentSession = RespondentContext.Current.Session;
            // Applies when either the current page or the first history entry is a shortcut page;
            // otherwise the method returns null and changes nothing.
            if (RespondentContext.Current.CurrentPage is RespondentShortcutPage || respondentSession.DisplayedPages.FirstOrDefault() is RespondentShortcutPage )
            {
                // Starts as the current page, or null when that page is not a shortcut. Each
                // popped shortcut replaces it, so the result is the last consecutive shortcut
                // removed from the history.
                RespondentShortcutPage respondentShortcut = RespondentContext.Current.CurrentPage as RespondentShortcutPage;
                while (respondentSession.DisplayedPages.FirstOrDefault() is RespondentShortcutPage)
                {
                    respondentShortcut = (RespondentShortcutPage)respondentSession.DisplayedPages.Pop();
                }

                // The page under the removed shortcuts, which belongs to the main context, becomes
                // current; it is null when the history is now empty.
                RespondentContext.Current.CurrentPage = respondentSession.DisplayedPages.FirstOrDefault();
                return respondentShortcut;
            }

            return null;
        }

        /// <summary>
        /// Inside a shortcut the new page keeps that shortcut's block and exit target. Otherwise
        /// the next page is calculated normally and built through the page factory, and only that
        /// path uses startOrResumeQuestionIndex.
        /// </summary>
        private RespondentPage GenerateRespondentPage(RespondentQuestionSequence questionSequence, out PageDefinition pageDefinition, int startOrResumeQuestionIndex)
        {
            var currentShortcutPage = GetCurrentRespondentPage() as RespondentShortcutPage;

            if (currentShortcutPage != null)
            {
                return GenerateShortcutRespondentPage(questionSequence, currentShortcutPage.BlockId, currentShortcutPage.ShortcutExitTo, out pageDefinition);
            }
            // The named argument leaves applyBlockLogic at true and sets no block restriction, so
            // skipped blocks are passed over and the page may cross blocks.
            pageDefinition = CalculateNextPage(questionSequence, startOrResumeQuestionIndex: startOrResumeQuestionIndex);
            var questionIds = pageDefinition.ToQuestionsIds();
            return PageFactory.Create(questionIds, pageDefinition.BlockId, pageDefinition.Matrix);
        }

        private RespondentShortcutPage GenerateShortcutRespondentPage(RespondentQuestionSequence _questionSequence, int _blockId, ShortcutExitToType _exitTo, out PageDefinition _page)
        {
            // Steps past the element that is the shortcut block itself so the page starts inside
            // the block. For example, when Current is block 12 and _blockId is 12, it moves once
            // to the block's first child.
            while (_questionSequence.Current.Id == _blockId && _questionSequence.MoveNext()) { }
            // Block skip logic is turned off and the page is limited to questions of the
            // shortcut's block, so the shortcut shows its block even when normal logic would skip
            // it.
            _page = CalculateNextPage(_questionSequence, false, _blockId);

            return new RespondentShortcutPage
            {
                QuestionIds     = _page.ToQuestionsIds(),
                Matrix          = _page.Matrix,
                BlockId         = _blockId,
                ShortcutExitTo  = _exitTo
            };
        }

        #endregion

        #region Actions

        /// <summary>
        /// Reconciles the current page with the history stack and returns the definition the
        /// respondent should see now, calculating a first page when the history is empty.
        /// </summary>
        public PageDefinition GetCurrentPage()
        {
            var currentPage = RespondentContext.Current.CurrentPage;
            var historyStack = RespondentContext.Current.Session.DisplayedPages;

            // The first page in the history is popped in this branch whether or not it is used; it
            // only becomes the page shown when the current page fails the backward check.
            if (currentPage != null && historyStack.Count > 0)
            {
                var historyPage = historyStack.Pop();
                // A non-shortcut page whose Position is lower than the session's progression
                // position is an earlier page. SetQuestionnaireProgression writes both values from
                // the same sequence position.
                if (currentPage is RespondentShortcutPage == false && currentPage.Position < RespondentContext.Current.Session.SequenceProgressionPosition)
                {
                    // Backward jumps are honoured only when the project allows them and the page
                    // really is in the history. The history is then unwound down to and including
                    // that page, and the loop validator forgets visited pages.
                    if (project.Settings.AllowBackwardJumps && RespondentContext.Current.Session.DisplayedPages.Contains(currentPage))
                    {
                        while (historyStack.Count > 0 && !historyStack.Pop().Equals(currentPage)) ;
                        RespondentContext.Current.InfiniteSequenceLoopValidator.Clear();
                    }
                    else
                    {
                        // Otherwise the respondent is sent back to the page just popped, and the
                        // flow is flagged as invalid for the context.
                        currentPage = historyPage;
                        RespondentContext.Current.CurrentPage = currentPage;
                        RespondentContext.Current.InvalidFlowExecutionOccured = true;
                    }
                }
            }
            else
            {
                // Reached when there is no current page or the history is empty. An empty history
                // always produces a newly calculated next page, even if a current page exists.
                if (historyStack.Count == 0)
                    return ExecuteGoToNextPage();
                // No current page but a history exists: the first history page becomes current
                // again.
                currentPage = historyStack.Pop();
                RespondentContext.Current.CurrentPage = currentPage;
            }

            return currentPage == null ? null : GeneratePageDefinitionFromRespondentPage(currentPage);
        }

        /// <summary>
        /// Clears the current page and history, then runs forward navigation on respondentSequence
        /// page by page, stacking each page, until it reaches the page that holds sequenceQuestion
        /// in the block iteration stored for the respondent. When returnNextPage is true, it may
        /// then advance one more page.
        /// </summary>
        public PageDefinition RecalculateRespondentQuestionsFlow(SequenceQuestion sequenceQuestion, RespondentQuestionSequence respondentSequence,
            bool returnNextPage, bool isStartOrResumeQuestion)
        {
            // The stored matrix for the question's block picks the loop iteration to look for;
            // when nothing is stored, the first iteration (1) is used.
            var candidateBlockMatrix = project.Respondents.DataManager.GetBlockMatrix(RespondentContext.Current.Session.RespondentId,
                sequenceQuestion.GetBlock().Id) ?? 1;
            RespondentContext.Current.CurrentPage = null;
            RespondentContext.Current.Session.DisplayedPages.Clear();
            PageDefinition candidatePageDefinition = null;
            IRespondentSession respondentSession = RespondentContext.Current.Session;
            bool createNewPage = false;
            // Only positive question ids are replayed; any other id goes straight to the failure
            // handling below.
            if (sequenceQuestion.Id > 0)
            {
                // sequenceBlockEndIndex is the position of the question's block element. A page
                // whose block lies after it means the replay has left the target block.
                var sequenceStartIndex = respondentSequence.FindIndex(sequenceQuestion.Id);
                var sequenceBlockEndIndex = respondentSequence.FindIndex(sequenceQuestion.GetBlock().Id);
                // For a start or resume question its own index becomes the threshold, so
                // completion questions at or before it do not mark the respondent completed during
                // the replay.
                var completedQuestionIndex = isStartOrResumeQuestion ?
                    sequenceStartIndex : -1;
                while (respondentSequence.Current != null)
                {
                    try
                    {
                        var questionIndex = respondentSequence.Index;
                        // -1 on the first pass, so the progress check below cannot match before
                        // any page has been calculated.
                        var previousMatrix = candidatePageDefinition?.Matrix ?? -1;
                        candidatePageDefinition = ExecuteGoToNextPage(respondentSession, respondentSequence, completedQuestionIndex);
                        // When neither the sequence index nor the page matrix changed, navigation
                        // made no progress; the loop stops instead of spinning forever.
                        if (questionIndex == respondentSequence.Index && previousMatrix == candidatePageDefinition.Matrix)
                            break;
                        // Each calculated page is pushed onto the history, just as a real forward
                        // step would leave it.
                        StackCurrentPage();
                        var hasMatchingQuestion = candidatePageDefinition.HasQuestion(sequenceQuestion.Id);
                        // Either the page contains the target, or the sequence has already moved
                        // past the target's position.
                        if (hasMatchingQuestion || respondentSequence.Index > sequenceStartIndex)
                        {
                            // The page is accepted when it is in the expected loop iteration or
                            // the sequence has already reached a block after the target's block.
                            // Example: when the target block's matrix is 2, pages of iteration 1
                            // are passed over.
                            if (candidatePageDefinition.Matrix == candidateBlockMatrix
                                || respondentSequence.FindIndex(candidatePageDefinition.BlockId) > sequenceBlockEndIndex)
                            {
                                createNewPage = true;
                                // When the accepted page does not contain the target, it already
                                // lies past it, so the extra step to the next page is cancelled.
                                if (returnNextPage && !hasMatchingQuestion && respondentSequence.Index >= sequenceStartIndex)
                                    returnNextPage = false;
                                break;
                            }
                        }
                    }
                    catch (QuestionnaireFlowInfiniteLoopException)
                    {
                        // An infinite-loop exception from navigation is treated as reaching the
                        // end point, and the page found so far is kept.
                        createNewPage = true;
                        break;
                    }
                }
            }
            // When no page was accepted, the sequence goes back to its first element and the
            // context is cleared, so the respondent restarts from the beginning; the warning
            // records what was searched for.
            if (!createNewPage)
            {
                respondentSequence.Reset();
                respondentSequence.MoveNext();
                RespondentContext.Current.CurrentPage = null;
                RespondentContext.Current.Session.DisplayedPages.Clear();
                Logger.Warning("Recalculating respondent question flow on survey recap failed. Was looking for QuestionId:{0}, Matrix:{1} in Questionnaire ID : {2}",
                    sequenceQuestion.Id, candidateBlockMatrix, RespondentContext.Current.Project.Settings.Id);
            }
            RespondentContext.Current.InfiniteSequenceLoopValidator.Clear();
            // Advances one more page only when asked and when the page found is not the last one.
            if (returnNextPage && !candidatePageDefinition.IsLastPage)
            {
                candidatePageDefinition = ExecuteGoToNextPage(respondentSession, respondentSequence);
                // When the following page is empty or its earlier questions are not all answered,
                // the respondent is put back on the previous page instead.
                if (candidatePageDefinition.IsEmpty || !candidatePageDefinition.PreviousQuestionsAnswered())
                {
                    Logger.Trace("Last block/questions are all skipped, moving back to the previous page");
                    candidatePageDefinition = GoToPreviousPage();
                }
                StackCurrentPage();
                RespondentContext.Current.InfiniteSequenceLoopValidator.Clear();
            }
            Logger.Debug($"Recalculating respondent question flow on survey recap succeeded. Found QuestionId:{sequenceQuestion.Id}, Matrix:{candidateBlockMatrix}");
            return candidatePageDefinition;
        }

        /// <summary>
        /// Discards the history entry of the page being left, then pops earlier pages until one
        /// produces a non-empty definition. Pre-load actions are not run, so logic cannot redirect
        /// backward navigation.
        /// </summary>
        public PageDefinition GoToPreviousPage()
        {
            var respondentSession = RespondentContext.Current.Session;
            PageDefinition definition = null;
            // This first pop drops the page the respondent is leaving; the loop then works on the
            // pages before it.
            respondentSession.DisplayedPages.Pop();
            while ((definition == null || definition.IsEmpty) && respondentSession.DisplayedPages.Count > 0)
            {
                RespondentContext.Current.CurrentPage = respondentSession.DisplayedPages.Pop();
                definition = ExecuteGoToCurrentPage(false);
            }

            // When the history runs out without a non-empty page, clearing the current page makes
            // ExecuteGoToCurrentPage calculate the first page from the start.
            if (definition == null || definition.IsEmpty)
            {
                if (respondentSession.DisplayedPages.Count == 0)
                {
                    RespondentContext.Current.CurrentPage = null;
                    definition = ExecuteGoToCurrentPage(false);
                }
            }

            Logger.Trace("Survey Display History: record hidden or displayed questions on backwards navigation");

            // Each question on the page returned is recorded: skipped questions as Hidden, all
            // others as Displayed.
            var entries = definition.Questions
                .Select(question => (question.Question, question.IsSkipped ? SurveyDisplayHistoryType.Hidden : SurveyDisplayHistoryType.Displayed));
            SetSurveyDisplayHistory(entries);

            return definition;
        }

        public PageDefinition GoToNextPage()
        {
            return ExecuteGoToNextPage();
        }

        /// <summary>
        /// Jumps into the shortcut with the given id. When the data provider has no such shortcut,
        /// the current page is shown again with its pre-load actions.
        /// </summary>
        public PageDefinition GoToShortcutPage(int _shortcutId)
        {
            var shortcut = project.GetQuestionnaireDataProvider().GetShorcut(_shortcutId);

            PageDefinition definition;

            if (shortcut != null)
            {
                // Any shortcut already active is left first, so the new sequence is built from the
                // main-context page and shortcuts are not stacked inside each other.
                QuitRespondentFromCurrentShortcut();
                using (var sequence = new RespondentQuestionSequence(project, RespondentContext.Current.Session, RespondentContext.Current.CurrentPage))
                {
                    // The sequence is placed on the shortcut's block. Passing the shortcut makes
                    // GoToNextSequencePage build a shortcut page for that block.
                    sequence.MoveToBlock(shortcut.BlockId);
                    definition = GoToNextSequencePage(sequence, shortcut);
                }
            }
            else
            {
                return ExecuteGoToCurrentPage();
            }

            return definition;
        }

        /// <summary>
        /// A temporary one-question page at matrix 1 anchors a new sequence at the question. The
        /// sequence steps back one element, the next page is calculated and stacked, and the result
        /// returned is what Navigate(Current) gives for the page now current.
        /// </summary>
        public PageDefinition GoToQuestionPage(SequenceQuestion question)
        {
            var triggeringPage = PageFactory.Create(new List<int> { question.Id }, question.GetBlock().Id, 1);
            using (var sequence = new RespondentQuestionSequence(project, RespondentContext.Current.Session, triggeringPage))
            {
                sequence.MovePrevious();
                GoToNextSequencePage(sequence);
                StackCurrentPage();
            }

            return RespondentContext.Current.Project.Navigate(RespondentNavigationAction.Current);
        }
        #endregion

        #region Internal

        /// <summary>
        /// Returns None when no page is current, for example before the first page. It reads
        /// CurrentPage directly, without the history fallback.
        /// </summary>
        private ActionLogicResult ExecutePostAnswerActions(RespondentQuestionSequence questionSequence, int startOrResumeQuestionIndex)
        {
            var respondentPage = RespondentContext.Current.CurrentPage;

            return respondentPage == null ?
                ActionLogicResult.None :
                project.QuestionnaireLogic.ExecuteQuestionPostAnswerActions(GeneratePageDefinitionFromRespondentPage(respondentPage), questionSequence, startOrResumeQuestionIndex);

        }

        /// <summary>
        /// Writes the page's matrix back to the session for its block, so later GetBlockMatrix
        /// calls for that block see this iteration.
        /// </summary>
        private void SetBlockMatrixFromPage(PageDefinition _page)
        {
            RespondentContext.Current.Session.SetBlockMatrix(_page.BlockId, _page.Matrix);
        }

        /// <summary>
        /// Falls back to the project's current theme when the page has no question, the first
        /// question has no block, the block has no theme, or the block asks for the default theme.
        /// </summary>
        private void SetPageTheme(PageDefinition definition)
        {
            // use the block theme of the first question on the page
            var firstPageQuestion = definition.Questions.FirstOrDefault();
            Evsano.API.Entities.IBlock parentBlock = null;
            if (firstPageQuestion != null)
            {
                parentBlock = firstPageQuestion.DataQuestion.Block;
            }
            if (parentBlock == null || parentBlock.Theme == null || parentBlock.UseDefaultTheme)
            {
                definition.Theme = project.ThemeManager.CurrentTheme;
                return;
            }
            definition.Theme = parentBlock.Theme;
        }
        #region go to next page

        /// <summary>
        /// Builds a disposable sequence placed at the current page, and disposes of it once the
        /// next page has been calculated.
        /// </summary>
        private PageDefinition ExecuteGoToNextPage()
        {
            var respondentSession = RespondentContext.Current.Session;
            using (var sequence = new RespondentQuestionSequence(project, respondentSession, RespondentContext.Current.CurrentPage))
            {
               return ExecuteGoToNextPage(respondentSession, sequence);
            }
        }

        /// <summary>
        /// Post-answer actions of the page being left run first. When they move the sequence, any
        /// shortcut is left before the next page is calculated from the new position.
        /// </summary>
        private PageDefinition ExecuteGoToNextPage(IRespondentSession respondentSession, RespondentQuestionSequence questionSequence, int startOrResumeQuestionIndex = -1)
        {
            if (GetCurrentRespondentPage() != null)
            {
                SequenceElement sequenceElement = questionSequence.Current;
                ActionLogicResult actionLogicResult = ExecutePostAnswerActions(questionSequence, startOrResumeQuestionIndex);

                // Reference comparison: a different Current element means the actions repositioned
                // the sequence.
                if (sequenceElement != questionSequence.Current)
                {
                    QuitRespondentFromCurrentShortcut();
                    // When resume logic interrupted the actions, the method calls itself with the
                    // same sequence, so post-answer actions run again for the page that is current
                    // after leaving the shortcut.
                    if (actionLogicResult == ActionLogicResult.InterruptedByResume)
                    {
                        return ExecuteGoToNextPage(respondentSession, questionSequence, startOrResumeQuestionIndex);
                    }
                }
            }

            return GoToNextSequencePage(questionSequence, null, startOrResumeQuestionIndex);
        }

        /// <summary>
        /// Leaves the shortcut and follows its exit setting: NextBlock calculates the next page,
        /// and any other value shows the main-context page again.
        /// </summary>
        private PageDefinition ExecuteExitToActionFromShortcut(IRespondentSession _respondentSession)
        {
            if (QuitRespondentFromCurrentShortcut().ShortcutExitTo == ShortcutExitToType.NextBlock)
                return ExecuteGoToNextPage();
            else
                return ExecuteGoToCurrentPage();
        }

        /// <summary>
        /// Shows the page the respondent is on. A missing page, or a page without question ids, is
        /// replaced by a newly calculated next page, and pre-load actions can also redirect to the
        /// next page.
        /// </summary>
        private PageDefinition ExecuteGoToCurrentPage(bool executePreLoad = true)
        {
            var session = RespondentContext.Current.Session;

            var page = GetCurrentRespondentPage();
            if (page == null || page.QuestionIds.Count == 0)
            {
                using (var questionSequence = new RespondentQuestionSequence(project, session, RespondentContext.Current.CurrentPage))
                {
                    return GoToNextSequencePage(questionSequence);
                }
            }

            var definition = GeneratePageDefinitionFromRespondentPage(page);

            if (executePreLoad && !definition.IsEmpty)
            {
                var questionSequence = new RespondentQuestionSequence(project, session, RespondentContext.Current.CurrentPage);

                // The modified flag is cleared first, so IsModified afterwards reflects only what
                // these pre-load actions changed.
                questionSequence.ResetModifiedState();
                project.QuestionnaireLogic.ExecuteQuestionPreLoadAction(definition, questionSequence, -1);

                // Pre-load logic moved the sequence: the loop validator is cleared, any shortcut
                // is left, and the next page is calculated from the new position.
                if (questionSequence.IsModified)
                {
                    RespondentContext.Current.InfiniteSequenceLoopValidator.Clear();
                    QuitRespondentFromCurrentShortcut();
                    return GoToNextSequencePage(questionSequence);
                }
            }
            return definition;
        }

        /// <summary>
        /// Rebuilds a definition from the question ids stored on the page. Besides returning it,
        /// the method updates the session's block matrix and the progression position.
        /// </summary>
        private PageDefinition GeneratePageDefinitionFromRespondentPage(RespondentPage respondentPage)
        {
            var definition = new PageDefinition
            {
                Matrix = respondentPage.Matrix,
                BlockId = respondentPage.BlockId
            };

            if (respondentPage.QuestionIds.Count > 0)
            {
                foreach (int questionId in respondentPage.QuestionIds)
                {
                    var dataQuestion = project.GetQuestionnaireDataProvider().GetQuestion(questionId);
                    // Questions whose type has HasNoRender are left out unless the project uses
                    // S2, so the definition can hold fewer questions than the page.
                    if (RespondentContext.Current.Project.UseS2 || !dataQuestion.Type.HasNoRender)
                    {
                        // The question is looked up through the project's QuestionnaireFlow, not
                        // through the local sequence field.
                        var sequenceQuestion = project.QuestionnaireFlow.QuestionnaireSequence.GetSequenceQuestion(questionId);
                        definition.AddQuestion(new PageQuestion
                        {
                            Question = sequenceQuestion,
                            DataQuestion = project.GetQuestionnaireDataProvider().GetQuestion(sequenceQuestion.Id)
                        });
                    }
                }

                // Both branches store the page's matrix for its block in the session, including
                // pages without questions.
                SetBlockMatrixFromPage(definition);

                // Start, resume, shortcut and quit pages are marked volatile.
                definition.IsVolatilePage = respondentPage is RespondentStartPage || respondentPage is RespondentResumePage ||
                    respondentPage is RespondentShortcutPage || respondentPage is RespondentQuitPage;

                definition.IsFirstPage = IsRespondentLocatedAtFirstPage(respondentPage);
                // This overload tests the context's current page, not respondentPage, for being
                // last.
                definition.IsLastPage = IsRespondentLocatedAtLastPage();
                SetPageTheme(definition);
                // Also sets respondentPage.Position, which GetCurrentPage later compares with the
                // session's progression.
                SetQuestionnaireProgression(respondentPage);
            }
            else
            {
                SetBlockMatrixFromPage(definition);
            }

            return definition;
        }

        /// <summary>
        /// Calculates the next page and decides what happens to it. Empty pages are recorded as
        /// hidden and skipped unless they are last, and pages changed by pre-load logic are
        /// recorded as skipped and replaced. Leaving the shortcut block triggers the shortcut's
        /// exit action. Otherwise the page becomes current and its questions are written to the
        /// display history.
        /// </summary>
        private PageDefinition GoToNextSequencePage(RespondentQuestionSequence questionSequence, IShortcut shortcut = null, int startOrResumeQuestionIndex = -1)
        {
            // Entering a new shortcut first leaves the current one, so the block id read next
            // refers to the main context.
            if (shortcut != null)
                QuitRespondentFromCurrentShortcut();

            // Read before the new page becomes current; a value here means this step started
            // inside a shortcut.
            int? currentShortcutBlockId = GetCurrentShortcutBlockId();
            PageDefinition calculatedPageDefinition;
            RespondentPage calculatedRespondentPage = null;

            if (shortcut == null)
                calculatedRespondentPage = GenerateRespondentPage(questionSequence, out calculatedPageDefinition, startOrResumeQuestionIndex);
            else
                calculatedRespondentPage = GenerateShortcutRespondentPage(questionSequence, shortcut.BlockId, shortcut.ExitTo, out calculatedPageDefinition);

            // The validator gets the page's matrix and its first question id; a page with no
            // question ids reports 0.
            RespondentContext.Current.InfiniteSequenceLoopValidator.AddVisitedQuestion(calculatedRespondentPage.Matrix, calculatedRespondentPage.QuestionIds.FirstOrDefault());

            // A shortcut ends when the next page is empty or its first question belongs to another
            // block; the shortcut's exit action then decides where the respondent goes.
            if (currentShortcutBlockId.HasValue && (!calculatedPageDefinition.Questions.Any() || calculatedPageDefinition.Questions.First().DataQuestion.BlockId != currentShortcutBlockId))
            {
                return ExecuteExitToActionFromShortcut(RespondentContext.Current.Session);
            }

            calculatedPageDefinition.IsLastPage = IsRespondentLocatedAtLastPage(questionSequence);

            // A non-empty page becomes current before pre-load actions run, so those actions see
            // it as the page on display.
            if (!calculatedPageDefinition.IsEmpty)
            {
                RespondentContext.Current.CurrentPage = calculatedRespondentPage;
                calculatedPageDefinition.IsFirstPage = IsRespondentLocatedAtFirstPage(calculatedRespondentPage);

                questionSequence.ResetModifiedState();
                project.QuestionnaireLogic.ExecuteQuestionPreLoadAction(calculatedPageDefinition, questionSequence, startOrResumeQuestionIndex);

                // Pre-load logic moved the sequence: every question on the page is recorded as
                // Skipped, the page is dropped, and the method recurses from the new position with
                // the same start or resume index.
                if (questionSequence.IsModified)
                {
                    Logger.Trace("Survey Display History: record skipped questions");

                    var skippedQuestions = calculatedPageDefinition.Questions.Select(question => question.Question);
                    SetSurveyDisplayHistory(skippedQuestions, SurveyDisplayHistoryType.Skipped);

                    RespondentContext.Current.CurrentPage = null;
                    QuitRespondentFromCurrentShortcut();
                    return GoToNextSequencePage(questionSequence, null, startOrResumeQuestionIndex);
                }

                // Passes the working sequence along, so no second sequence has to be created for
                // the progression.
                SetQuestionnaireProgression(calculatedRespondentPage, questionSequence);
            }
            else
            {
                // An empty page is never shown; its skipped questions are recorded as Hidden.
                Logger.Trace("Survey Display History: record hidden questions");

                var hiddenQuestions = calculatedPageDefinition.Questions
                    .Where(question => question.IsSkipped).Select(question => question.Question);

                SetSurveyDisplayHistory(hiddenQuestions, SurveyDisplayHistoryType.Hidden);

                // Hiding an active completion question that lies after the start or resume point
                // completes the respondent. With the default index -1, any hidden active
                // completion question counts.
                if (hiddenQuestions.Any(q => q.IsCompletion && q.IsActive && questionSequence.FindIndex(q.Id) > startOrResumeQuestionIndex))
                {
                    RespondentContext.Current.Project.MarkRespondentAsCompleted();
                }

                // Empty pages keep the recursion going until a page has content or the sequence
                // reaches its last page.
                if (!calculatedPageDefinition.IsLastPage)
                {
                    return GoToNextSequencePage(questionSequence, shortcut, startOrResumeQuestionIndex);
                }

                // An empty last page still becomes current, so the respondent ends on it.
                RespondentContext.Current.CurrentPage = calculatedRespondentPage;
            }
            // Failures while recording display history are logged and never stop navigation; the
            // calculated page is returned either way.
            try
            {
                // A question id set on the session marks a direct navigation target for this
                // forward step.
                var directNavigationQuestionId = RespondentContext.Current.Session.NavigateToBlockWithQuestionId;
                var displayedPages = RespondentContext.Current.Session.DisplayedPages;

                var isDirectNavigation = directNavigationQuestionId != null;

                Logger.Trace("Survey Display History: record hidden or displayed questions on forward navigation");

                bool isQuestionActive = isDirectNavigation && questionSequence.HasElement(directNavigationQuestionId.Value)
                                        && questionSequence.GetElementById<SequenceQuestion>(directNavigationQuestionId.Value).IsActive;

                bool isQuestionOnCurrentPage = isDirectNavigation &&
                                               calculatedPageDefinition.Questions.Any(question =>
                                                   question.Question.Id ==
                                                   directNavigationQuestionId.Value);

                bool isQuestionOnPreviousPage = isDirectNavigation && displayedPages.Any(displayedPage =>
                    displayedPage.QuestionIds.Any(id => id == directNavigationQuestionId.Value));

                //skip on direct navigation to an active question that is neither part of the current page nor part of a previous page
                if (isDirectNavigation && isQuestionActive && !isQuestionOnCurrentPage && !isQuestionOnPreviousPage)
                {
                    // Pages passed on the way to a direct navigation target are returned without
                    // Displayed or Hidden entries.
                    return calculatedPageDefinition;
                }

                var entries = calculatedPageDefinition.Questions
                    .Select(question => (question.Question,
                        question.IsSkipped ? SurveyDisplayHistoryType.Hidden : SurveyDisplayHistoryType.Displayed));

                SetSurveyDisplayHistory(entries);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Survey Display History: error when recording hidden or displayed questions on forward navigation");
            }
            return calculatedPageDefinition;
        }

        /// <summary>
        /// Returns a lazy query, so each enumeration calls GetElements again with a new randomizer
        /// built from respondentId.
        /// </summary>
        private IEnumerable<SequenceElement> GetQuestions(SequenceBlock block, int respondentId = 0)
        {
            var randomizer = new SequenceRandomizer(respondentId);
            return block.GetElements(randomizer).Where(element => element is SequenceQuestion);
        }

        #endregion

        #region Page Definition

        /// <summary>
        /// Starts a definition from the block of the current page, or the first history page, and
        /// the session's matrix for that block; it is empty when no such page exists.
        /// </summary>
        private PageDefinition CreatePageDefinition()
        {
            PageDefinition definition;
            var currentDisplayedPage = GetCurrentRespondentPage();
            if (currentDisplayedPage != null)
            {
                definition = new PageDefinition { BlockId = currentDisplayedPage.BlockId, Matrix = RespondentContext.Current.Session.GetBlockMatrix(currentDisplayedPage.BlockId) };
            }
            else
            {
                definition = new PageDefinition();
            }
            return definition;
        }

        /// <summary>
        /// Handles loop repetition, then block skipping and section resets, then gathers the page's
        /// active questions. Inactive questions are recorded as they are met, and the page's block,
        /// matrix and theme are set.
        /// </summary>
        private PageDefinition CalculateNextPage(RespondentQuestionSequence respondentSequence, bool applyBlockLogic = true, int? blockId = null, bool isRecalculation = false, int startOrResumeQuestionIndex = -1)
        {
            var respondentId = RespondentContext.Current.Session.RespondentId;
            Logger.Trace("Determining next page for respondent (ID:{0})", respondentId);
            var definition = CreatePageDefinition();

            // A block or end element means the previous block's contents are finished, so a
            // looping block may rewind here for its next iteration.
            if (respondentSequence.Current is SequenceBlock || respondentSequence.Current is SequenceEnd)
                ExecuteLooping(RespondentContext.Current.Session, respondentSequence);

            if (respondentSequence.Current is SequenceBlock || respondentSequence.Current is SequencePageBreak)
            {
                // Each skipped block is passed over as a whole: all its questions are recorded as
                // SkippedBlock, completion is checked, and the sequence moves to the next block.
                while (applyBlockLogic && respondentSequence.Current is SequenceBlock block && project.QuestionnaireLogic.IsSkipped(block))
                {
                    Logger.Trace($"Survey Display History: record questions in skipped blocks");

                    var skippedQuestions = GetQuestions(block, respondentId);
                    SetSurveyDisplayHistory(skippedQuestions, SurveyDisplayHistoryType.SkippedBlock);

                    // Same completion rule as for hidden questions: an active completion question
                    // after the start or resume point marks the respondent completed.
                    if (skippedQuestions.Any(question => question is SequenceQuestion questionElement && questionElement.IsCompletion && questionElement.IsActive && respondentSequence.FindIndex(questionElement.Id) > startOrResumeQuestionIndex))
                    {
                        RespondentContext.Current.Project.MarkRespondentAsCompleted();
                    }

                    MoveRespondentSequenceToNextBlock(respondentSequence);
                }

                if (respondentSequence.Current is SequenceBlock currentBlock)
                {
                    definition.BlockId = currentBlock.Id;
                    definition.Matrix = RespondentContext.Current.Session.GetBlockMatrix(currentBlock.Id);
                    if (currentBlock.IsSection)
                    {
                        // Entering a section block empties the history, so backward navigation
                        // cannot go back before the start of the section.
                        RespondentContext.Current.Session.DisplayedPages.Clear();
                    }
                }
                // Steps past the block or page-break element itself, so question gathering starts
                // with the first element after it.
                respondentSequence.MoveNext();
            }

            // The iterator moves the sequence only as this loop asks for elements, so the break
            // below stops it at the question that ended the page.
            foreach (SequenceElement element in CalculateNextPageElements(respondentSequence, applyBlockLogic))
            {
                if (element is SequenceQuestion)
                {
                    var sequenceQuestion = element as SequenceQuestion;
                    if (sequenceQuestion.IsActive)
                    {
                        // When the page is limited to one block, the first active question from
                        // another block ends it, and the sequence moves one element further.
                        // Inactive questions never trigger this check.
                        if (blockId != null && element.Parent != null && sequenceQuestion.GetBlock().Id != blockId.Value)
                        {
                            respondentSequence.MoveNext();
                            break;
                        }
                        definition.AddQuestion(new PageQuestion { Question = sequenceQuestion, DataQuestion = project.GetQuestionnaireDataProvider().GetQuestion(element.Id) });
                    }
                    else
                    {
                        Logger.Trace("Survey Display History: record inactive questions");

                        // Inactive questions are never placed on a page; they are only recorded as
                        // Inactive.
                        SetSurveyDisplayHistory(sequenceQuestion, SurveyDisplayHistoryType.Inactive);
                    }
                }
            }

            var firstQuestion = definition.Questions.FirstOrDefault();

            if (firstQuestion != null && firstQuestion.DataQuestion.BlockId != definition.BlockId)
            {
                // don't know how to handle this so just make the block id and matrix = to
                // the parent block of the first question being displayed
                definition.BlockId = firstQuestion.DataQuestion.BlockId.Value;
                definition.Matrix = RespondentContext.Current.Session.GetBlockMatrix(firstQuestion.DataQuestion.BlockId.Value);
            }

            // The theme follows the block of the first question, which may have just replaced the
            // definition's block.
            SetPageTheme(definition);
            Logger.Trace("Next page for respondent (ID:{0}) contains questions {1}", respondentId,
                string.Join(",", definition.Questions.Select(q => string.Format("{0} (ID:{1})", q.Question.Name, q.Question.Id))));

            return definition;
        }

        /// <summary>
        /// Records each question with its own display type, one entry per tuple.
        /// </summary>
        private void SetSurveyDisplayHistory(IEnumerable<(SequenceQuestion question, SurveyDisplayHistoryType displayType)> entries)
        {
            foreach (var (question, displayType) in entries)
            {
                SetSurveyDisplayHistory(question, displayType);
            }
        }

        /// <summary>
        /// Records every element with the same display type.
        /// </summary>
        private void SetSurveyDisplayHistory(IEnumerable<SequenceElement> questions, SurveyDisplayHistoryType displayType)
        {
            foreach (var question in questions)
            {
                SetSurveyDisplayHistory(question, displayType);
            }
        }

        /// <summary>
        /// Adds one history entry for the session's survey and respondent, with the element's id
        /// and name.
        /// </summary>
        private void SetSurveyDisplayHistory(SequenceElement question, SurveyDisplayHistoryType displayType)
        {
            var controller = DataContext.Current.SurveyDisplayHistory;
            var surveyId = RespondentContext.Current.Session.SurveyId;
            var respondentId = RespondentContext.Current.Session.RespondentId;
            var data = new SurveyDisplayHistoryDTO
            {
                SurveyId = surveyId,
                QuestionId = question.Id,
                QuestionName = question.Name,
                RespondentId = respondentId,
                DisplayType = displayType
            };

            controller.AddSurveyDisplayHistoryEntry(data);
        }

        /// <summary>
        /// A lazy iterator that yields questions from the current position. It stops on a block, a
        /// page break or the end element, and also right after a question whose block sets
        /// AutoPageBreakAfterQuestion. Example: with Q1, Q2, page break, Q3, it yields Q1 and Q2
        /// and leaves the page break current.
        /// </summary>
        private IEnumerable<SequenceElement> CalculateNextPageElements(RespondentQuestionSequence respondentSequence, bool applyBlockLogic)
        {
            var element = respondentSequence.Current;

            // A sequence with no current element yields nothing.
            if (element != null)
            {
                do
                {
                    element = respondentSequence.Current;
                    if (element is SequenceBlock) break;
                    if (element is SequenceQuestion)
                    {
                        yield return element;

                        // After a question that forces a page break, the sequence moves one step
                        // so the next page starts at the following element.
                        if ((element as SequenceQuestion).GetBlock().AutoPageBreakAfterQuestion)
                        {
                            respondentSequence.MoveNext();
                            break;
                        }

                        // continue goes to the loop condition, which moves to the next element and
                        // stops at the end element.
                        continue;
                    }

                    if (element is SequencePageBreak) break;
                }
                while (respondentSequence.MoveNext() && !(respondentSequence.Current is SequenceEnd));
            }
        }

        /// <summary>
        /// Always moves at least once, so when the sequence already sits on a block it goes on to
        /// the next block. It stops at the last element when no block follows.
        /// </summary>
        private void MoveRespondentSequenceToNextBlock(RespondentQuestionSequence _respondentSequence)
        {
            while (_respondentSequence.MoveNext())
            {
                if (_respondentSequence.Current is SequenceBlock)
                    break;
            }
        }

        /// <summary>
        /// Rewinds a looping block when its contents have just finished and iterations remain.
        /// Example: with MaxLoopSize 3 and matrix 1, the sequence goes back to the block and the
        /// matrix becomes 2. Once the matrix reaches 3, the sequence moves on.
        /// </summary>
        private void ExecuteLooping(IRespondentSession respondentSession, RespondentQuestionSequence respondentSequence)
        {
            var currentBlock = respondentSequence.FindPreviousBlock();
            if (currentBlock != null)
            {
                var blockMatrix = respondentSession.GetBlockMatrix(currentBlock.Id);
                if (currentBlock.IsLooping && currentBlock.MaxLoopSize > blockMatrix)
                {
                    if (respondentSequence.MovePreviousTo(currentBlock))
                    {
                        var nextBlockMatrix = blockMatrix + 1;
                        respondentSession.SetBlockMatrix(currentBlock.Id, nextBlockMatrix);
                        Tracer.Add(new GenericTrace("BlockMatrixChangeMessage", currentBlock.Name, currentBlock.Id, nextBlockMatrix));
                    }
                    else
                    {
                        // Rewinding the sequence to the block must succeed once a repeat is due;
                        // otherwise navigation stops with this exception.
                        throw new Exception("Loop execution failed");
                    }
                }
            }
        }

        #endregion

        #region Page Location

        /// <summary>
        /// The respondent is on the first page when the history is empty, or when it holds only
        /// this page.
        /// </summary>
        private bool IsRespondentLocatedAtFirstPage(RespondentPage respondentPage)
        {
            return RespondentContext.Current.Session.DisplayedPages.Count == 0 ||
                   RespondentContext.Current.Session.DisplayedPages.Count == 1 && RespondentContext.Current.Session.DisplayedPages.Peek().Equals(respondentPage);
        }

        /// <summary>
        /// Checks the current page. When the sequence is not on the page's last question, it moves
        /// temporarily to the element after that question, tests, and then restores its position.
        /// </summary>
        private bool IsRespondentLocatedAtLastPage()
        {
            using (var sequence = new RespondentQuestionSequence(project, RespondentContext.Current.Session, RespondentContext.Current.CurrentPage))
            {
                var currentPage = GetCurrentRespondentPage();
                if (currentPage != null && currentPage.QuestionIds.Count > 0)
                {
                    if (sequence.Current.Id != currentPage.QuestionIds.Last())
                    {
                        var backup = sequence.Current;
                        try
                        {
                            sequence.Reset();
                            sequence.MoveToQuestion(currentPage.QuestionIds.Last());
                            sequence.MoveNext();
                            return IsRespondentLocatedAtLastPage(sequence);
                        }
                        finally
                        {
                            sequence.MoveTo(backup);
                        }
                    }
                }
                return IsRespondentLocatedAtLastPage(sequence);
            }
        }

        /// <summary>
        /// A shortcut page never counts as the last page, whatever the sequence position.
        /// </summary>
        private bool IsRespondentLocatedAtLastPage(RespondentQuestionSequence sequence)
        {
            return !((GetCurrentRespondentPage() is RespondentShortcutPage)) && IsSequenceLocatedAtLastPage(sequence);
        }

        private bool IsSequenceLocatedAtLastPage(RespondentQuestionSequence sequence)
        {
            // The block to check is the parent of the current element, or the block just finished
            // when the sequence sits on a block or the end element; a null current element gives
            // no block.
            var block = sequence.Current == null || !(sequence.Current is SequenceEnd || sequence.Current is SequenceBlock) ? sequence.Current?.Parent as SequenceBlock : sequence.FindPreviousBlock();
            // Last only when no loop iteration remains (for example, MaxLoopSize 3 at matrix 2
            // still has one more), the sequence is not on a question, and no question is ahead.
            return (block == null || !block.IsLooping || block.MaxLoopSize == RespondentContext.Current.Session.GetBlockMatrix(block.Id)) &&
                !(sequence.Current is SequenceQuestion) && !sequence.HasUpcomingQuestion();
        }

        /// <summary>
        /// Takes the most recent non-shortcut page that has questions, looking at the current page
        /// first and then the history. It stores the sequence position of that page's last question
        /// on the session and on respondentPage.
        /// </summary>
        private void SetQuestionnaireProgression(RespondentPage respondentPage, RespondentQuestionSequence sequence = null)
        {
            var lastPageWithQuestions = new[] { RespondentContext.Current.CurrentPage }
                .Union(RespondentContext.Current.Session.DisplayedPages)
                .Where(page => page != null && page is RespondentShortcutPage == false && page.QuestionIds.Count > 0).FirstOrDefault();
            // With no such page, progression goes back to 0 and respondentPage.Position is left as
            // it is.
            if (lastPageWithQuestions == null)
            {
                RespondentContext.Current.Session.SequenceProgressionPosition = 0;
                return;
            }

            // A sequence is created, and disposed of below, only when the caller passed none; a
            // sequence passed in is put back at its earlier element instead.
            bool disposeSequence = false;
            if (sequence == null)
            {
                disposeSequence = true;
                sequence = new RespondentQuestionSequence(project, RespondentContext.Current.Session, RespondentContext.Current.CurrentPage);
            }

            SequenceElement backup = sequence.Current;
            try
            {
                sequence.Reset();
                sequence.MoveToQuestion(lastPageWithQuestions.QuestionIds.Last());
                // This same value is what GetCurrentPage compares page positions against to detect
                // a page the respondent has gone back to.
                RespondentContext.Current.Session.SequenceProgressionPosition = sequence.BoundedPosition;
                respondentPage.Position = sequence.BoundedPosition;
            }
            finally
            {
                sequence.MoveTo(backup);
                if (disposeSequence)
                    sequence.Dispose();
            }
        }

        #endregion

        #endregion        
    }
}
