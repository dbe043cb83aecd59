/*
 * Byte-backed choice of expression language: XPath is 0 and JsonPath is 1.
 */
namespace Evsano.API.Enums.Actions
{
    public enum QuestionActionExpressionType : byte
    {
        XPath,
        JsonPath
    }
}
