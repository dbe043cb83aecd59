/*
 * Builds a case-insensitive regex that matches bracketed question pipe expressions such as
 * [Q1.Row(a)(2)] and exposes their parts as named groups. The constructor fills the Regex base
 * fields (pattern, options, group name and number tables) and hands matching to
 * QuestionVariableExtractorFactory1. Callers read the name, matrix, dateformat and index groups,
 * plus the repeated property and param captures.
 */
using System.Text.RegularExpressions;

namespace Torrira.SurveyEngine.BLL.Recalls.RegularExpressions
{
    /// <summary>
    /// Extract variable name, Row text, value index, property with param pipe expressions of the form
    /// [VARIABLENAME]
    /// [VARIABLENAME.Row(MatrixOption)]
    /// [VARIABLENAME(1)]
    /// [VARIABLENAME.Row(MatrixOption)(1)]
    /// [VARIABLENAME.Row(MatrixOption).Truncate(5)]
    /// </summary>
    internal class QuestionVariableExtractorFactory1 : RegexRunnerFactory
    {
        /// <summary>
        /// Returns a new runner on each call, so runners share no matching state.
        /// </summary>
        protected override RegexRunner CreateInstance()
        {
            return new QuestionVariableExtractorRunner1();
        }
    }

    public class QuestionVariableExtractor : Regex
    {
        public QuestionVariableExtractor()
        {
            // Literal parentheses may also be written URL-encoded as %28 and %29. Segments must
            // come in order: Row, Format, index, then any number of dotted properties. Optional
            // groups are tried first, so [Q1.Row(a)] fills matrix=a rather than property=Row.
            // Dateformat allows letters, spaces and , : - / but no digits.
            pattern = "\\[(?<name>[a-z0-9_]+)((\\.Row)(\\(|%28)(?<matrix>[a-z0-9\\-]+)(\\)|%29))?((\\.Format)(\\(|%28)(?<dateformat>[a-zA-Z \\,\\:\\-\\/]+)(\\)|%29))?((\\(|%28)(?<index>[a-z0-9\\-]+)(\\)|%29))?(?<properties>\\.(?<property>[_a-z0-9\\-]+)((\\(|%28)(?<param>[_,a-z0-9\\-]+)(\\)|%29))?)*\\]";
            roptions = RegexOptions.CultureInvariant | RegexOptions.IgnoreCase;
            // -10000 ticks is -1 ms, the value of Regex.InfiniteMatchTimeout, so this constructor
            // sets no timeout.
            internalMatchTimeout = System.TimeSpan.FromTicks(-10000L);
            factory = new QuestionVariableExtractorFactory1();
            // Unnamed groups are numbered 1 to 14 in order of their opening parenthesis, and named
            // groups follow from 15, so [Q1(2)] yields group 15 = Q1 and group 18 = 2.
            capnames = new System.Collections.Hashtable();
            capnames.Add("13", 13);
            capnames.Add("14", 14);
            capnames.Add("property", 20);
            capnames.Add("9", 9);
            capnames.Add("8", 8);
            capnames.Add("11", 11);
            capnames.Add("2", 2);
            capnames.Add("3", 3);
            capnames.Add("0", 0);
            capnames.Add("matrix", 16);
            capnames.Add("6", 6);
            capnames.Add("7", 7);
            capnames.Add("4", 4);
            capnames.Add("properties", 19);
            capnames.Add("12", 12);
            capnames.Add("index", 18);
            capnames.Add("1", 1);
            capnames.Add("dateformat", 17);
            capnames.Add("param", 21);
            capnames.Add("10", 10);
            capnames.Add("name", 15);
            capnames.Add("5", 5);
            // capslist is indexed by group number and must agree with capnames; capsize 22 counts
            // groups 0 through 21.
            capslist = new string[] {
                "0",
                "1",
                "2",
                "3",
                "4",
                "5",
                "6",
                "7",
                "8",
                "9",
                "10",
                "11",
                "12",
                "13",
                "14",
                "name",
                "matrix",
                "dateformat",
                "index",
                "properties",
                "property",
                "param"};
            capsize = 22;
            InitializeReferences();
        }

        public QuestionVariableExtractor(System.TimeSpan matchTimeout)
            : this()
        {
            // Throws ArgumentOutOfRangeException for zero, for negative spans other than infinite,
            // or for overly long spans; otherwise replaces the infinite default set by this().
            ValidateMatchTimeout(matchTimeout);
            internalMatchTimeout = matchTimeout;
        }
    }
}
