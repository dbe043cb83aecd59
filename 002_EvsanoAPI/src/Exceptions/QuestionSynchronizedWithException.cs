/*
 * Formats an item, a question name, a block name and the referred question's name as arguments 0
 * to 3 of the DeleteEntitySynchronizedWithConflict resource string.
 */
using System;

namespace Evsano.API.Exceptions
{
    public class QuestionSynchronizedWithException : ApplicationException
    {
        public string Item { get; set; }
        public string QuestionName { get; set; }
        public string BlockName { get; set; }
        public string ReferedQuestionName { get; set; }

        public QuestionSynchronizedWithException(string _item, string _questionName, string _blockName, string _referedQuestionName)
        {
            this.Item = _item;
            this.QuestionName = _questionName;
            this.BlockName = _blockName;
            this.ReferedQuestionName = _referedQuestionName;
        }

        public override string Message
        {
            get
            {
                // Values are read from the settable properties at each call, so later assignments
                // change the produced text.
                return string.Format(Resources.Exceptions.DeleteEntitySynchronizedWithConflict,  Item, QuestionName, BlockName, ReferedQuestionName);
            }
        }
    }
}
