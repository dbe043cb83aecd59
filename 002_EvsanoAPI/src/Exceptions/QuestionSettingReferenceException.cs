using System;

namespace Evsano.API.Exceptions
{
    /// <summary>
    /// A variable about to be removed is still named by a question setting (for example a minimum value
    /// taken from a variable). The message has the shape of the question action conflict: item,
    /// variable, block, question, and the setting that names it.
    /// </summary>
    public class QuestionSettingReferenceException : ApplicationException
    {
        public string Item { get; set; }
        public string VariableName { get; set; }
        public string BlockName { get; set; }
        public string QuestionName { get; set; }
        public string Setting { get; set; }

        public QuestionSettingReferenceException(string _item, string _variableName, string _blockName, string _questionName, string _setting)
        {
            this.Item = _item;
            this.VariableName = _variableName;
            this.BlockName = _blockName;
            this.QuestionName = _questionName;
            this.Setting = _setting;
        }

        public override string Message
        {
            get
            {
                return string.Format(Resources.Exceptions.QuestionActionConflict, Item, VariableName, BlockName, QuestionName, Setting, string.Empty);
            }
        }
    }
}
