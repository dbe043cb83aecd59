/*
 * Gives a bidirectional cursor over one respondent's questionnaire flow. The flow enumerator only
 * moves forward, so each element it yields is appended to a buffer and index points into that
 * buffer. MoveNext replays buffered elements before pulling new ones, while backward moves and
 * seeks work inside the buffer. Several helpers (FindIndex, QuestionsOnSamePage,
 * HasUpcomingQuestion and the progress count) move the cursor and then put it back, which can pull
 * more of the flow into the buffer. The modified flag records movement since ResetModifiedState,
 * and the progress value cached for BoundedPosition is cleared when the cursor moves.
 */
using Evsano.API.SurveyEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement;
using static System.Net.Mime.MediaTypeNames;

namespace Torrira.SurveyEngine.BLL.SessionManagement
{
    public class RespondentQuestionSequence : IQuestionSequence, ISearchableQuestionSequence
    {
        /// <summary>
        /// HasElement and GetElementById enumerate this flow directly, independently of the cursor
        /// and buffer.
        /// </summary>
        private IEnumerable<SequenceElement> respondentQuestionnaireFlow;
        private IEnumerator<SequenceElement> questionSequence;
        /// <summary>
        /// Only grows by appending, so a buffered element keeps its index for the life of the
        /// instance.
        /// </summary>
        private List<SequenceElement> buffer; // always save elements from static questionSequence
        private IRespondentSession respondentSession;

        /// <summary>
        /// -1 means before the first element, where Current returns null.
        /// </summary>
        private int index;
        /// <summary>
        /// -1 means not yet computed.
        /// </summary>
        private int questionPosition; // used to cache the total progress
        private bool modified;

        /// <summary>
        /// -1 in either boundary means no progress boundary on that side.
        /// </summary>
        private int startQuestionId;
        private int endQuestionId;

        /// <summary>
        /// The flow enumerator must exist before positioning. ResetModifiedState runs after
        /// positioning, which sets the flag, so a new instance reports itself as unmodified.
        /// Boundary ids are read last, because only BoundedPosition uses them and it runs lazily.
        /// </summary>
        public RespondentQuestionSequence(IProject _project, IRespondentSession _respondentSession, RespondentPage currentPage)
        {
            index = -1;
            questionPosition = -1;
            buffer = new List<SequenceElement>();
            respondentSession = _respondentSession;
            respondentQuestionnaireFlow = _project.QuestionnaireFlow.GetRespondentQuestionnaireFlow(_respondentSession.Respondent.Id);
            questionSequence = respondentQuestionnaireFlow.GetEnumerator();
            PositionEnumeratorAtCurrentQuestion(_respondentSession, currentPage, respondentQuestionnaireFlow);
            ResetModifiedState();
            CalculateBoundaryQuestionsIndexes(_project);
        }

        public SequenceElement Current
        {
            get
            {
                if (index < 0 || index >= buffer.Count)
                    return null;

                return buffer[index];
            }
        }

        public int Index
        {
            get { return index; }
        }

        public int BoundedPosition
        {
            get
            {
                // -1 is also the result when the cursor lies outside the progress boundaries, so
                // in that case the value is recomputed on every read.
                if (questionPosition == -1)
                    questionPosition = CalculateBoundedProgress();

                return questionPosition;
            }
        }

        /// <summary>
        /// Return true if the enumerator has been modified since the last call to ResetModifiedState
        /// </summary>
        public bool IsModified
        {
            get { return modified; }
        }

        public virtual void Dispose()
        {
            questionSequence.Dispose();
            buffer = null;
            respondentSession = null;
        }

        object IEnumerator.Current
        {
            get { return this.Current; }
        }
        private void CalculateBoundaryQuestionsIndexes(IProject _project)
        {
            startQuestionId = _project.QuestionnaireFlow.QuestionnaireSequence.ProgressBarStartQuestion;
            endQuestionId = _project.QuestionnaireFlow.QuestionnaireSequence.ProgressBarEndQuestion;
        }

        /// <summary>
        /// Returns -1 when the cursor lies outside the start and end boundaries, and 0 when Current
        /// is a SequenceStart or an inactive question. Otherwise it replays the sequence from the
        /// start and counts active, non-secured questions whose index lies within the boundaries.
        /// With start at index 5, end at 20 and the cursor at 12, only the counted questions from
        /// index 5 up to the current one are included. FindIndex returns the last buffered index
        /// for an id it cannot find, which affects these comparisons.
        /// </summary>
        private int CalculateBoundedProgress()
        {
            int startIndex = FindIndex(startQuestionId);
            int endIndex = FindIndex(endQuestionId);

            // Checking if current index is within the start and end boundaries or those boundaries do not exist
            if ((startQuestionId == -1 || index >= startIndex) && (endQuestionId == -1 || index <= endIndex || QuestionsOnSamePage(buffer[endIndex], Current))
                || (startIndex > endIndex))
            {
                int progress = 0;

                // The cursor is saved here because the counting loop below moves it; it is
                // restored in the finally block.
                if (!(Current is SequenceStart) && !(Current is SequenceQuestion && !(Current as SequenceQuestion).IsActive))
                {
                    // we'll finish with the current element in its actual state, since we move the enumerator while counting
                    SequenceElement current = Current;

                    try
                    {
                        Reset();
                        SequenceBlock currentBlock = null;
                        int loopCount = 1;
                        // When a block element arrives while the current block is looping and
                        // loopCount is below MaxLoopSize, the cursor jumps back to that block's
                        // start. With MaxLoopSize 3, the block's questions are therefore counted
                        // three times before the next block is taken.
                        while (MoveNext())
                        {
                            SequenceBlock seqBlock = Current as SequenceBlock;
                            if (seqBlock != null)
                            {
                                // if current block is looping and bigger than 1, don't switch blocks until we are done with the loop
                                if (currentBlock != null && currentBlock.IsLooping && loopCount < currentBlock.MaxLoopSize)
                                {
                                    MoveToBlock(currentBlock.Id);
                                    loopCount++;
                                }
                                else
                                {
                                    currentBlock = seqBlock;
                                    loopCount = 1;
                                }
                            }
                            else
                            {
                                var question = Current as SequenceQuestion;
                                if (question != null && question.IsActive)
                                {
                                    // secured temporary variables are not counted
                                    if (!question.IsSecuredTemporaryVariable)
                                    {
                                        if ((startQuestionId == -1 || index >= startIndex) && (endQuestionId == -1 || index <= endIndex)
                                          || (startIndex > endIndex))
                                        {
                                            progress++;
                                        }
                                    }

                                    // stop when we hit ending boundary
                                    if(Current == current && loopCount == respondentSession.GetBlockMatrix(currentBlock.Id))
                                        break;
                                }
                            }
                        }
                    }
                    finally
                    {
                        // MoveTo rescans from the start and stops at the first buffered position
                        // holding the saved element.
                        MoveTo(current);
                    }
                }
                return progress;
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// questionPosition is cleared even when the move fails.
        /// </summary>
        public bool MoveNext()
        {
            questionPosition = -1;

            if (index < buffer.Count - 1)
            {
                index++;
                modified = true;
                return true;
            }

            // Pulls from the flow only once every buffered element has been replayed.
            if (questionSequence.MoveNext())
            {
                buffer.Add(questionSequence.Current);

                index++;
                modified = true;
                return true;
            }

            return false;
        }

        public SequenceElement PeekPrevious()
        {
            // At index 0 or -1, returns the flow enumerator's current element, which is the
            // element most recently appended to the buffer.
            if (index <= 0)
            {
                return questionSequence.Current;
            }

            return buffer[index - 1];
        }

        public bool MovePrevious()
        {
            // Never moves from 0 back to -1, so once the cursor has an element, Current stays
            // non-null when moving backwards.
            if (index <= 0)
            {
                return false;
            }

            questionPosition = -1;
            index--;
            modified = true;
            return true;
        }

        /// <summary>
        /// Moves the cursor before the start without resetting the flow enumerator or clearing the
        /// buffer, so the next MoveNext replays from the buffer.
        /// </summary>
        public void Reset()
        {
            index = -1;
            questionPosition = -1;
            modified = false;
        }

        public void ResetModifiedState()
        {
            modified = false;
        }

        /// <summary>
        /// Targets the last question of the given page, falling back to the top of the
        /// displayed-pages stack. If there is still no page and a block navigation question id is
        /// set, it moves to the block two parents above that question. It always finishes with one
        /// more MoveNext, so the cursor rests on the element after the target.
        /// </summary>
        private void PositionEnumeratorAtCurrentQuestion(IRespondentSession respondentSession, RespondentPage currentPage, IEnumerable<SequenceElement> respondentQuestionnaireFlow)
        {
            Reset();

            // last question in currentpage
            if (currentPage == null && respondentSession.DisplayedPages.Count > 0)
            {
                currentPage = respondentSession.DisplayedPages.Peek();
            }

            if (currentPage != null && currentPage.QuestionIds.Count > 0)
            {
                var lastQuestionId = currentPage.QuestionIds.Last();
                MoveToQuestion(lastQuestionId);
            }

            // fake skip back - move to the block start
            if (currentPage == null)
            {
                if (respondentSession.NavigateToBlockWithQuestionId != null)
                {
                    // Searches the flow itself rather than the buffer, and yields null if the
                    // question, or either of its parents, is missing.
                    var blockId = respondentQuestionnaireFlow.OfType<SequenceQuestion>().FirstOrDefault(e => e.Id == respondentSession.NavigateToBlockWithQuestionId.Value)?.Parent?.Parent?.Id;
                    if (blockId != null)
                    {
                        // Ensures Current is non-null, since MoveToBlock reads Current.Id before
                        // searching.
                        MoveNext();
                        MoveToBlock(blockId.Value);
                    }
                }
            }

            // == DANGER ZONE (Almost evil part) ====
            // we can't start parsing from constructor, because it is called within the engine.
            // Having said that, we must move next and force the sequence to regenerate the upcoming pathway
            // sessionreset, or not being in this method, leads to an endless loop

            MoveNext();
            modified = true;
        }

        /// <summary>
        /// Scanning backwards, the first SequenceEnd or SequenceBlock marks the boundary of the
        /// current block, and the next SequenceBlock found further back is returned. For [Block1,
        /// Q1, End, Block2, Q2] with index 4, Block2 sets the flag and Block1 is returned. Returns
        /// null if there is no such block.
        /// </summary>
        public SequenceBlock FindPreviousBlock()
        {
            bool foundEnd = false;

            for (int i = index; i >= 0; i--)
            {
                if (foundEnd && buffer[i] is SequenceBlock)
                {
                    return buffer[i] as SequenceBlock;
                }

                if (buffer[i] is SequenceEnd || buffer[i] is SequenceBlock)
                {
                    foundEnd = true;
                }
            }

            return null;
        }

        /// <summary>
        /// Compares by reference. On failure, the cursor is left at index 0 rather than restored,
        /// and the modified flag is not set.
        /// </summary>
        public bool MovePreviousTo(SequenceElement _element)
        {
            questionPosition = -1;

            while (index > 0)
            {
                index--;
                if (buffer[index] == _element)
                {
                    modified = true;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Scans from the start; on failure the cursor is left before the first element.
        /// </summary>
        public bool MoveTo(SequenceElement _element)
        {
            Reset();
            while (MoveNext())
            {
                if (Current == _element)
                {
                    modified = true;
                    return true;
                }
            }
            Reset();
            return false;
        }

        /// <summary>
        /// Moves the enumerator to the specified question
        /// </summary>
        public bool MoveToQuestion(int _questionId)
        {
            var prevIndex = this.index;
            while (MoveNext())
            {
                if (Current is SequenceQuestion && Current.Id == _questionId)
                {
                    modified = true;
                    return true;
                }
            }
            index = prevIndex;
            return false;
        }

        /// <summary>
        /// Current must be non-null on entry. If the block is not found, the cursor replays from
        /// the start to the first element whose id matches the remembered element's id.
        /// </summary>
        public bool MoveToBlock(int _blockId)
        {
            int currentElId = Current.Id;

            Reset();
            while (MoveNext())
            {
                if (Current is SequenceBlock && Current.Id == _blockId)
                {
                    modified = true;
                    return true;
                }
            }
            Reset();

            //if we didn't find block and ApplyAutoPageBreakAfterQuestion is on, move to current el. Additional checks in ApplyAutoPageBreakAfterQuestion will ensure
            //that session variables that were backed up while leaving the block won't be wrongly restored again
            while (MoveNext())
            {
                if (Current.Id == currentElId)
                    break;
            }
            return false;
        }

        public bool HasUpcomingQuestion()
        {
            // The index is restored afterwards, but the buffer growth and the modified flag set by
            // MoveNext remain.
            var currentIndex = this.index;
            try
            {
                while (MoveNext() && !(Current is SequenceQuestion)) { }
                return Current is SequenceQuestion;
            }
            finally
            {
                this.index = currentIndex;
            }
        }

        /// <summary>
        /// Returns false if a page break or block lies between the two elements, or if the start
        /// question's parent block has AutoPageBreakAfterQuestion set. If the end element is never
        /// reached, the result stays true unless a break was seen. The cursor is put back with
        /// MoveTo afterwards.
        /// </summary>
        private bool QuestionsOnSamePage(SequenceElement startQuestion, SequenceElement endQuestion)
        {
            var current = Current;

            bool questionsOnSamePage = true;
            MoveToQuestion(startQuestion.Id);
            while (MoveNext() && Current != endQuestion)
            {
                if (Current is SequencePageBreak || Current is SequenceBlock)
                {
                    questionsOnSamePage = false;
                    break;
                }
            }

            if (startQuestion.Parent is SequenceBlock && (startQuestion.Parent as SequenceBlock).AutoPageBreakAfterQuestion)
            {
                questionsOnSamePage = false;
            }

            MoveTo(current);
            return questionsOnSamePage;
        }

        /// <summary>
        /// Return the index of an element in the sequence
        /// </summary>
        public int FindIndex(int elementId)
        {
            int currentIndex = this.index;
            try
            {
                this.Reset();
                while (MoveNext() && Current.Id != elementId)
                { }
                return index;
            }
            finally
            {
                this.Reset();
                this.index = currentIndex;
            }
        }

        /// <summary>
        /// Return true if an element with specified id is present in the sequence
        /// </summary>
        public bool HasElement(int elementId)
        {
            return this.respondentQuestionnaireFlow.Any(element => element.Id == elementId);
        }

        public T GetElementById<T>(int elementId) where T : SequenceElement
        {
            // First throws InvalidOperationException when no element has that id, and the as cast
            // yields null when the element is not of type T.
            return this.respondentQuestionnaireFlow.First(element => element.Id == elementId) as T;
        }
    }
}
