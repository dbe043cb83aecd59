/*
 * Describes one license package entry: an optional feature type, an optional counter type, and an
 * integer value.
 */
using Evsano.API.Enums.Client;

namespace Evsano.API.Client.DTO
{
    public class LicensePackageDTO
    {
        public FeatureType? FeatureType { get; set; }
        public LicenseCounterType? CounterType { get; set; }
        public int Value { get; set; }
    }
}
