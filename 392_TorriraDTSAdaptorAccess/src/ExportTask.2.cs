using System.Collections.Generic;
using Torrira.Data;

namespace Torrira.DTS.Adaptor.Access
{
    public partial class ExportTask
    {
        /// <summary>
        /// For each roster table, how many times each question alias appears among its questions,
        /// as GetMasterTableEntriesCount does for the master table: a count above 1 makes field
        /// naming add the occurrence suffix.
        /// </summary>
        private Dictionary<int, Dictionary<string, int>> GetRosterTableEntriesCount(Dictionary<int, List<object>> _rosterQuestions)
        {
            Dictionary<int, Dictionary<string, int>> output = new Dictionary<int, Dictionary<string, int>>();
            foreach (KeyValuePair<int, List<object>> roster in _rosterQuestions)
            {
                Dictionary<string, int> counts = new Dictionary<string, int>();
                foreach (object item in roster.Value)
                {
                    DBQuestion question = item as DBQuestion;
                    if (question != null)
                    {
                        counts[question.Alias] = counts.ContainsKey(question.Alias) ? counts[question.Alias] + 1 : 1;
                    }
                }
                output.Add(roster.Key, counts);
            }
            return output;
        }
    }
}
