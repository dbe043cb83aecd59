/*
 * Carries six strings (an item, a variable, a block, a question, a subsection and an action) and
 * formats them as arguments 0 to 5 of the QuestionActionConflict resource string.
 */
using System;

namespace Evsano.API.Exceptions
{
    public class QuestionActionReferenceException : ApplicationException
    {
        public string Item { get; set; }
        public string VariableName { get; set; }
        public string BlockName { get; set; }
        public string QuestionName { get; set; }
        public string SubSection { get; set; }
        public string Action { get; set; }
        public QuestionActionReferenceException(string _item, string _variableName, string _blockName, string _questionName, string _subSection, string _action)
        {
            this.Item = _item;
            this.VariableName = _variableName;
            this.BlockName = _blockName;
            this.QuestionName = _questionName;
            this.SubSection = _subSection;
            this.Action = _action;
        }
        public override string Message
        {
            get
            {
                // Each property fills the placeholder of its argument position, so swapping two
                // arguments swaps them in the text. Values are read at each call.
                return string.Format(Resources.Exceptions.QuestionActionConflict, Item, VariableName, BlockName, QuestionName, SubSection, Action);
            }
        }
    }
}
