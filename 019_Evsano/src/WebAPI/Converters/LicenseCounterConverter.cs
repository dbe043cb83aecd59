/*
 * Maps data-layer license counters onto the Web API LicenseCounter result type, one output object
 * per input, in input order.
 */
using System.Collections.Generic;
using Evsano.API.WebAPI.Results;

namespace Evsano.WebAPI.Converters
{
    public class LicenseCounterConverter
    {
        /// <summary>
        /// A null sequence yields null rather than an empty list. Each source item's MaxValue and
        /// RemainingValue are read member by member, so both must be non-null. They are rebuilt as
        /// new ValueData objects, while UsedValue and RemainingPercentage are assigned directly.
        /// </summary>
        public IEnumerable<LicenseCounter> ConvertLicense(IEnumerable<Data.Licensing.LicenseCounter> licenseCounter)
        {
            if (licenseCounter is null)
            {
                return null;
            }
            else
            {
                var counters = new List<LicenseCounter>();
                // The result is fully built into a list before returning, so the source is
                // enumerated exactly once.
                foreach (var item in licenseCounter)
                {
                    var counter = new LicenseCounter
                    {
                        CounterType = item.CounterType,
                        CounterCategory = item.CounterCategory,
                        IsLimit = item.IsLimit,
                        IsGroupedWithLimits = item.IsGroupedWithLimits,
                        MaxValue = new ValueData
                        {
                            Value = item.MaxValue.Value,
                            IsUnlimited = item.MaxValue.IsUnlimited
                        },
                        UsedValue = item.UsedValue,
                        RemainingValue = new ValueData
                        {
                            Value = item.RemainingValue.Value,
                            IsUnlimited = item.RemainingValue.IsUnlimited
                        },
                        RemainingPercentage = item.RemainingPercentage
                    };
                    counters.Add(counter);
                }
                return counters;
            }
        }
    }
}
