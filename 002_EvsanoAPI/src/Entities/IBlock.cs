/*
 * Describes a block of a questionnaire version: its display and paging flags, its looping limit,
 * and the items it holds in order. It also carries the question randomizations, skip logic and
 * theme attached to the block. Because a block is a sortable entity, Position sets its order, and
 * the Add methods attach questions, randomizations and page breaks.
 */
using System.Collections.Generic;

namespace Evsano.API.Entities
{
    public interface IBlock : IEntity, ISortableEntity
    {
        string Name { get; set; }
        string Description { get; set; }
        bool EnableLooping { get; set; }
        int MaxLoopSize { get; set; }
        bool UseDefaultTheme { get; set; }
        bool DisplayShortcuts { get; set; }
        bool AutoPageBreakAfterQuestion { get; set; }
        bool AutoAdvance { get; set; }
        int QuestionnaireId { get; set; }
        int Position { get; set; }
        bool IsSection { get; set; }

        IQuestionnaireVersion Questionnaire { get; set; }
        IEnumerable<IBlockItem> Items { get; set; }
        IEnumerable<IQuestionsRandomization> QuestionsRandomizations { get; set; }
        IBlockSkipLogic SkipLogic { get; set; }
        ITheme Theme { get; set; }

        void AddQuestion(IQuestion question);
        void AddQuestionsRandomization(IQuestionsRandomization randomization);
        /// <summary>
        /// adjustPositions defaults to true when omitted, and the page break handed back is typed
        /// as IPageBreak.
        /// </summary>
        IPageBreak AddPageBreak(int position, bool adjustPositions = true);
    }
}
