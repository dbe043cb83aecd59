/*
 * Declares license queries: which features are enabled and, per counter type, the maximum, used
 * and remaining values and license id, plus decrementing a counter.
 */
using Evsano.API.Enums.Client;
using System.Collections.Generic;

namespace Evsano.Data.Licensing
{
    public interface ILicenseFeatureProvider
    {
        IEnumerable<FeatureType> GetFeatures();

        CounterValue GetMaxValue(LicenseCounterType counterType);
        int GetUsedValue(LicenseCounterType counterType, int id = 0);
        int? GetRemainingValue(LicenseCounterType counterType);
        int DecrementLicense(LicenseCounterType counterType, int value);
        int GetLicenseId(LicenseCounterType counterType);
    }
}
