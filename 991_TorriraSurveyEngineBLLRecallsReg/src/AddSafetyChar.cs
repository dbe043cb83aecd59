/*
 * Packages a greedy bracket pattern as a Regex subclass whose constructors only choose the match
 * timeout.
 */
namespace Torrira.SurveyEngine.BLL.Recalls.RegularExpressions {
    
    using System;
    using System.Text.RegularExpressions;
    
    public class AddSafetyChar : System.Text.RegularExpressions.Regex {
        
        /// <summary>
        /// In "a [x] b [y]" it spans from the first '[' to the last ']', so group 1 is "x] b [y".
        /// </summary>
        private const string BracketPattern = "\\[(.*)\\]";
        
        public AddSafetyChar() : 
                base(BracketPattern, System.Text.RegularExpressions.RegexOptions.None, Regex.InfiniteMatchTimeout) {
        }
        
        public AddSafetyChar(System.TimeSpan time) : 
                base(BracketPattern, System.Text.RegularExpressions.RegexOptions.None, time) {
        }
    }
}
