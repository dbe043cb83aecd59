/*
 * Holds regex pattern strings for tokens in square brackets. They cover question variables with an
 * optional row, index and dotted properties; system variables prefixed by $; and patterns that
 * wrap or unwrap bracketed text with four marker characters.
 */
namespace Evsano.API.SurveyEngine
{
    public static class RecallRegularExpressions
    {
        private const string questionVariableNameRegexValue = @"(?<name>[a-z0-9_]+)";
        private const string systemVariableNameRegexValue = @"\$(?<name>[a-z0-9]+)";
        private const string indexRegexValue = @"(\(|%28)(?<index>[a-z0-9\-]+)(\)|%29)";
        private const string matrixRegexValue = @"(\.Row)(\(|%28)(?<matrix>[a-z0-9\-]+)(\)|%29)";

        public const string VARIABLE_PROPERTY = @"\.(?<property>[a-z]+)((\(|%28)(?<param>[a-z0-9\-]+)(\)|%29))?";
        /// <summary>
        /// Parentheses may be literal or percent-encoded as %28 and %29. For example,
        /// [q1.Row(2)(3).label] yields name q1, matrix 2, index 3 and property label.
        /// </summary>
        public const string QUESTION_VARIABLE = @"\[(?<name>[a-z0-9_]+)((\.Row)(\(|%28)(?<matrix>[a-z0-9\-]+)(\)|%29))?((\(|%28)(?<index>[a-z0-9\-]+)(\)|%29))?(?<properties>\.(?<property>[a-z]+)((\(|%28)(?<param>[a-z0-9\-]+)(\)|%29))?)*\]";
        public const string SYSTEM_VARIABLE = @"\[\$(?<name>[a-z0-9]+)(?<properties>\.(?<property>[a-z]+)((\(|%28)(?<param>[a-z0-9\-]+)(\)|%29))?)*\]";

        private const char beforeOpeningBracketProtection = '§';
        private const char afterOpeningBracketProtection = '®';
        private const char beforeEndingBracketProtection = '¥';
        private const char afterEndingBracketProtection = '\x009E';

        /// <summary>
        /// The match is greedy, so [a] and [b] gives a single group 1 of a] and [b, spanning from
        /// the first [ to the last ].
        /// </summary>
        public const string ADD_SAFETY_CHAR = @"\[(.*)\]";

        public static readonly string REMOVE_SAFETY_CHAR = string.Format(@"{0}\[{1}(.*){2}\]{3}", beforeOpeningBracketProtection, afterOpeningBracketProtection, beforeEndingBracketProtection, afterEndingBracketProtection);
        /// <summary>
        /// Its $1 refers to the single capture group of ADD_SAFETY_CHAR; as a replacement, it
        /// rebuilds the brackets with a marker character on each side of each bracket.
        /// </summary>
        public static readonly string SAFETY_CHAR_FORMAT = string.Format(@"{0}[{1}$1{2}]{3}", beforeOpeningBracketProtection, afterOpeningBracketProtection, beforeEndingBracketProtection, afterEndingBracketProtection);
    }
}
