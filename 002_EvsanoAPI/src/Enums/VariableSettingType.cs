/*
 * Setting value kinds in a byte, numbered 0 to 4, whose first four members match
 * QuestionTypeSettingType.
 */
namespace Evsano.API.Enums
{
    public enum VariableSettingType : byte
    {
        Custom = 0,
        Text = 1,
        Boolean = 2,
        Numeric = 3,
        LocalizableText = 4
    }
}
