using Torrira.Common.Collections;

namespace Torrira.Parser
{
    /// <summary>
    /// Asks the host for the choice codes of a question that fall in a range such as "1-5"; the
    /// handler adds them to the result list.
    /// </summary>
    public delegate void ResolveRangeValuesDelegate(string _questionAlias, string _range, ISortedListEx _resultList);
}
