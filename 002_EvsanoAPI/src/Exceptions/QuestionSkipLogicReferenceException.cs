using System;

namespace Evsano.API.Exceptions
{
    /// <summary>
    /// A variable about to be removed is still named by a question's logic (ask/skip logic, a choice or
    /// grid hide-if, a variable condition). The message has the shape of the question action conflict:
    /// item, variable, block, question, and the logic that names it.
    /// </summary>
    public class QuestionSkipLogicReferenceException : ApplicationException
    {
        public string Item { get; set; }
        public string VariableName { get; set; }
        public string BlockName { get; set; }
        public string QuestionName { get; set; }
        public string SubSection { get; set; }

        public QuestionSkipLogicReferenceException(string _item, string _variableName, string _blockName, string _questionName, string _subSection)
        {
            this.Item = _item;
            this.VariableName = _variableName;
            this.BlockName = _blockName;
            this.QuestionName = _questionName;
            this.SubSection = _subSection;
        }

        public override string Message
        {
            get
            {
                return string.Format(Resources.Exceptions.QuestionActionConflict, Item, VariableName, BlockName, QuestionName, SubSection, string.Empty);
            }
        }
    }
}
