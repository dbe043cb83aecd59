/*
 * Copies each engine stratum field by field into a QuotaModel. A null input gives an empty list
 * rather than null, and the result is built at once with ToList.
 */
using System.Collections.Generic;
using System.Linq;
using Evsano.API.SurveyEngine;
using Torrira.S2.Models;

namespace Torrira.S2.Converters
{
    public static class QuotaConverter
    {
        public static IEnumerable<QuotaModel> Convert(IEnumerable<Stratum> stratums)
        {
            return (stratums ?? Enumerable.Empty<Stratum>()).Select(stratum => new QuotaModel
            {
                Id = stratum.Id,
                Expression = stratum.Expression,
                Quota = stratum.Quota,
                Frequency = stratum.Frequency,
                Online = stratum.Online,
                Status = stratum.Status
            }).ToList();
        }
    }
}
