/*
 * Collects distinct respondent ids, taken from DTSXMLRespondent objects, in a HashSet.
 */
using System.Collections.Generic;
using Torrira.DTS.Adaptor.DtsRespondentXmlReader;
using Torrira.DTS.Adaptor.DtsRespondentXmlReader.Extensions;

namespace Torrira.DTS.Adaptor
{
    public class DTSRespondentSet : IDTSRespondentSet
    {
        private readonly ISet<int> respondentIds;


        public DTSRespondentSet()
        {
            this.respondentIds = new HashSet<int>();
        }


        public IEnumerable<int> GetIds()
        {
            // Returns the live set rather than a copy, so ids added later show through.
            return this.respondentIds;
        }

        public bool Add(DTSXMLRespondent respondent)
        {
            int respondentId = 0;
            // Returns true only when the respondent is non-null, TryGetId succeeds and the id is
            // new. A repeated id returns false and leaves the set unchanged.
            return respondent != null &&
                   respondent.TryGetId(out respondentId) &&
                   this.respondentIds.Add(respondentId);
        }
    }
}
