/*
 * Manages the blocks of the current questionnaire and what lives inside them: creating, copying,
 * reordering and deleting blocks and block items, and editing the question randomization ranges of
 * a block. Reads and writes go through the unitOfWork repositories, while the shared context
 * supplies the current questionnaire id and version, the change log and the other facades used for
 * questions, skip logic and actions. Deleting a block follows a fixed order: integrity check, an
 * early return when only simulating, detaching every dependent record, saving, and only then
 * removing the block through a second unit of work. Block and item positions start at 0 and are
 * kept consistent by shifting neighbours, while randomization positions are renumbered from 1.
 */
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Exceptions;
using Evsano.API.SAT;
using Evsano.API.Utilities;
using Evsano.Model.ClientDatabase;
using Torrira.SAT.DAL.Entities;
using Torrira.SAT.DAL.Entities.Builders;
using Resources;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Torrira.SAT.BLL.Facades
{
    public class BlockFacade : EntityFacade<IBlock>, IBlockFacade
    {
        /// <summary>
        /// Built in the constructor over this facade's own unit of work, unlike the randomization
        /// builder, which is passed in.
        /// </summary>
        private IEntityBuilder<IBlock> blockBuilder;
        private IEntityBuilder<IBlockSkipLogic> blockSkipLogicBuilder;
        private IEntityBuilder<IQuestionsRandomization> questionRandomizationBuilder;

        /// <summary>
        /// The builders use this.unitOfWork, which is set by the base constructor, so they can only
        /// be created after it has run.
        /// </summary>
        internal BlockFacade(IUnitOfWork _unitOfWork, IQuestionnaireContext _context, IEntityBuilder<IQuestionsRandomization> _questionRandomizationBuilder)
            : base(_unitOfWork, _context)
        {
            blockBuilder = new EntityBuilder<IBlock, Block>(this.unitOfWork);
            blockSkipLogicBuilder = new EntityBuilder<IBlockSkipLogic, BlockSkipLogic>(this.unitOfWork);
            questionRandomizationBuilder = _questionRandomizationBuilder;
        }

        /// <summary>
        /// Throws the duplicate-item marker when the current questionnaire already has a block with
        /// this name; otherwise builds the block, places it and registers it with the unit of work.
        /// </summary>
        public IBlock CreateBlock(string name, int? position = null)
        {
            IBlock entity = context.Blocks.GetByName(context.QuestionnaireId, name);

            if (entity != null)
                throw new Exception("##ErrorMessage_DuplicateItem##");

            entity = blockBuilder.Build();

            entity.Name = name;
            // CalculateNextPosition filters on the block's QuestionnaireId, so the block is
            // attached to the version before its position is computed.
            context.QuestionnaireVersion.AddBlock(entity);

            // An explicit position is used as given; otherwise the block goes after the last one,
            // e.g. existing positions 0, 1 and 4 give 5.
            entity.Position = position.HasValue ? position.Value : CalculateNextPosition(entity);

            unitOfWork.Blocks.Add(entity);

            context.AppendCreationChangeLog(ChangeLogObjectType.Block, entity.Id, entity.Name);

            return entity;
        }

        /// <summary>
        /// Creates skip logic with empty syntax, tied to the block's questionnaire, and assigns it
        /// to the block; any skip logic object the block held before is not removed here.
        /// </summary>
        public IBlockSkipLogic CreateBlockSkipLogic(IBlock _block)
        {
            IBlockSkipLogic skipLogic = blockSkipLogicBuilder.Build();

            skipLogic.Syntax = string.Empty;
            skipLogic.QuestionnaireVersion = _block == null ? null : _block.Questionnaire;

            _block.SkipLogic = skipLogic;

            return skipLogic;
        }

        /// <summary>
        /// Returns 0 for the first block of a questionnaire, otherwise the highest stored position
        /// plus one.
        /// </summary>
        private int CalculateNextPosition(IBlock _block)
        {
            // Casting to int? makes Max return null on an empty set instead of throwing, which is
            // what the HasValue check below relies on.
            int? position = unitOfWork.Blocks.FindWhere(_x => _x.QuestionnaireId == _block.QuestionnaireId).Max(_q => (int?)_q.Position);

            if (!position.HasValue)
                return 0;

            return position.Value + 1;
        }

        public override IBlock GetById(int _id)
        {
            return unitOfWork.Blocks.FindById(_id);
        }

        /// <summary>
        /// Stops a question from leaving its block while a randomization range of that block starts
        /// or ends on it; the start check runs first, so a question that is both reports as a start
        /// question.
        /// </summary>
        public void VerifyBlockIntegrityBeforeMovingQuestion(IBlock block, IQuestion question)
        {
            var questionnaireRandomnization = block.QuestionsRandomizations.FirstOrDefault(x => x.StartQuestionId == question.Id);
            if (questionnaireRandomnization != null)
                throw new RandomizationReferenceException(Labels.Question, questionnaireRandomnization.StartQuestion.Name, block.Name, Labels.StartQuestion, true);
            questionnaireRandomnization = block.QuestionsRandomizations.FirstOrDefault(x => x.EndQuestionId == question.Id);
            if (questionnaireRandomnization != null)
                throw new RandomizationReferenceException(Labels.Question, questionnaireRandomnization.EndQuestion.Name, block.Name, Labels.EndQuestion, true);
        }
        /// <summary>
        /// Runs every block-level reference check and hands each hit to
        /// context.HandleReferentialError, which decides from checkType whether to record it in
        /// conflicts or act on it.
        /// </summary>
        private void VerifyBlockIntegrityBeforeDelete(IBlock _currentBlock, List<string> conflicts, IntegrityCheckType checkType = IntegrityCheckType.None)
        {
            // Ids and variables are collected up front so they can be passed to the
            // questionnaire-wide check at the end.
            var questionsIds = _currentBlock.Items.OfType<IQuestion>().Select(_b => _b.Id).ToArray();

            var variables = _currentBlock.Items.OfType<IQuestion>().SelectMany(
                        _b => _b.Variables,
                        (_b, _v) => _v).ToArray();

            // ToArray takes a snapshot so that changes the handler makes to the randomization
            // collection do not disturb this loop.
            foreach (var condition in context.QuestionnaireVersion.SurveyOption.BlocksRandomizations.Where(x => x.StartBlockId == _currentBlock.Id).ToArray())
                context.HandleReferentialError(condition, new BlockRandomizationReferenceException(_currentBlock.Name, "##IntegrityCheck_StartBlock##"), checkType, conflicts);

            foreach (var condition in context.QuestionnaireVersion.SurveyOption.BlocksRandomizations.Where(x => x.EndBlockId == _currentBlock.Id).ToArray())
                context.HandleReferentialError(condition, new BlockRandomizationReferenceException(_currentBlock.Name, "##IntegrityCheck_EndBlock##"), checkType, conflicts);

            foreach (IShortcut shortcut in context.Shortcuts.GetAllShortcuts().Where(_x => _x.BlockId == _currentBlock.Id).ToArray())
                context.HandleReferentialError(shortcut, new BlockShortcutReferenceException(_currentBlock.Name), checkType, conflicts);

            // Saves any changes the handlers made before the questionnaire-wide check looks at
            // questions and variables.
            context.SaveChanges();
            context.VerifyQuestionnaireIntegrityBeforeDelete(_currentBlock.QuestionnaireId, _currentBlock, questionsIds, variables, conflicts, checkType);
        }

        public override void Delete(IBlock entity)
        {
            Delete(entity, IntegrityCheckType.None);
        }

        /// <summary>
        /// Returns the conflicts found. A null entity gives an empty list, and Simulate returns
        /// after the checks without touching dependents or the block.
        /// </summary>
        public List<string> Delete(IBlock entity, IntegrityCheckType checkType = IntegrityCheckType.None)
        {
            List<string> conflicts = new List<string>();
            if (entity == null)
                return conflicts;

            VerifyBlockIntegrityBeforeDelete(entity, conflicts, checkType);

            // The SaveChanges inside the integrity check has already run by this point, even in
            // Simulate mode.
            if (checkType == IntegrityCheckType.Simulate)
                return conflicts;

            // Removes skip logic conditions anywhere in the questionnaire that evaluate a variable
            // belonging to a question of this block.
            var skipLogicConditions = unitOfWork.SkipLogicConditions.FindWhere(_x => _x.VariableToEvaluate.Question.BlockId == entity.Id).ToArray();

            foreach (var skipLogicCondition in skipLogicConditions)
                context.SkipLogics.DeleteSkipLogicCondition(skipLogicCondition.Id);

            var blockQuestionsIds = entity.Items.OfType<IQuestion>().Select(_b => _b.Id).ToArray();

            // Questions are picked when either logic is set, and both logics are passed on for
            // deletion.
            foreach (var item in entity.Items.OfType<IQuestion>().Where(x => x.AskQuestionLogic != null || x.SkipQuestionLogic != null).ToArray())
            {
                context.SkipLogics.Delete(item.AskQuestionLogic);
                context.SkipLogics.Delete(item.SkipQuestionLogic);
            }

            // Question settings keep their rows but lose skip logic that belongs to questions of
            // this block.
            var questionSettings = unitOfWork.QuestionSettings
            .FindWhere(x => x.SkipLogic != null && blockQuestionsIds.Contains(x.QuestionId))
            .ToArray();
            foreach (var questionSetting in questionSettings)
            {
                questionSetting.SkipLogic = null;
            }

            // Same clearing for the translatable setting records, which are reached through the
            // localizable texts repository.
            var questionSettings2 = unitOfWork.LocalizableTexts
            .OfType<TranslatableQuestionSetting>()
            .Where(x => x.SkipLogic != null && blockQuestionsIds.Contains(x.QuestionId))
            .ToArray();
            foreach (var questionSetting in questionSettings2)
            {
                questionSetting.SkipLogic = null;
            }

            var preLoadActions = unitOfWork.QuestionActions.OfType<QuestionPreLoadAction>().Where(o => o.Question.BlockId == entity.Id).ToArray();

            foreach (var action in preLoadActions)
                context.QuestionActions.Delete(action);

            var postLoadActions = unitOfWork.QuestionActions.OfType<QuestionPostAnswerAction>().Where(o => o.Question.BlockId == entity.Id).ToArray();

            foreach (var action in postLoadActions)
                context.QuestionActions.Delete(action);

            // Index references are dropped whether a block question is the referent or the
            // referenced side.
            var indexedReferences = unitOfWork.IndexedQuestionReferences.FindWhere(x => blockQuestionsIds.Contains(x.ReferentQuestionId) || blockQuestionsIds.Contains(x.ReferenceQuestionId)).ToArray();
            foreach (var indexedReference in indexedReferences)
            {
                unitOfWork.IndexedQuestionReferences.Remove(indexedReference);
            }

            var surveyOption = context.QuestionnaireVersion.SurveyOption;

            // Each survey option that points at a question inside this block is reset to null, so
            // the options no longer reference the removed questions.
            this.ClearSurveyOptionQuestionReference(surveyOption.CompletionQuestion, entity.Id, () => context.QuestionnaireVersion.SurveyOption.CompletionQuestion = null);
            this.ClearSurveyOptionQuestionReference(surveyOption.ResumeCompletedQuestion, entity.Id, () => context.QuestionnaireVersion.SurveyOption.ResumeCompletedQuestion = null);
            this.ClearSurveyOptionQuestionReference(surveyOption.ResumeNotCompletedQuestion, entity.Id, () => context.QuestionnaireVersion.SurveyOption.ResumeNotCompletedQuestion = null);
            this.ClearSurveyOptionQuestionReference(surveyOption.QuitButtonBranchToQuestion, entity.Id, () => context.QuestionnaireVersion.SurveyOption.QuitButtonBranchToQuestion = null);
            this.ClearSurveyOptionQuestionReference(surveyOption.StartQuestion, entity.Id, () => context.QuestionnaireVersion.SurveyOption.StartQuestion = null);
            this.ClearSurveyOptionQuestionReference(surveyOption.ProgressionStartQuestion, entity.Id, () => context.QuestionnaireVersion.SurveyOption.ProgressionStartQuestion = null);
            this.ClearSurveyOptionQuestionReference(surveyOption.ProgressionEndQuestion, entity.Id, () => context.QuestionnaireVersion.SurveyOption.ProgressionEndQuestion = null);

            // Persists all the detaching work before the block itself is removed.
            unitOfWork.SaveChanges();

            // The block is loaded again and removed in a fresh unit of work for the same client
            // and saved there, separately from the first one.
            var anotherUnitOfWork = ContextProvider.CreateUnitOfWork(unitOfWork.ClientId);

            IBlock block = anotherUnitOfWork.Blocks.FindById(entity.Id);

            // The change log entry takes its id and name from the freshly loaded block, before
            // that block is removed.
            context.AppendDeleteChangeLog(ChangeLogObjectType.Block, block.Id, block.Name);

            anotherUnitOfWork.Blocks.Remove(block);

            anotherUnitOfWork.SaveChanges();

            return conflicts;
        }

        /// <summary>
        /// A null reference yields null from ?., which never equals the block id, so unset options
        /// are left alone.
        /// </summary>
        private void ClearSurveyOptionQuestionReference(IQuestion questionReference, int currentBlockId, Func<object> nullifySurveyOptionsValue)
        {
            if (questionReference?.BlockId == currentBlockId)
                nullifySurveyOptionsValue();
        }

        /// <summary>
        /// Builds a randomization over the given start and end questions and hands it to the owning
        /// block, which adds it to its own collection.
        /// </summary>
        public IQuestionsRandomization AddQuestionsRandomization(IBlock _owner, IQuestion _startQuestion, IQuestion _endQuestion, RandomizationPattern _pattern)
        {
            IQuestionsRandomization questionRandomization = questionRandomizationBuilder.Build();

            questionRandomization.StartQuestion = _startQuestion;
            questionRandomization.EndQuestion = _endQuestion;
            questionRandomization.RandomizationPattern = _pattern;

            _owner.AddQuestionsRandomization(questionRandomization);

            return questionRandomization;
        }

        /// <summary>
        /// Unknown ids are ignored; the record is only marked for removal and is not saved here.
        /// </summary>
        public void DeleteQuestionsRandomizationCondition(int _conditionId)
        {
            IQuestionsRandomization entity = unitOfWork.QuestionsRandomizations.FindById(_conditionId);

            if (entity != null)
                unitOfWork.QuestionsRandomizations.Remove(entity);
        }

        /// <summary>
        /// Unlinks the randomization from the block's collection when both are the concrete types,
        /// and removes it from the repository whenever both are non-null.
        /// </summary>
        public void DeleteQuestionsRandomization(IBlock _block, IQuestionsRandomization _randomization)
        {
            if (_block is Block blockObject && _randomization is QuestionsRandomization randomizationObject)
                blockObject.QuestionsRandomizations.Remove(randomizationObject);
            if (_block != null && _randomization != null)
                unitOfWork.QuestionsRandomizations.Remove(_randomization);
        }

        /// <summary>
        /// Applies an edited list of randomizations to a block. A negative Id deletes the record
        /// with that absolute id, 0 adds a new one, and a positive Id updates the matching entry
        /// already in the block. Entries without a start or an end question are skipped. A second
        /// pass then settles synchronization and renumbers positions.
        /// </summary>
        public void SetQuestionsRandomizations(IBlock block, IEnumerable<IQuestionsRandomization> questionsRandomizations)
        {
            // A 1-based counter over every input entry, including deleted and skipped ones;
            // keyPairs maps it to the entity each kept entry produced.
            int index = 0;
            Dictionary<int, IQuestionsRandomization> keyPairs = new Dictionary<int, IQuestionsRandomization>();

            var blockQuestionsRandomizations = block.QuestionsRandomizations;

            foreach (var questionsRandomization in questionsRandomizations)
            {
                index++;

                if (questionsRandomization.Id < 0) // Delete
                {
                    this.DeleteQuestionsRandomizationCondition(Math.Abs(questionsRandomization.Id));
                    continue;
                }
                if (questionsRandomization.StartQuestion == null || questionsRandomization.EndQuestion == null)
                {
                    continue;
                }
                // Checked against the block's current ranges, which includes the entry being
                // updated; an identical range never counts as overlapping itself.
                if (!ValidateQuestionsPosition(blockQuestionsRandomizations, questionsRandomization))
                {
                    throw new Exception("##ErrorMessage_RandomizeOverlappedQuestionSets##");
                }

                IQuestionsRandomization entity = null;

                if (questionsRandomization.Id == 0) // Add
                {
                    entity = this.AddQuestionsRandomization(block, questionsRandomization.StartQuestion, questionsRandomization.EndQuestion, questionsRandomization.RandomizationPattern);
                }
                else // Update
                {
                    // First throws if a positive Id is not among this block's randomizations.
                    entity = blockQuestionsRandomizations.First(r => r.Id == questionsRandomization.Id);

                    entity.StartQuestion = questionsRandomization.StartQuestion;
                    entity.EndQuestion = questionsRandomization.EndQuestion;
                    entity.RandomizationPattern = questionsRandomization.RandomizationPattern;
                }

                // Only positive values are copied, so an existing link is not cleared by a null or
                // zero value in the input.
                if (questionsRandomization.SynchronizeWithId.HasValue && questionsRandomization.SynchronizeWithId > 0)
                    entity.SynchronizeWithId = questionsRandomization.SynchronizeWithId;

                entity.GroupCount = questionsRandomization.GroupCount;

                keyPairs.Add(index, entity);
            }

            var position = 1;

            // Walks the block's own collection, so entries that were not in the input are
            // renumbered and checked too.
            foreach (var randomization in blockQuestionsRandomizations)
            {
                if (randomization.RandomizationPattern == RandomizationPattern.Synchronized)
                {
                    if (randomization.SynchronizeWithId.HasValue)
                    {
                        // The stored SynchronizeWithId is looked up as an input index: with input
                        // [A, B] and B set to synchronize with 1, B is linked to A, provided A is
                        // not itself Synchronized.
                        if (keyPairs.ContainsKey(randomization.SynchronizeWithId.Value))
                        {
                            var syncWith = keyPairs[randomization.SynchronizeWithId.Value];

                            if (syncWith.RandomizationPattern != RandomizationPattern.Synchronized)
                            {
                                randomization.SynchronizeWith = syncWith;
                                randomization.Position = position++;
                                continue;
                            }
                            else
                            {
                                // A range cannot synchronize with another synchronized range; this
                                // throws part-way through, after earlier entries have already been
                                // changed.
                                throw new Exception(ErrorMessages.RandomizeQuestionSynchronized);
                            }
                        }
                    }
                    // A synchronized range whose target is missing or unknown is turned into an
                    // Individual range and loses its link.
                    randomization.RandomizationPattern = RandomizationPattern.Individual;
                    randomization.SynchronizeWith = null;
                    randomization.SynchronizeWithId = null;
                }
                else
                {
                    randomization.SynchronizeWith = null;
                    randomization.SynchronizeWithId = null;
                }

                randomization.Position = position++;
            }
        }

        /// <summary>
        /// Returns false only on a partial overlap, where one range starts outside the other and
        /// ends strictly inside it. Start and end are normalized with Min and Max, so a reversed
        /// range counts the same. Example with an existing range 3..6: 1..4 and 4..8 fail, while
        /// 2..7, 4..5, 1..3 and 6..9 pass, because nesting and shared endpoints are allowed.
        /// </summary>
        private bool ValidateQuestionsPosition(IEnumerable<IQuestionsRandomization> _existingRandomizations, IQuestionsRandomization _newRandomization)
        {
            foreach (var item in _existingRandomizations)
            {
                int exsitingRandomizationStartPosition = Math.Min(item.StartQuestion.Position, item.EndQuestion.Position);
                int exsitingRandomizationEndPosition = Math.Max(item.StartQuestion.Position, item.EndQuestion.Position);

                int newnewRandomizationStartPosition = Math.Min(_newRandomization.StartQuestion.Position, _newRandomization.EndQuestion.Position);
                int newnewRandomizationEndPosition = Math.Max(_newRandomization.StartQuestion.Position, _newRandomization.EndQuestion.Position);

                if ((newnewRandomizationStartPosition < exsitingRandomizationStartPosition && newnewRandomizationEndPosition > exsitingRandomizationStartPosition &&
                    newnewRandomizationEndPosition < exsitingRandomizationEndPosition))
                {
                    return false;
                }
                else if ((newnewRandomizationEndPosition > exsitingRandomizationEndPosition && newnewRandomizationStartPosition > exsitingRandomizationStartPosition &&
                    newnewRandomizationStartPosition < exsitingRandomizationEndPosition))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Builds a detached randomization that carries only ids and settings; the StartQuestion
        /// and EndQuestion navigation properties are not set.
        /// </summary>
        public IQuestionsRandomization QuestionsRandomizationAsSerializable(int id, int startQuestionId, int endQuestionId, RandomizationPattern pattern, int? synchronizeWithId, int? groupCount)
        {
            return new QuestionsRandomization { Id = id, StartQuestionId = startQuestionId, EndQuestionId = endQuestionId, RandomizationPattern = pattern, SynchronizeWithId = synchronizeWithId, GroupCount = groupCount };
        }

        public IEnumerable<IBlock> GetAllBlocks()
        {
            return this.GetAllBlocks(context.QuestionnaireId);
        }

        /// <summary>
        /// Results are sorted by position and materialized before they are returned.
        /// </summary>
        public IEnumerable<IBlock> GetAllBlocks(int questionnaireId)
        {
            IEnumerable<IBlock> blocks = unitOfWork.Blocks
            .FindWhere(b => b.QuestionnaireId == questionnaireId)
            .OrderBy(b => b.Position)
            .ToArray();

            return blocks;
        }

        /// <summary>
        /// A block counts as non-empty when it has at least one item of any kind, including page
        /// breaks.
        /// </summary>
        public IEnumerable<IBlock> GetAllNonEmptyBlocks(int questionnaireId)
        {
            IEnumerable<IBlock> blocks = unitOfWork.Blocks
            .FindWhere(b => b.QuestionnaireId == questionnaireId && b.Items.Count() > 0)
            .OrderBy(b => b.Position)
            .ToList();

            return blocks;
        }

        /// <summary>
        /// Compares names case-insensitively under the current culture; a questionnaire id of 0
        /// matches only blocks that have no questionnaire.
        /// </summary>
        public IBlock GetByName(int _questionnaireId, string _blockName)
        {
            IBlock block = unitOfWork.Blocks.FindWhere(
                _b => _b.Name.Equals(_blockName, StringComparison.CurrentCultureIgnoreCase) &&
                (_questionnaireId == 0 && _b.Questionnaire == null || (_b.Questionnaire != null && _b.Questionnaire.Id == _questionnaireId))).FirstOrDefault();
            return block;
        }

        public IEnumerable<IBlockItem> GetAllBlockItemsOfBlock(int _blockId)
        {
            IEnumerable<IBlockItem> items = unitOfWork.BlockItems
            .FindWhere(b => b.BlockId == _blockId)
            .OrderBy(x => x.Position)
            .ToList();

            return items;
        }

        /// <summary>
        /// Returns every item of the block ordered by position.
        /// </summary>
        public List<IBlockItem> GetAllBlockItemsForDisplay(int _blockId, string _labelsLanguageToPreLoad)
        {
            return unitOfWork.BlockItems.GetQueryable().OrderBy(b => b.Position).Where(item => item.BlockId == _blockId).ToList();
        }

        /// <summary>
        /// Returns anonymous Id and Name pairs for the current questionnaire, in block order.
        /// </summary>
        public IEnumerable GetBlockListForDropDown()
        {
            return
                unitOfWork.Blocks.GetQueryable().OrderBy(b => b.Position).Where(b => b.Questionnaire.Id == this.context.QuestionnaireId)
                    .Select(b => new { b.Id, b.Name }).ToList();
        }

        /// <summary>
        /// Conditions are matched to blocks by sharing the same SkipLogic object. HasVariableChoice
        /// is true only for single-type variables that have a positive choice list id.
        /// </summary>
        public IEnumerable GetSkipLogicConditionsForGrid(int _blockId)
        {
            return
                this.unitOfWork.SkipLogicConditions.GetQueryable()
                    .Join(this.unitOfWork.Blocks.GetQueryable(), slc => slc.SkipLogic, b => b.SkipLogic,
                        (slc, b) => new { slc, b })
                    .Where(h => h.b.SkipLogic != null && h.b.Id == _blockId)
                    .Select(b => new
                    {
                        BlockId = b.b.Id,
                        SkipLogicId = b.slc.Id,
                        VariableId = b.slc.VariableToEvaluate.Id,
                        VariableName = b.slc.VariableToEvaluate.Name,
                        ConditionOperator = (int)b.slc.OperatorType,
                        b.slc.Value,
                        HasVariableChoice = b.slc.VariableToEvaluate.ChoiceListId > 0 && b.slc.VariableToEvaluate.VariableType == (int)VariableType.Single
                    }).ToList();
        }

        /// <summary>
        /// One row for each randomization of the block, carrying the names and ids of the start and
        /// end questions and the pattern type.
        /// </summary>
        public IEnumerable GetQuestionsRandomizationForGrid(int _blockId)
        {
            return
                this.unitOfWork.QuestionsRandomizations.GetQueryable()
                    .Where(brc => brc.BlockId == _blockId)
                    .Select(
                        brc =>
                            new
                            {
                                BlockId = brc.Id,
                                ConditionId = brc.Id,
                                StartQuestionName = brc.StartQuestion.Name,
                                StartQuestionId = brc.StartQuestionId,
                                EndQuestionName = brc.EndQuestion.Name,
                                EndQuestionId = brc.EndQuestionId,
                                PatternType = brc.RandomizationPatternType
                            }).ToList();
        }

        /// <summary>
        /// Returns the name unchanged if no block of the current questionnaire uses it. Otherwise
        /// it asks StringHelper for a new name and tries again, and from the second round on it
        /// passes incrementNumber as true, until a free name is found.
        /// </summary>
        public string GetNewBlockName(string blockName, bool incrementNumber = false)
        {
            IBlock block = unitOfWork.Blocks.FindWhere(b => b.Questionnaire.Id == this.context.QuestionnaireId && b.Name.Equals(blockName, StringComparison.CurrentCultureIgnoreCase)).FirstOrDefault();

            if (block != null)
            {
                string newName = StringHelper.CreateNewName(blockName, incrementNumber);
                return this.GetNewBlockName(newName, true);
            }

            return blockName;
        }

        /// <summary>
        /// Excludes the block with _id, so a block may keep its own name on rename; throws the
        /// duplicate-item marker otherwise.
        /// </summary>
        public void CheckBlockNameExists(string _blockName, int _id)
        {
            IBlock block = unitOfWork.Blocks.FindWhere(x => x.Questionnaire.Id == this.context.QuestionnaireId && x.Name.Equals(_blockName, StringComparison.CurrentCultureIgnoreCase) && x.Id != _id).FirstOrDefault();

            if (block != null)   // if block name already exists
                throw new Exception("##ErrorMessage_DuplicateItem##");
        }

        public IBlockItem GetBlockItemById(int _id)
        {
            return unitOfWork.BlockItems.FindById(_id);
        }

        /// <summary>
        /// Inserts the page break directly after the given item; a null item yields null and adds
        /// nothing.
        /// </summary>
        public IPageBreak AddPageBreak(IBlockItem _blockItem)
        {
            IPageBreak pageBreak = null;

            if (_blockItem != null)
            {
                pageBreak = _blockItem.Block.AddPageBreak(_blockItem.Position + 1, true);
            }

            return pageBreak;
        }

        /// <summary>
        /// Questions go through the question facade so that their integrity rules and conflicts
        /// apply; other items are removed directly with no checks, and null gives an empty list.
        /// </summary>
        public List<string> DeleteBlockItem(IBlockItem _blockItem, IntegrityCheckType checkType = IntegrityCheckType.None)
        {
            List<string> conflicts = new List<string>();

            if (_blockItem is IQuestion)
            {
                conflicts = context.Questions.Delete(_blockItem as IQuestion, checkType);
            }
            else if (_blockItem != null)
            {
                unitOfWork.BlockItems.Remove(_blockItem);
            }

            return conflicts;
        }

        /// <summary>
        /// Shifts the other blocks so that positions stay unique, then puts the block at the
        /// target, clamped to 0 through the current maximum. Example with positions 0 to 4, moving
        /// the block at 3 to 1: blocks at 1 and 2 go to 2 and 3, the block at 4 stays, and the
        /// moved block ends at 1.
        /// </summary>
        public void MoveBlock(IBlock _block, int _position)
        {
            if (_block != null)
            {
                bool needMove2Back = _position < _block.Position;
                int maxPosition = _block.Questionnaire.Blocks.Max(x => x.Position);

                // The moved block is shifted by this loop as well, but its position is overwritten
                // at the end.
                foreach (IBlock block in _block.Questionnaire.Blocks)
                {
                    if (needMove2Back)
                    {
                        if (_position <= block.Position && (block.Position + 1) <= maxPosition)
                            block.Position++;
                    }
                    else
                    {
                        if (_position >= block.Position && (block.Position - 1) >= 0)
                            block.Position--;
                    }
                }

                if (_position > maxPosition)
                    _position = maxPosition;
                else if (_position < 0)
                    _position = 0;

                _block.Position = _position;
            }
        }

        /// <summary>
        /// Swaps the item with its predecessor; an item at position 0 stays put, and First throws
        /// if no item holds the previous position.
        /// </summary>
        public void MoveBlockItemUp(IBlockItem _blockItem)
        {
            if (_blockItem != null)
            {
                int previousPosition = _blockItem.Position - 1;

                if (previousPosition >= 0)
                {
                    _blockItem.Block.Items.Where(x => x.Position == previousPosition).First().Position++;

                    _blockItem.Position--;
                }
            }
        }

        /// <summary>
        /// Swaps the item with its successor and does nothing when it is already last; First throws
        /// if no item holds the next position.
        /// </summary>
        public void MoveBlockItemDown(IBlockItem _blockItem)
        {
            if (_blockItem != null)
            {
                int nextPosition = _blockItem.Position + 1;
                int maxPosition = _blockItem.Block.Items.Max(x => x.Position);

                if (nextPosition <= maxPosition)
                {
                    _blockItem.Block.Items.Where(x => x.Position == nextPosition).First().Position--;

                    _blockItem.Position++;
                }
            }
        }

        /// <summary>
        /// Uses the same shift-then-place scheme as MoveBlock, applied to the items of one block.
        /// </summary>
        public void MoveBlockItem(IBlockItem _blockItem, int _position)
        {
            if (_blockItem != null)
            {
                bool needMove2Back = _position < _blockItem.Position;
                int maxPosition = _blockItem.Block.Items.Max(x => x.Position);

                foreach (IBlockItem item in _blockItem.Block.Items)
                {
                    if (needMove2Back)
                    {
                        if (_position <= item.Position && (item.Position + 1) <= maxPosition)
                            item.Position++;
                    }
                    else
                    {
                        if (_position >= item.Position && (item.Position - 1) >= 0)
                            item.Position--;
                    }
                }

                if (_position > maxPosition)
                    _position = maxPosition;
                else if (_position < 0)
                    _position = 0;

                _blockItem.Position = _position;
            }
        }

        /// <summary>
        /// Copies a block, by default placing it after the last block, giving it a unique name and
        /// logging the copy.
        /// </summary>
        public IBlock CopyBlock(IBlock originalBlock, int? position = null)
        {
            int calculatedPosition = position ?? originalBlock.Questionnaire.Blocks.Max(x => x.Position) + 1;

            // Collects the choice lists that are shared by variables of more than one question,
            // keyed by ChoiceListId, so that the copied questions can keep pointing at those
            // shared lists.
            IDictionary<int?, IChoiceList> dictionary = originalBlock
                .Items.OfType<IQuestion>()
                .SelectMany(q => q.Variables, (q, v) => new { q, v })
                .Where(a => a.v.ChoiceList != null && a.v.ChoiceList.Variables.Select(clv => clv.Question).Distinct().Count() > 1)
                .Select(a => new { a.v.ChoiceListId, a.v.ChoiceList })
                .Distinct()
                .ToDictionary(x => x.ChoiceListId, x => x.ChoiceList);

            // Concrete blocks use the copy overload that takes the unit of work; any other
            // implementation uses the parameterless copy.
            IBlock newBlock = (IBlock)(originalBlock is Block block ? block.CreateDeepCopy(unitOfWork) : originalBlock.CreateDeepCopy());

            newBlock.Name = GetNewBlockName(newBlock.Name);
            newBlock.Position = calculatedPosition;
            context.AppendCopyChangeLog(ChangeLogObjectType.Block, newBlock.Id, newBlock.Name, originalBlock.Name);
            // Question references inside the copy are repointed, passing each question's position
            // and the shared choice list map.
            foreach (var item in newBlock.Items.OfType<IQuestion>())
            {
                context.Questions.FixQuestionReferencesAfterCopy(item, item.Position, dictionary);
            }

            return newBlock;
        }

        /// <summary>
        /// Returns the first block of the current questionnaire that uses the theme, or null when
        /// none does.
        /// </summary>
        public IBlock GetBlockForTheme(int themeId)
        {
            return unitOfWork.Blocks.FindWhere(block => block.QuestionnaireId == context.QuestionnaireId && block.Theme != null && block.Theme.Id == themeId).FirstOrDefault();
        }

        public void AddSurveyChangeLogForUpdate(IBlock block)
        {
            context.AppendUpdateChangeLog(ChangeLogObjectType.Block, block.Id, block.Name);
        }
    }
}
