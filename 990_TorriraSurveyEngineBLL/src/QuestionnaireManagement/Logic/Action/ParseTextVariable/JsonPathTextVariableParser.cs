using Newtonsoft.Json.Linq;
using System;

namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic.Action.ParseTextVariable
{
    /// <summary>
    /// JSONPath parser that uses Json.NET (Newtonsoft), as an alternative to
    /// <see cref="Torrira.SurveyEngine.BLL.QuestionnaireManagement.Logic.Action.ParseTextVariable.JsonTextVariableParser"/>.
    /// It supports JSONPath queries as implemented by Json.NET, including filtering.
    /// You can find more at https://www.newtonsoft.com/json/help/html/QueryJsonSelectToken.htm
    /// </summary>
    public class JsonPathTextVariableParser : ITextVariableParser
    {
        public string ParseTextValue(string searchExpression, string value)
        {
            // Invalid JSON throws JsonReaderException instead of returning null.
            var json = JToken.Parse(value);
            // Returns null when nothing matches, and throws when the path matches more than one
            // token. Objects and arrays come back as JSON text.
            return json.SelectToken(searchExpression)?.ToString();
        }
    }
}
