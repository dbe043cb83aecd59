/*
 * Holds the markup type names used for radio, checkbox and select-option choices.
 */
namespace MelviVio.Web.Controls
{
    internal struct ChoiceType
    {
        public const string RadioButton = "radio";
        public const string CheckBox = "checkbox";
        public const string SelectOption = "option";
    }
}
