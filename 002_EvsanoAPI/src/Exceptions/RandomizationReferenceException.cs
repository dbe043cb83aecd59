/*
 * Chooses between two resource templates using MoveQuestion, and fills either one with the item,
 * question name, block name and subsection as arguments 0 to 3.
 */
using System;

namespace Evsano.API.Exceptions
{
    public class RandomizationReferenceException : ApplicationException
    {
        public string Item { get; set; }
        public string QuestionName { get; set; }
        public string BlockName { get; set; }
        public string SubSection { get; set; }
        public bool MoveQuestion { get; set; }

        public RandomizationReferenceException(string _item, string _questionName, string _blockName, string _subSection, bool _moveQuestion = false)
        {
            Item = _item;
            QuestionName = _questionName;
            BlockName = _blockName;
            SubSection = _subSection;
            MoveQuestion = _moveQuestion;
        }

        public override string Message
        {
            get
            {
                // MoveQuestion defaults to false in the constructor, so callers that omit it get
                // DeleteEntityRandomizationConflict; passing true selects
                // MoveQuestionRandomizationConflict.
                return string.Format(MoveQuestion ? Resources.Exceptions.MoveQuestionRandomizationConflict : Resources.Exceptions.DeleteEntityRandomizationConflict,
                                        Item,
                                        QuestionName,
                                        BlockName,
                                        SubSection);
            }
        }
    }
}
