/*
 * Packages a case-insensitive, culture-invariant pattern for a dotted property name with an
 * optional parameter list as a Regex subclass whose constructors only set the match timeout.
 */
namespace Torrira.SurveyEngine.BLL.Recalls.RegularExpressions {
    
    using System;
    using System.Text.RegularExpressions;
    
    public class VariablePropertyExtractor : System.Text.RegularExpressions.Regex {
        
        /// <summary>
        /// ".format(d,2)" gives property "format" and param "d,2", and ".x%28a%29" matches the same
        /// way through percent-encoded parentheses; with no list, the param group does not succeed.
        /// </summary>
        private const string PropertyPattern = "\\.(?<property>[_a-z0-9\\-]+)((\\(|%28)(?<param>[_,a-z0-9\\-]+)(\\)|%29))?";
        
        private const RegexOptions PropertyOptions = System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.CultureInvariant;
        
        public VariablePropertyExtractor() : 
                base(PropertyPattern, PropertyOptions, Regex.InfiniteMatchTimeout) {
        }
        
        public VariablePropertyExtractor(System.TimeSpan time) : 
                base(PropertyPattern, PropertyOptions, time) {
        }
    }
}
