/*
 * Builds a case-insensitive regex for bracketed system-variable expressions that start with $,
 * such as [$A.AllowCarry(false)]. It exposes name and dateformat groups and repeated property and
 * param captures. The constructor fills the same Regex base fields as QuestionVariableExtractor,
 * with SystemVariableExtractorFactory2 supplying the runner.
 */
using System.Text.RegularExpressions;

namespace Torrira.SurveyEngine.BLL.Recalls.RegularExpressions
{
    /// <summary>
    /// Extract system variable name, format, property with param pipe expressions of the form
    /// [$A]
    /// [$CurrentPage]
    /// [$A.Suppress]
    /// [$A.Hide]
    /// [$A.AllowCarry(false)]
    /// </summary>
    internal class SystemVariableExtractorFactory2 : RegexRunnerFactory
    {
        /// <summary>
        /// Each call returns a fresh runner instance.
        /// </summary>
        protected override RegexRunner CreateInstance()
        {
            return new SystemVariableExtractorRunner2();
        }
    }

    public class SystemVariableExtractor : Regex
    {
        public SystemVariableExtractor()
        {
            // Unlike question variables, the name allows no underscore, and there is no Row or
            // index segment. [$A.AllowCarry(false)] gives name=A, property=AllowCarry,
            // param=false.
            pattern = "\\[\\$(?<name>[a-z0-9]+)((\\.Format)(\\(|%28)(?<dateformat>[a-zA-Z \\,\\:\\-\\/]+)(\\)|%29))?(?<properties>\\.(?<property>[_a-z0-9\\-]+)((\\(|%28)(?<param>[_,a-z0-9\\-]+)(\\)|%29))?)*\\]";
            roptions = RegexOptions.CultureInvariant | RegexOptions.IgnoreCase;
            // Equals Regex.InfiniteMatchTimeout, so matching is unbounded unless the timeout
            // constructor is used.
            internalMatchTimeout =
        System.TimeSpan.FromTicks(-10000L);
            factory = new SystemVariableExtractorFactory2();
            capnames =
          new System.Collections.Hashtable();
            // Unnamed groups are 1 to 7 and named groups 8 to 12, matching capslist order; capsize
            // 13 covers groups 0 to 12.
            capnames.Add("property", 11);
            capnames.Add("2", 2);
            capnames.Add("3", 3);
            capnames.Add("0", 0);
            capnames.Add("1", 1);
            capnames.Add("6", 6);
            capnames.Add("7", 7);
            capnames.Add("4", 4);
            capnames.Add("properties", 10);
            capnames.Add("dateformat", 9);
            capnames.Add("param", 12);
            capnames.Add("name", 8);
            capnames.Add("5", 5);
            capslist = new string[] {
                "0",
        "1",
        "2",
        "3",
        "4",
        "5",
        "6",
        "7",
        "name",
        "dateformat",
        "properties",
        "property",
                "param"};
            capsize = 13;
            InitializeReferences();
        }
        public SystemVariableExtractor(System.TimeSpan matchTimeout) : this()
        {
            // Rejects out-of-range timeouts before overwriting the infinite default.
            ValidateMatchTimeout(matchTimeout);
            internalMatchTimeout = matchTimeout;
        }
    }
}
