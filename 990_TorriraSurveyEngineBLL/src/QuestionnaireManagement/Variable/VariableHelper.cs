using System;
using System.Text.RegularExpressions;

namespace Torrira.SurveyEngine.BLL.QuestionnaireManagement.Variable {
    /// <summary>
    /// Defines a helper class for Variable object.
    /// </summary>
    public class VariableHelper {
        /// <summary>
        /// All the variables identifier will start with this '@'.
        /// </summary>
        public const char VARIABLE_IDENTIFIER = '@';

        /// <summary>
        /// Determines whether the passed string value is variable identifier or not.
        /// </summary>
        /// <param name="_value">Value which to be checked for.</param>
        /// <returns>True if the passed value is variable identifier otherwise false.</returns>
        public static bool IsVariable(string _value) {
            // The pattern matches a lone "@" anywhere in the value, since any number of letters,
            // including none, may follow it.
            return Regex.IsMatch(_value, @"@[a-zA-Z]*");
        }

        public static string GetVariableName(string _value) {
            // @VARNAME gets converted to VARNAME
            return _value.Replace(VARIABLE_IDENTIFIER.ToString(), "");
        }

    }
}
