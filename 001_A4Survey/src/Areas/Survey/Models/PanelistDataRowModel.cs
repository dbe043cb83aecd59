/*
 * Holds one panelist data row: an attribute name, its value, its value type and whether it is
 * required.
 */
namespace A4Survey.Areas.Survey.Models
{
    using Evsano.API.Enums;
    using Evsano.API.SAT;

    public class PanelistDataRowModel
    {
        public PanelistDataRowModel(string attributeName, string value, QuestionActionValueType valueType, bool isRequired)
        {
            AttributeName = attributeName;
            Value = value;
            ValueType = valueType;
            IsRequired = isRequired;
        }

        public string AttributeName { get; set; }

        public string Value { get; set; }

        public QuestionActionValueType ValueType { get; set; }

        public bool IsRequired { get; set; }

        /// <summary>
        /// Each read of Empty creates a new row with empty strings, the Absolute value type and not
        /// required, so changing one empty row never affects another.
        /// </summary>
        public static PanelistDataRowModel Empty => new PanelistDataRowModel(string.Empty, string.Empty, QuestionActionValueType.Absolute, false);
    }
}
