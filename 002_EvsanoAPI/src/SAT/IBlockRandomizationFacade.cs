using Evsano.API.Entities;
using Evsano.API.Enums;

namespace Evsano.API.SAT
{
    /// <summary>
    /// Interface of the BlockRandomizationFacade
    /// </summary>
    public interface IBlockRandomizationFacade : IEntityFacade<IBlocksRandomization>
    {
        /// <summary>
        /// Gets the <see cref="T:Evsano.API.Entities.IBlocksRandomization" /> instance that matches the start and end parameters
        /// </summary>
        /// <param name="startBlockId">The id of the start block of the span</param>
        /// <param name="endBlockId">The id of the end block of the span</param>
        /// <returns></returns>
        IBlocksRandomization GetByStartBlockAndEndBlock(int startBlockId, int endBlockId);

        /// <summary>
        /// Gets a sequence of <see cref="T:Evsano.API.Entities.IBlocksRandomization" />.
        /// This sequence is meant to be a list of table rows
        /// </summary>
        /// <returns></returns>
        System.Collections.IEnumerable GetBlocksRandomizationForGrid();

        /// <summary>
        /// Adds a condition instance to the database
        /// </summary>
        /// <param name="_startBlock">Start block of the random condition</param>
        /// <param name="_endBlock">End block of the random condition</param>
        /// <param name="_pattern">Pattern of the random condition</param>
        /// <returns>The instance of the added random condition</returns>
        IBlocksRandomization AddCondition(IBlock _startBlock, IBlock _endBlock, RandomizationPattern _pattern);

        /// <summary>
        /// Deletes a Condition
        /// </summary>
        /// <param name="_conditionId">RandomCondition Id</param>
        void DeleteCondition(int _conditionId);
    }
}
