/*
 * Parses a text value against a search expression into a string.
 */
namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic.Action.ParseTextVariable
{
    public interface ITextVariableParser
    {
        string ParseTextValue(string searchExpression, string value);
    }
}
