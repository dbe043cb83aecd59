using System.Collections.Generic;
using Torrira.DTS.Adaptor.DtsRespondentXmlReader;
using Torrira.DTS.Adaptor.DtsRespondentXmlReader.Extensions;

namespace Torrira.DTS.Adaptor.MarketSight
{
    /// <summary>
    /// The respondents of a MarketSight export less those the dataset already holds: a respondent
    /// whose id is in the dataset is refused, the others go to the inner set.
    /// </summary>
    public class RespondentSet : IDTSRespondentSet
    {
        private readonly IDTSRespondentSet innerSet;
        private readonly ICollection<int> datasetRespondentIds;

        public RespondentSet(IDTSRespondentSet _innerSet, ICollection<int> _datasetRespondentIds)
        {
            innerSet = _innerSet;
            datasetRespondentIds = _datasetRespondentIds;
        }

        public bool Add(DTSXMLRespondent _respondent)
        {
            int id;
            return _respondent != null && _respondent.TryGetId(out id) && !datasetRespondentIds.Contains(id) && innerSet.Add(_respondent);
        }

        public IEnumerable<int> GetIds()
        {
            return innerSet.GetIds();
        }
    }
}
