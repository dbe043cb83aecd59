using System.Collections.Generic;
using Evsano.API.SurveyEngine;

namespace Torrira.SurveyEngine.Parser
{
    /// <summary>
    /// Provides access to quotas data such as strata collection, strataCount, and getting a specific stratum instance
    /// ...Either directly, or via a wrapper class
    /// </summary>
    public interface IParserQuotasProvider
    {
        /// <summary>
        /// Provides the ids of the strata known to the quota data.
        /// </summary>
        List<int> GetStratumIds();
        int StrataCount { get; }
        /// <summary>
        /// Looks up a single stratum by its id.
        /// </summary>
        Stratum GetStratum(int id);
    }
}
