/*
 * Kinds of question type setting value, stored as a byte and numbered 0 to 8.
 */
namespace Evsano.API.Enums
{
    public enum QuestionTypeSettingType : byte
    {
        Custom = 0,
        Text = 1,
        Boolean = 2,
        Numeric = 3,
        JSON = 4,
        HtmlInternal = 5,
        ObjectItems = 6,
        SingleTable = 7,
        Card = 8
    }
}
