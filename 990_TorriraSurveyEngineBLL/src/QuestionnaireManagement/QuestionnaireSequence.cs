using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.SAT;
using Evsano.API.Exceptions.SurveyEngine;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic;
using Torrira.SurveyEngine.DAL;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic.Action;
using Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic.Quota;

namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement {
    /// <summary>
    /// Defines the questionnaire flow through its blocks and questions
    /// </summary>
    public partial class QuestionnaireSequence : IQuestionnaireSequence {

        #region Fields

        /// <summary>
        /// The root group for the questionnaire questions sequence
        /// </summary>
        private BlockSequence blockSequence;

        /// <summary>
        /// Holds the elements of the respondent's sequence when no randomization is executed
        /// </summary>
        private List<SequenceElement> baseSequence;

        /// <summary>
        /// Caches all questions by id
        /// </summary>
        private Dictionary<int, SequenceQuestion> questions;

        /// <summary>
        /// Caches all blocks by id
        /// </summary>
        private Dictionary<int, SequenceBlock> blocks;

        /// <summary>
        /// Caches all questions ids by variable name
        /// </summary>
        private Dictionary<string, int> variableIds;

        /// <summary>
        /// Caches all variable names
        /// </summary>
        private string[] variableNames;

        /// <summary>
        /// Holds the projected number of questions for the sequence
        /// </summary>
        private int projectedQuestionCount;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="_unitOfWork"></param>
        /// <param name="_questionnaire"></param>
        /// <param name="_questionnaireQuota"></param>
        public QuestionnaireSequence(IUnitOfWork _unitOfWork, IQuestionnaireVersion _questionnaire, IQuestionnaireQuota _questionnaireQuota) {
            // Builds everything eagerly, so a questionnaire with no cached questions or no
            // variables fails here rather than at the first lookup.
            this.Initialize(_unitOfWork, _questionnaire, _questionnaireQuota);
        }

        /// <summary>
        /// Initializes the questionnaire sequence properties
        /// </summary>
        /// <param name="_unitOfWork"></param>
        /// <param name="_questionnaire"></param>
        /// <param name="_questionnaireQuota"></param>
        private void Initialize(IUnitOfWork _unitOfWork, IQuestionnaireVersion _questionnaire, IQuestionnaireQuota _questionnaireQuota) {
            // Must run before the sequence is built: element creation compares ids against
            // StartQuestion and CompletionQuestion.
            this.InitializeSpecialQuestions(_questionnaire);
            // Must also run before InitializeBaseSequenceCache, which uses the progress-bar bounds
            // to count questions.
            this.InitializeProgressBarStartAndEndQuestion(_questionnaire);
            this.InitializeQuestionSequence(_unitOfWork, _questionnaire, _questionnaireQuota);
            // Needs the finished block tree; it is walked once with a fixed seed to fill the
            // caches.
            this.InitializeBaseSequenceCache();
            // Replaces the variableIds dictionary created during InitializeQuestionSequence.
            this.InitalizeVariablesNames(_unitOfWork, _questionnaire);
            // Runs last because it checks both the question cache and the variable names.
            this.ValidateBaseSequence();
        }

        /// <summary>
        /// Intitializes the special questions (start and end)
        /// </summary>
        /// <param name="questionnaire"></param>
        private void InitializeSpecialQuestions(IQuestionnaireVersion questionnaire) {
            IQuestion completionQuestion = questionnaire.SurveyOption.CompletionQuestion;
            IQuestion startQuestion = questionnaire.SurveyOption.StartQuestion;

            // -1 means no completion question; no question matches it, so IsCompletion stays false
            // everywhere.
            this.CompletionQuestion = (completionQuestion != null ? completionQuestion.Id : -1);
            this.StartQuestion = (startQuestion != null ? startQuestion.Id : -1);
        }

        private void InitializeProgressBarStartAndEndQuestion(IQuestionnaireVersion questionnaire) {
            IQuestion progressBarStartQuestion = questionnaire.SurveyOption.ProgressionStartQuestion;
            IQuestion progressBarEndQuestion = questionnaire.SurveyOption.ProgressionEndQuestion;

            if(progressBarStartQuestion != null && progressBarEndQuestion != null) {
                // Bounds that are out of order, comparing block position first and then question
                // position within the block, disable the progress bar range entirely.
                if(progressBarStartQuestion.Block.Position > progressBarEndQuestion.Block.Position ||
                    progressBarStartQuestion.Block.Position == progressBarEndQuestion.Block.Position &&
                    progressBarStartQuestion.Position > progressBarEndQuestion.Position) {
                    // Both bounds are reset together, so a range is never half-defined after an
                    // inverted configuration.
                    this.ProgressBarStartQuestion = this.ProgressBarEndQuestion = -1;
                    return;
                }
            }

            // With only one bound set, the other stays -1. A missing start counts from the first
            // question, and a missing end counts through the last.
            this.ProgressBarStartQuestion = (progressBarStartQuestion != null ? progressBarStartQuestion.Id : -1);
            this.ProgressBarEndQuestion = (progressBarEndQuestion != null ? progressBarEndQuestion.Id : -1);
        }

        /// <summary>
        /// Intializes the questionnaire's questions sequence
        /// </summary>
        /// <param name="unitOfWork">A <see cref="IUnitOfWork"/> instance</param>
        /// <param name="questionnaire">A <see cref="IQuestionnaireVersion"/> instance</param>
        /// <param name="questionnaireQuota">A <see cref="IQuestionnaireQuota"/> instance</param>
        private void InitializeQuestionSequence(IUnitOfWork unitOfWork, IQuestionnaireVersion questionnaire, IQuestionnaireQuota questionnaireQuota) {
            var sequenceRandomizations = new SequenceRandomizations(questionnaire.SurveyOption.BlocksRandomizations);
            this.variableIds = new Dictionary<string, int>();

            // The root group has no randomization and no parent, so its own elements keep their
            // order.
            this.blockSequence = CreateNewSequence<BlockSequence>(null, null);
            this.blockSequence.AddElement(new SequenceStart());

            // Blocks are loaded in Position order, and randomization ranges are found by walking
            // this single enumerator. The recursive calls share it and advance it for each other.
            var blockEnumerator = unitOfWork.Blocks.GetQueryable().Include("Items").Where(block => block.QuestionnaireId == questionnaire.Id && block.Version == questionnaire.Version).OrderBy(block => block.Position).ToList().GetEnumerator();
            // -1 as the end id means the root consumes every remaining block.
            this.CreateBlockSequenceRecursive(sequenceRandomizations, blockEnumerator, this.blockSequence, questionnaireQuota, -1);
            this.blockSequence.AddElement(new SequenceEnd());
        }

        /// <summary>
        /// Creates a cache of this sequence
        /// </summary>
        private void InitializeBaseSequenceCache() {

            // Seed 0 gives one fixed, repeatable ordering for the caches. The questions and blocks
            // are the same for every respondent; only their order differs.
            this.baseSequence = this.GetRespondentSequence(new SequenceRandomizer(0)).ToList();

            this.questions = new Dictionary<int, SequenceQuestion>();
            this.blocks = new Dictionary<int, SequenceBlock>();
            this.projectedQuestionCount = 0;

            var questionPagesMultiplier = 1;
            var questionsOnPage = 0;

            // With no start bound, counting begins at the first question.
            var hasFoundProgressBarStartQuestion = this.ProgressBarStartQuestion == -1;
            var hasFoundProgressBarEndQuestion = false;

            foreach(var sequenceElement in this.baseSequence) {
                //
                // Questions
                //
                if(sequenceElement is SequenceQuestion sequenceQuestion) {
                    if(sequenceQuestion.Id == this.ProgressBarStartQuestion) {
                        hasFoundProgressBarStartQuestion = true;
                    }

                    if(!sequenceQuestion.IsSecuredTemporaryVariable && sequenceQuestion.IsActive) {
                        // Only active questions that are not secured temporary variables, and that
                        // fall inside the progress bar range, are counted. The start question
                        // itself is included.
                        if(hasFoundProgressBarStartQuestion && !hasFoundProgressBarEndQuestion)
                            questionsOnPage++;
                    }

                    // The end question was counted above, before this flag is set, so the range
                    // includes both bounds.
                    if(sequenceQuestion.Id == this.ProgressBarEndQuestion) {
                        hasFoundProgressBarEndQuestion = true;
                    }

                    // Add throws if the same question id shows up twice in the tree.
                    this.questions.Add(sequenceQuestion.Id, sequenceQuestion);
                }

                //
                // Block
                //
                else if(sequenceElement is SequenceBlock sequenceBlock) {
                    // Questions counted since the previous block are credited with that block's
                    // loop multiplier before the multiplier is reset. For example, 3 questions in
                    // a block looping at most 4 times adds 12.
                    this.projectedQuestionCount += questionsOnPage * questionPagesMultiplier;

                    // Non-looping blocks, and loops with MaxLoopSize of 0 or less, count once.
                    questionPagesMultiplier = sequenceBlock.IsLooping ? Math.Max(1, sequenceBlock.MaxLoopSize) : 1; //Infinite (-1) loop size is interpreted as 1 page repetition
                    questionsOnPage = 0;

                    this.blocks.Add(sequenceBlock.Id, sequenceBlock);
                }

                else if(sequenceElement is SequenceEnd) {
                    // Flushes the count for the last block, which no following block would flush.
                    this.projectedQuestionCount += questionsOnPage * questionPagesMultiplier;
                }
            }
        }

        /// <summary>
        /// Initializes the sequence variables names
        /// </summary>
        /// <param name="unitOfWork"></param>
        /// <param name="questionnaireVersion"></param>
        private void InitalizeVariablesNames(IUnitOfWork unitOfWork, IQuestionnaireVersion questionnaireVersion) {
            IQueryable<IVariable> variablesQuery;

            // Chooses between two queries for loading variables, depending on whether variable
            // positions are stored.
            if(this.IsVariablePositionsDefined(unitOfWork, questionnaireVersion)) {
                variablesQuery = this.VariablePositionsSimpleQuery(unitOfWork, questionnaireVersion);
            }
            else {
                variablesQuery = this.VariablePositionsOldQuery(unitOfWork, questionnaireVersion);
            }
            this.variableIds = new Dictionary<string, int>();
            foreach(var variable in variablesQuery.Select(variable => new { variable.Id, variable.Name })) {
                // Keys are compared case-sensitively here, while VariableExists upper-cases its
                // argument. Lookups therefore depend on how the names are stored.
                if(!this.variableIds.ContainsKey(variable.Name)) {
                    this.variableIds.Add(variable.Name, variable.Id);
                }
                else {
                    throw new QuestionnaireDuplicateVariableException(variable.Name);
                }
            }
            // The order of this array defines the positions returned by GetVariablePosition.
            this.variableNames = this.variableIds.Keys.ToArray();
        }

        /// <summary>
        /// Validates the questionnaire sequence state
        /// </summary>
        private void ValidateBaseSequence() {
            if(this.questions.Count == 0) {
                throw new InvalidQuestionnaireException(InvalidQuestionnaireException.InvalidQuestionnaireReason.NoQuestionFound);
            }
            if(this.variableIds.Count == 0) {
                throw new InvalidQuestionnaireException(InvalidQuestionnaireException.InvalidQuestionnaireReason.NoVariableDefined);
            }
        }

        #endregion Constructors

        #region IQuestionnaireSequence Members

        public int CompletionQuestion {
            get; private set;
        }

        public int StartQuestion {
            get; private set;
        }

        public int ProgressBarStartQuestion {
            get; private set;
        }

        public int ProgressBarEndQuestion {
            get; private set;
        }

        public int ProjectedQuestionCount {
            get { return this.projectedQuestionCount; }
        }

        /// <summary>
        /// Returns the respondent's sequence elements
        /// </summary>
        /// <param name="randomizer">A <see cref="SequenceRandomizer"/></param>
        /// <returns>An enumeration of sequence elements</returns>
        public IEnumerable<SequenceElement> GetRespondentSequence(SequenceRandomizer randomizer) {
            // The result is lazy, so each enumeration applies the randomizer again.
            return this.blockSequence.GetElements(randomizer);
        }

        /// <summary>
        /// Gets a questionnaire question
        /// </summary>
        /// <param name="_questionId">The question ID</param>
        /// <returns>A <see cref="SequenceQuestion"/></returns>
        public SequenceQuestion GetSequenceQuestion(int _questionId) {
            // Returns null for unknown ids, including questions found only in a randomized order
            // but absent from the seed-0 walk.
            if(this.questions.ContainsKey(_questionId)) {
                return this.questions[_questionId];
            }
            return null;
        }

        /// <summary>
        /// Finds the sequence question by name
        /// </summary>
        /// <param name="questionName"></param>
        /// <returns></returns>
        public SequenceQuestion FindSequenceQuestion(string questionName) {
            // Name matching ignores case. If names collide, the first match in dictionary order
            // wins.
            return this.questions.Values.Where(question => question.Name.Equals(questionName, StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
        }

        /// <summary>
        /// Gets a questionnaire question block
        /// </summary>
        /// <param name="blockId">The block ID</param>
        /// <returns>The block</returns>
        public SequenceBlock GetSequenceBlock(int blockId) {
            if(this.blocks.ContainsKey(blockId)) {
                return this.blocks[blockId];
            }
            return null;
        }

        /// <summary>
        /// Gets all sequence variables names
        /// </summary>
        public string[] VariableNames {
            get { return this.variableNames; }
        }

        /// <summary>
        /// Gets the variable id of a variable
        /// </summary>
        /// <param name="name">The variable name</param>
        /// <returns>The variable id</returns>
        public int GetVariableIdByName(string name) {
            // Throws KeyNotFoundException for an unknown name; callers can check VariableExists
            // first.
            return variableIds[name];
        }

        /// <summary>
        /// Returns true if a variable exists in the questionnaire sequence
        /// </summary>
        /// <param name="name">The variable name</param>
        public bool VariableExists(string name) {
            return variableIds.ContainsKey(name.ToUpperInvariant());
        }

        /// <summary>
        /// Gets the variable position in the sequence
        /// </summary>
        /// <param name="name">The variable name</param>
        /// <returns>The variable position</returns>
        public int GetVariablePosition(string name) {
            // Matching is exact and case-sensitive. An unknown name gives -1.
            return Array.IndexOf(this.variableNames, name);
        }

        #endregion IQuestionnaireSequence Members

        #region Private Methods

        /// <summary>
        /// Creates the questionnaire sequence elements
        /// </summary>
        /// <param name="randomizations"><see cref="SequenceRandomizations"/></param>
        /// <param name="blockEnumerator">A <see cref="IEnumerator{IBlock}"/></param>
        /// <param name="blockSequenceParent"><see cref="BlockSequence"/></param>
        /// <param name="questionnaireQuota">The <see cref="IQuestionnaireQuota"/></param>
        /// <param name="sequenceEndElementId">Id of the ending block item of a randomization</param>
        private void CreateBlockSequenceRecursive(SequenceRandomizations randomizations, IEnumerator<IBlock> blockEnumerator, BlockSequence blockSequenceParent, IQuestionnaireQuota questionnaireQuota, int sequenceEndElementId) {
            // Shares the enumerator with its callers, so blocks consumed by nested ranges are not
            // visited again at this level.
            while(blockEnumerator.MoveNext()) {
                IBlock block = blockEnumerator.Current;
                SequenceRandomization startRandomization = randomizations.GetStartRandomization(block);

                if(startRandomization != null) {
                    // The block that starts a range becomes the first child of a new nested group,
                    // and the rest of the range is filled by recursion.
                    BlockSequence newBlockSequence = this.CreateNewSequence<BlockSequence>(startRandomization, blockSequenceParent);
                    this.CreateBlockSequenceElement(newBlockSequence, block, questionnaireQuota);
                    this.CreateBlockSequenceRecursive(randomizations, blockEnumerator, newBlockSequence, questionnaireQuota, startRandomization.EndEntityId);
                }
                else {
                    this.CreateBlockSequenceElement(blockSequenceParent, block, questionnaireQuota);
                    // The end block of a range closes the current group and hands control back to
                    // the parent loop.
                    if(block.Id == sequenceEndElementId) {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Creates a <see cref="SequenceBlock"/>
        /// </summary>
        /// <param name="sequence"><see cref="BlockSequence"/></param>
        /// <param name="block">A <see cref="IBlock"/></param>
        /// <param name="questionnaireQuota">The <see cref="IQuestionnaireQuota"/></param>
        private void CreateBlockSequenceElement(BlockSequence sequence, IBlock block, IQuestionnaireQuota questionnaireQuota) {
            SequenceBlock blockSequenceNode = this.CreateNewSequenceElement<SequenceBlock>(sequence, block.Id, block.Name, false);
            blockSequenceNode.IsLooping = block.EnableLooping;
            blockSequenceNode.AutoPageBreakAfterQuestion = block.AutoPageBreakAfterQuestion;
            blockSequenceNode.MaxLoopSize = block.MaxLoopSize;
            // Blocks have no "ask" logic; only their skip logic is passed in.
            blockSequenceNode.SkipLogic = new Logic.SequenceSkipLogic(null, block.SkipLogic);
            blockSequenceNode.IsSection = block.IsSection;
            blockSequenceNode.DisplayShortcuts = block.DisplayShortcuts;
            blockSequenceNode.QuestionSequence = this.CreateBlockQuestionSequences(blockSequenceNode, block, questionnaireQuota);
        }

        /// <summary>
        /// Creates the sequence of a block's questions
        /// </summary>
        /// <param name="_parentBlock">The parent <see cref="SequenceBlock"/></param>
        /// <param name="_block">A <see cref="IBlock"/></param>
        /// <param name="_questionnaireQuota">A <see cref="IQuestionnaireQuota"/></param>
        /// <returns>The <see cref="QuestionSequence"/> of the block</returns>
        private QuestionSequence CreateBlockQuestionSequences(SequenceBlock _parentBlock, IBlock _block, IQuestionnaireQuota _questionnaireQuota) {
            //Sequence
            var sequenceRandomizations = new SequenceRandomizations(_block.QuestionsRandomizations);
            // Items are ordered by position because randomization ranges are detected by walking
            // them in sequence.
            IEnumerator<IBlockItem> questionEnumerator = _block.Items.OrderBy(item => item.Position).GetEnumerator();

            QuestionSequence parent = new QuestionSequence {Parent = _parentBlock};
            this.CreateQuestionSequenceRecursive(_parentBlock, sequenceRandomizations, questionEnumerator, parent, _questionnaireQuota, -1);

            return parent;
        }

        /// <summary>
        /// Creates the sequence elements of a block's questions
        /// </summary>
        /// <param name="_parentBlock">The parent <see cref="SequenceBlock"/></param>
        /// <param name="_randomizations">A <see cref="SequenceRandomizations"/></param>
        /// <param name="_blockItemEnumerator">A <see cref="IEnumerator{IBlockItem}"/></param>
        /// <param name="_parentSequence">The parent <see cref="QuestionSequence"/></param>
        /// <param name="_questionnaireQuota">A <see cref="IQuestionnaireQuota"/></param>
        /// <param name="_sequenceEndElementId">Id of the ending block item of a randomization</param>
        private void CreateQuestionSequenceRecursive(SequenceBlock _parentBlock, SequenceRandomizations _randomizations, IEnumerator<IBlockItem> _blockItemEnumerator, QuestionSequence _parentSequence, IQuestionnaireQuota _questionnaireQuota, int _sequenceEndElementId) {
            while(_blockItemEnumerator.MoveNext()) {
                IBlockItem blockItem = _blockItemEnumerator.Current;
                SequenceRandomization startRandomization = _randomizations.GetStartRandomization(blockItem);
                //
                // Block item is a randomization start
                //
                if(startRandomization != null) {
                    //
                    // Create a new QuestionSequence and recursively visit children
                    //
                    var newQuestionSequence = this.CreateNewSequence<QuestionSequence>(startRandomization, _parentSequence);
                    // A range can only start on a question. A page break at a range start is not
                    // added as an element.
                    if(blockItem is IQuestion) {
                        this.CreateBlockItemSequenceElement(_parentBlock, newQuestionSequence, blockItem, _questionnaireQuota);
                    }
                    this.CreateQuestionSequenceRecursive(_parentBlock, _randomizations, _blockItemEnumerator, newQuestionSequence, _questionnaireQuota, startRandomization.EndEntityId);
                }
                //
                // Block item is a question or a page break
                //
                else {
                    //
                    // Adds the block item to the QuestionSequence and stop if it is the randomization end
                    //
                    this.CreateBlockItemSequenceElement(_parentBlock, _parentSequence, blockItem, _questionnaireQuota);
                    // Returning here makes the parent level carry on after the range end.
                    if(blockItem.Id == _sequenceEndElementId) {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Creates a <see cref="SequenceQuestion"/> a <see cref="QuestionSequence"/>
        /// </summary>
        /// <param name="parentBlock">The parent <see cref="SequenceBlock" /></param>
        /// <param name="sequence"><see cref="QuestionSequence"/></param>
        /// <param name="blockItem">A <see cref="IBlockItem"/></param>
        /// <param name="questionnaireQuota">The <see cref="IQuestionnaireQuota"/></param>
        private void CreateBlockItemSequenceElement(SequenceBlock parentBlock, QuestionSequence sequence, IBlockItem blockItem, IQuestionnaireQuota questionnaireQuota) {
            IQuestion question = blockItem as IQuestion;
            if(question != null) {
                //
                // It's a question
                //
                SequenceQuestion questionSequenceNode = (question.Id == StartQuestion) ?
                    this.CreateNewSequenceElement<SequenceStartQuestion>(sequence, question.Id, question.Name, false) :
                    this.CreateNewSequenceElement<SequenceQuestion>(sequence, question.Id, question.Name, false);

                questionSequenceNode.HasQuota = questionnaireQuota.HasStrataAssociation(question.Name);
                questionSequenceNode.SkipLogic = new Logic.SequenceSkipLogic(question.AskQuestionLogic, question.SkipQuestionLogic);
                questionSequenceNode.PostActions = question.PostAnswerActions.Any() ? new SequenceActions(question.PostAnswerActions) : null;
                questionSequenceNode.PreLoadActions = question.PreLoadActions.Any() ? new SequenceActions(question.PreLoadActions) : null;
                questionSequenceNode.IsCompletion = questionSequenceNode.Id == this.CompletionQuestion;
                questionSequenceNode.IsActive = question.Active;
                questionSequenceNode.HasNoRender = question.Type.HasNoRender;
                questionSequenceNode.HideBackButton = question.GetSetting<bool>("HideBackButton");
                questionSequenceNode.IsSecuredTemporaryVariable = question.Type.Name == "SecuredTemporaryVariable";
                // Factory may be null, in which case QuotaLogic stays null. Pre and post actions
                // are combined with Union before extraction.
                questionSequenceNode.QuotaLogic = QuotaLogicProvider.Factory?.Extract(question, (questionSequenceNode.PreLoadActions ?? Enumerable.Empty<QuestionAction>()).Union(questionSequenceNode.PostActions ?? Enumerable.Empty<QuestionAction>()));
            }
            else if(blockItem is IPageBreak) {
                //
                // It's a page break
                //
                this.CreateNewSequenceElement<SequencePageBreak>(sequence, blockItem.Id, "PB" + blockItem.Id, true);
            }
        }

        /// <summary>
        /// Creates a <see cref="SequenceElement"/>
        /// </summary>
        /// <param name="group">Parent sequence group</param>
        /// <param name="id">Element id</param>
        /// <param name="name">Element name</param>
        /// <param name="sequenciallyFixed"></param>
        /// <returns>A new <see cref="SequenceElement"/></returns>
        private T CreateNewSequenceElement<T>(SequenceElementGroup group, int id, string name, bool sequenciallyFixed) where T : SequenceElement, new() {
            T element = new T();
            element.Id = id;
            element.Name = name;
            element.SequentiallyFixed = sequenciallyFixed;
            element.Parent = group;
            // Registers the element with its group immediately, so creation order equals insertion
            // order.
            group.AddElement(element);

            return element;
        }

        /// <summary>
        /// Creates a new <see cref="SequenceElementGroup"/>
        /// </summary>
        /// <param name="sr"></param>
        /// <param name="parent"></param>
        /// <returns>A new <see cref="SequenceElementGroup"/></returns>
        private T CreateNewSequence<T>(SequenceRandomization sr, SequenceElementGroup parent) where T : SequenceElementGroup, new() {
            T element = new T();
            element.Parent = parent;

            if(sr != null) {
                // Groups without a randomization keep the default id 0 and a null name.
                element.Id = sr.RandomizationEntityId;
                element.Name = sr.Name;
                element.Randomization = sr;
            }

            if(parent != null) {
                parent.AddElement(element);
            }

            return element;
        }

        #endregion Private Methods
    }
}
