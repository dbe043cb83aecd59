/*
 * Bundles a license token with its counters, features and a DeactivateExisting flag; the
 * constructor stores the four values as given, and all remain settable afterwards.
 */
using Evsano.API.Client.DTO;
using System.Collections.Generic;

namespace Evsano.API.Client
{
    public class ClientLicense
    {
        public ClientLicense(string token, IEnumerable<LicenseCounterDTO> counters, IEnumerable<LicenseFeatureDTO> features, bool deactivateExisting)
        {
            Token = token;
            Counters = counters;
            Features = features;
            DeactivateExisting = deactivateExisting;
        }

        #region Proprietés
        public string Token { get; set; }

        public IEnumerable<LicenseCounterDTO> Counters { get; set; }

        public IEnumerable<LicenseFeatureDTO> Features { get; set; }

        public bool DeactivateExisting { get; set; }

        #endregion
    }
}
