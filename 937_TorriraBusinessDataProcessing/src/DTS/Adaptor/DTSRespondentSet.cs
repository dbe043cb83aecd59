/*
 * Collects distinct respondent ids read from the CaseId attribute of each DTSXMLRespondent passed
 * to Add.
 */
using System.Collections.Generic;
using Torrira.Business.DataProcessing.Adaptor.DtsRespondentXmlReader;
using Torrira.Business.DataProcessing.Extensions;

namespace Torrira.Business.DataProcessing.DTS.Adaptor
{
    public class DTSRespondentSet : IDTSRespondentSet
    {
        private readonly ISet<int> respondentIds;

        public DTSRespondentSet()
        {
            respondentIds = new HashSet<int>();
        }

        public IEnumerable<int> GetIds()
        {
            return respondentIds;
        }

        /// <summary>
        /// Returns false and adds nothing when the respondent is null, has no parsable CaseId, or
        /// its id is already present; the &amp;&amp; chain stops at the first failing test.
        /// </summary>
        public bool Add(DTSXMLRespondent respondent)
        {
            return respondent != null
                    && respondent.TryGetId(out int id)
                    && respondentIds.Add(id);
        }

        public bool Contains(int id)
        {
            return respondentIds.Contains(id);
        }
    }
}
