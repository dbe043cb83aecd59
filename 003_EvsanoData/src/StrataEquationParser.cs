using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Evsano.Data.Respondent;

namespace Evsano.Data
{
    /// <summary>
    /// Checks a quota stratum's criterion against the main version of a survey's questionnaire
    /// with the respondent EquationParser, and gives the variables it names.
    /// </summary>
    public class StrataEquationParser
    {
        /// <summary>
        /// True when the criterion parses: variables then holds the aliases it names (upper case,
        /// once each, in alphabetical order). Otherwise unknownVariable holds the first alias the
        /// questionnaire does not know, or the parser's message when the fault is elsewhere.
        /// </summary>
        public bool ValidateCriterionWithVariables(int clientId, int surveyId, string language, string criterion, out List<string> variables, out string unknownVariable)
        {
            var parser = new EquationParser(clientId, surveyId, language);
            var result = parser.ParseEquation(criterion);
            if (result == null || parser.HasError || result.Errors.Count > 0)
            {
                variables = new List<string>();
                var invalidAlias = Regex.Match(parser.ParsingErrorMessage ?? string.Empty, "invalid alias: \\[\"([^\"]*)\"");
                unknownVariable = invalidAlias.Success ? invalidAlias.Groups[1].Value : parser.ParsingErrorMessage;
                return false;
            }

            variables = result.AliasList.Keys.Cast<string>().ToList();
            unknownVariable = null;
            return true;
        }
    }
}
