using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Torrira.SurveyEngine.BLL.Recalls.RegularExpressions
{
    /// <summary>
    /// Runner of the precompiled extractors (QuestionVariableExtractor, SystemVariableExtractor):
    /// their factories hand it to Regex, which calls it to find each match. It matches the
    /// extractor's own pattern and options with the framework's regex engine and reports every
    /// group capture under the same group numbers, which the extractor's capnames/capslist give.
    /// </summary>
    public abstract class ExtractorRegexRunner : RegexRunner
    {
        private static readonly Dictionary<string, Regex> anchored = new Dictionary<string, Regex>();
        private static readonly Dictionary<string, Regex> unanchored = new Dictionary<string, Regex>();

        private static Regex Get(Dictionary<string, Regex> cache, string pattern, RegexOptions options)
        {
            string key = ((int)options).ToString() + ":" + pattern;
            lock (cache)
            {
                Regex regex;
                if (!cache.TryGetValue(key, out regex))
                {
                    regex = new Regex(pattern, options);
                    cache.Add(key, regex);
                }
                return regex;
            }
        }

        private string Input
        {
            get { return runtextend == runtext.Length ? runtext : runtext.Substring(0, runtextend); }
        }

        /// <summary>Moves to the start of the next match, or to the end when there is none.</summary>
        protected override bool FindFirstChar()
        {
            Match m = Get(unanchored, runregex.ToString(), runregex.Options).Match(Input, runtextpos);
            if (!m.Success)
            {
                runtextpos = runtextend;
                return false;
            }
            runtextpos = m.Index;
            return true;
        }

        /// <summary>Matches at the current position and records the captures of every group.</summary>
        protected override void Go()
        {
            Regex regex = Get(anchored, "\\G(?:" + runregex.ToString() + ")", runregex.Options);
            Match m = regex.Match(Input, runtextpos);
            if (!m.Success)
                return;
            foreach (int number in regex.GetGroupNumbers())
            {
                if (number == 0)
                    continue;
                foreach (Capture c in m.Groups[number].Captures)
                    Capture(number, c.Index, c.Index + c.Length);
            }
            Capture(0, m.Index, m.Index + m.Length);
            runtextpos = m.Index + m.Length;
        }

        protected override void InitTrackCount()
        {
            runtrackcount = 1;
        }
    }

    public class QuestionVariableExtractorRunner1 : ExtractorRegexRunner
    {
    }

    public class SystemVariableExtractorRunner2 : ExtractorRegexRunner
    {
    }
}
