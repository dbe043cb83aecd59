/*
 * Data contract for one licence counter: its type and category, whether it is a limit or grouped
 * with limits, and its used, maximum and remaining amounts. The maximum and remaining amounts are
 * ValueData objects, so each can be flagged unlimited instead of carrying only a number.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using Evsano.API.Enums.Client;

namespace Evsano.API.WebAPI.Results
{
    [DataContract]
    public class LicenseCounter
    {
        [DataMember]
        [Description("CounterType")]
        public LicenseCounterType CounterType { get; set; }

        [DataMember]
        [Description("CounterCategory")]
        public LicenseCounterCategoryType CounterCategory { get; set; }

        [DataMember]
        [Description("IsLimit")]
        public bool IsLimit { get; set; }

        [DataMember]
        [Description("IsGroupedWithLimits")]
        public bool IsGroupedWithLimits { get; set; }

        /// <summary>
        /// Wrapped in ValueData so an unlimited maximum is reported through IsUnlimited rather than
        /// as a special number.
        /// </summary>
        [DataMember]
        [Description("MaxValue")]
        public ValueData MaxValue { get; set; }

		/// <summary>
		/// The used amount is a plain int with no unlimited flag, unlike the maximum and remaining
		/// amounts.
		/// </summary>
		[DataMember]
		[Description("UsedValue")]
		public int UsedValue { get; set; }

		[DataMember]
        [Description("RemainingValue")]
        public ValueData RemainingValue { get; set; }

        [DataMember]
        [Description("RemainingPercentage")]
        public int RemainingPercentage { get; set; }
    }

    /// <summary>
    /// Number-and-flag pair used by both MaxValue and RemainingValue; read IsUnlimited together
    /// with Value.
    /// </summary>
    public class ValueData
    {
        [DataMember]
        [Description("Value")]
        public int Value { get; set; }
        [DataMember]
        [Description("IsUnlimited")]
        public bool IsUnlimited { get; set; }
    }
}
