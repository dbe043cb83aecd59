/*
 * Packages a greedy pattern for a marker-framed bracketed span as a Regex subclass whose
 * constructors only set the match timeout.
 */
namespace Torrira.SurveyEngine.BLL.Recalls.RegularExpressions {
    
    using System;
    using System.Text.RegularExpressions;
    
    public class RemoveSafetyChar : System.Text.RegularExpressions.Regex {
        
        /// <summary>
        /// Group 1 takes everything between the inner markers, greedily up to the last closing
        /// frame on the same line.
        /// </summary>
        private const string SafetyPattern = "§\\[®(.*)¥\\]\u009E";
        
        public RemoveSafetyChar() : 
                base(SafetyPattern, System.Text.RegularExpressions.RegexOptions.None, Regex.InfiniteMatchTimeout) {
        }
        
        public RemoveSafetyChar(System.TimeSpan time) : 
                base(SafetyPattern, System.Text.RegularExpressions.RegexOptions.None, time) {
        }
    }
}
