/*
 * Declares block operations on top of the generic IEntityFacade<IBlock> members. These cover
 * creating, copying, moving and deleting blocks and their items, adding page breaks, managing
 * question randomizations and skip logic, checking names, and producing lists for grids and
 * drop-downs. The two delete members return command messages and take an IntegrityCheckType
 * defaulting to RaiseException.
 */
#region using

using System.Collections;
using System.Collections.Generic;
using Evsano.API.Entities;
using Evsano.API.Enums;

#endregion

namespace Evsano.API.SAT
{
    #region System

    #endregion

    #region Libraries

    #endregion

    #region Application

    #endregion

    /// <summary>
    /// Interface for the BlockFacade class.
    /// </summary>
    public interface IBlockFacade : IEntityFacade<IBlock>
    {
        IBlock CopyBlock(IBlock originalBlock, int? position = null);

        IBlock CreateBlock(string name, int? position = null);

        IBlockSkipLogic CreateBlockSkipLogic(IBlock _block);

        /// <summary>
        /// Deletes a block from the block list of a block and returns messages from the executed command
        /// </summary>
        List<string> Delete(IBlock entity, IntegrityCheckType checkType = IntegrityCheckType.RaiseException);

        /// <summary>
        /// The start and end questions bound where the RandomizationPattern applies.
        /// DeleteQuestionsRandomization removes one randomization from a block, and
        /// SetQuestionsRandomizations takes a whole sequence for a block.
        /// </summary>
        IQuestionsRandomization AddQuestionsRandomization(IBlock _owner, IQuestion _startQuestion,
                                                          IQuestion _endQuestion, RandomizationPattern _pattern);

        /// <summary>
        /// Takes only a block id, unlike the other randomization members, which take the IBlock
        /// itself.
        /// </summary>
        void DeleteQuestionsRandomizationCondition( int _blockId );

        void DeleteQuestionsRandomization(IBlock _block, IQuestionsRandomization _randomization);

        void SetQuestionsRandomizations(IBlock _block, IEnumerable<IQuestionsRandomization> _questionsRandomizations);

        /// <summary>
        /// Takes plain ids instead of entities. _synchronizeWithId and groupCount are nullable, so
        /// either may be absent.
        /// </summary>
        IQuestionsRandomization QuestionsRandomizationAsSerializable(int _id, int _startQuestionId, int _endQuestionId,
                                                                     RandomizationPattern _pattern,
                                                                     int? _synchronizeWithId, int? groupCount);

        IBlock GetByName(int _questionnaireId, string _blockName);

        IBlock GetBlockForTheme(int themeId);

        /// <summary>
        /// This parameterless overload takes no questionnaire id, unlike the overload below and
        /// GetAllNonEmptyBlocks.
        /// </summary>
        IEnumerable<IBlock> GetAllBlocks();
        /// <summary>
        /// Gets all the blocks of a questionnaire
        /// </summary>
        /// <param name="questionnaireId">ID of a questionnaire</param>
        /// <returns>List of IBlocks</returns>
        IEnumerable<IBlock> GetAllBlocks(int questionnaireId);

        IEnumerable<IBlock> GetAllNonEmptyBlocks(int questionnaireId);

        IEnumerable<IBlockItem> GetAllBlockItemsOfBlock(int _blockId);

        List<IBlockItem> GetAllBlockItemsForDisplay(int _blockId, string _labelsLanguageToPreLoad);

        /// <summary>
        /// This member and the two grid getters return non-generic IEnumerable, so their items
        /// reach callers untyped.
        /// </summary>
        IEnumerable GetBlockListForDropDown();

        IEnumerable GetSkipLogicConditionsForGrid(int _blockId);

        IEnumerable GetQuestionsRandomizationForGrid(int _blockId);

        /// <summary>
        /// incrementNumber defaults to false when omitted.
        /// </summary>
        string GetNewBlockName(string _blockName, bool incrementNumber = false);

        void CheckBlockNameExists(string _blockName, int _id);

        IBlockItem GetBlockItemById(int _id);

        void MoveBlock(IBlock _block, int _position);

        /// <summary>
        /// MoveBlockItemUp and MoveBlockItemDown take only the item, while MoveBlockItem and
        /// MoveBlock take a target position.
        /// </summary>
        void MoveBlockItemUp(IBlockItem _blockItem);

        void MoveBlockItemDown(IBlockItem _blockItem);

        void MoveBlockItem(IBlockItem _blockItem, int _position);

        /// <summary>
        /// Deletes a block item and returns messages from the executed command
        /// </summary>
        List<string> DeleteBlockItem(IBlockItem _blockItem, IntegrityCheckType checkType = IntegrityCheckType.RaiseException);

        IPageBreak AddPageBreak(IBlockItem _blockItem);

        void VerifyBlockIntegrityBeforeMovingQuestion(IBlock _block, IQuestion _question);

        void AddSurveyChangeLogForUpdate(IBlock block);
    }
}
