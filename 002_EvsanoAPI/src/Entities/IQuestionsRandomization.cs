/*
 * Models a randomized range of questions from StartQuestion to EndQuestion within one block,
 * optionally synchronized with another question randomization.
 */
namespace Evsano.API.Entities
{
    public interface IQuestionsRandomization : IEntity, IEntitiesRandomization
    {
        byte RandomizationPatternType { get; set; }
        int StartQuestionId { get; set; }
        int EndQuestionId { get; set; }
        int BlockId { get; set; }
        int Position { get; set; }
        int? SynchronizeWithId { get; set; }
        /// <summary>
        /// GetGroupCount is redeclared here with a setter; IEntitiesRandomization exposes it only
        /// as read-only.
        /// </summary>
        int? GroupCount { get; set; }
        
        IQuestion StartQuestion { get; set; }
        IQuestion EndQuestion { get; set; }
        IBlock Block { get; set; }
        IQuestionsRandomization SynchronizeWith { get; set; }
    }
}
