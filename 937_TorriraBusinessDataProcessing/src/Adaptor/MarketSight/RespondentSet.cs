/*
 * Wraps another respondent set and filters what is added to it by respondent id, while lookups
 * pass straight through to the wrapped set.
 */
using System;
using System.Collections.Generic;
using Torrira.Business.DataProcessing.Adaptor.DtsRespondentXmlReader;
using Torrira.Business.DataProcessing.DTS.Adaptor;
using Torrira.Business.DataProcessing.Extensions;

namespace Torrira.Business.DataProcessing.Adaptor.MarketSight
{
    /// <summary>
    /// Represents an IDTSRespondentSet that doesn't import Respondents that are within datasetRespondentIds.
    /// </summary>
    public class RespondentSet: IDTSRespondentSet
    {
        private readonly IDTSRespondentSet innerSet;
        /// <summary>
        /// Ids to exclude; Add checks every respondent against them.
        /// </summary>
        private readonly ICollection<Int32> datasetRespondentIds;

        public RespondentSet(IDTSRespondentSet innerSet, ICollection<Int32> datasetRespondentIds)
        {
            this.innerSet = innerSet;
            this.datasetRespondentIds = datasetRespondentIds;
        }

        #region IDTSRespondentSet Members

        public bool Add(DTSXMLRespondent respondent)
        {
            // Returns false for a null respondent, an id that cannot be read, or an excluded id;
            // otherwise it returns the wrapped set's Add result.
            return respondent != null && respondent.TryGetId(out int id) && !datasetRespondentIds.Contains(id) && innerSet.Add(respondent);
        }

        public bool Contains(Int32 id)
        {
            // Reflects only the wrapped set, so an excluded id is reported as absent unless the
            // wrapped set already held it.
            return innerSet.Contains(id);
        }

        public IEnumerable<Int32> GetIds()
        {
            return innerSet.GetIds();
        }

        #endregion
    }
}
