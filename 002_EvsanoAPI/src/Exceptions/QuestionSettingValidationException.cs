/*
 * Formats the item and the question name as arguments 0 and 1 of the QuestionSettingValidation
 * resource string whenever Message is read. Both properties can be set publicly after
 * construction.
 */
using System;

namespace Evsano.API.Exceptions
{
    public class QuestionSettingValidationException : ApplicationException
    {
        public string Item { get; set; }
        public string QuestionName { get; set; }


        public QuestionSettingValidationException(string _item, string _questionName)
        {
            Item = _item;
            QuestionName = _questionName;
        }

        public override string Message
        {
            get
            {
                return string.Format(Resources.Exceptions.QuestionSettingValidation, Item, QuestionName);
            }
        }
    }
}
