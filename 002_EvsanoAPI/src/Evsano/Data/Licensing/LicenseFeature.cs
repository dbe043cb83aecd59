/*
 * Immutable pair of a feature type and whether the license enables it. Both values are fixed at
 * construction.
 */
using Evsano.API.Enums.Client;

namespace Evsano.Data.Licensing {
    public class LicenseFeature {

        public LicenseFeature(FeatureType featureType, bool enabled) {
            FeatureType = featureType;
            IsEnabled = enabled;
        }

        public FeatureType FeatureType { get; private set; }

        public bool IsEnabled { get; private set; }
    }
}
