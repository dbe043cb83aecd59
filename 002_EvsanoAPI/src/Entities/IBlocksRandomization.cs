/*
 * Models a randomized range of blocks from StartBlock to EndBlock under survey options, optionally
 * synchronized with another block randomization.
 */
namespace Evsano.API.Entities
{
    public interface IBlocksRandomization : IEntity, IEntitiesRandomization
    {
        byte RandomizationPatternType { get; set; }
        int EndBlockId { get; set; }
        int StartBlockId { get; set; }
        int SurveyOptionsId { get; set; }
        int Position { get; set; }
        int? SynchronizeWithId { get; set; }
        IBlock EndBlock { get; set; }
        IBlock StartBlock { get; set; }
        ISurveyOptions SurveyOption { get; set; }
        IBlocksRandomization SynchronizeWith { get; set; }
        int? GroupCount { get; }
        /// <summary>
        /// The new modifier adds a setter to the read-only SeedAjustment inherited from
        /// IEntitiesRandomization.
        /// </summary>
        new int? SeedAjustment { get; set; }
    }
}
