using System.Collections.Generic;
using Torrira.Business.DataProcessing.Adaptor.DtsRespondentXmlReader;

namespace Torrira.Business.DataProcessing.DTS.Adaptor
{
    /// <summary>
    /// The respondents already taken from a respondent XML file, so that each is imported once.
    /// </summary>
    public interface IDTSRespondentSet
    {
        IEnumerable<int> GetIds();

        /// <summary>
        /// False when the respondent has no id or is already in the set.
        /// </summary>
        bool Add(DTSXMLRespondent respondent);

        bool Contains(int id);
    }
}
