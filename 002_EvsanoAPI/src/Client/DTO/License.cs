/*
 * Data-transfer classes for a license: feature entries with an on/off flag, and counters with an
 * optional maximum and a remaining count, each carrying a token and an expiration.
 */
using System;
using Evsano.API.Enums.Client;

namespace Evsano.API.Client.DTO
{
    public class LicenseFeatureDTO
    {
        public LicenseFeatureDTO() { }
        public LicenseFeatureDTO(FeatureType type)
        {
            Type = type;
        }
        
        public int Id { get; set; }
        public FeatureType Type { get; set; }
        public bool Enabled { get; set; }
        public string Token { get; set; }
        public DateTime Expiration { get; set; }
    }

    public class LicenseCounterDTO
    {
        public LicenseCounterDTO() { }
        public LicenseCounterDTO(LicenseCounterType type)
        {
            Type = type;
        }

        public int Id { get; set; }
        public LicenseCounterType Type { get; set; }
		public int? MaxValue { get; set; }
        /// <summary>
        /// A null MaxValue makes the lifted &gt; comparison false, so null, zero or negative
        /// maximums all display as an empty string; MaxValue 5 displays "5".
        /// </summary>
        public string MaxValueDisplay { get { return (MaxValue > 0 ? MaxValue.ToString() : string.Empty); } }
		public int Remaining { get; set; }
        public bool Unlimited { get; set; }
        public string Token { get; set; }
        public DateTime Expiration { get; set; }
    }
}
