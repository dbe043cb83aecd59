/*
 * Contract for license lookups: enabled feature types and, per counter type, its limit, live
 * usage, remaining amount, a decrement and the license it draws on.
 */
using Evsano.API.Enums.Client;
using System.Collections.Generic;

namespace Evsano.Data.Licensing
{
    public interface ILicenseFeatureProvider
    {
        IEnumerable<FeatureType> GetFeatures();
        CounterValue GetMaxValue(LicenseCounterType counterType);
        int GetUsedValue(LicenseCounterType counterType,int id=0);
        int? GetRemainingValue(LicenseCounterType counterType);
        int DecrementLicense(LicenseCounterType counterType, int value);
        int GetLicenseId(LicenseCounterType counterType);
    }
}
