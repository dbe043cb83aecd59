using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Statistics
{
    /// <summary>
    /// Represents information about a statistic
    /// </summary>
	[DataContract]
    public class StatisticsSampleInformation
    {
        /// <summary>
        /// Gets or sets the label
        /// </summary>
        [DataMember]
        public string Label { get; set; }

        /// <summary>
        /// Gets or sets the value
        /// </summary>
        [DataMember]
        public int Value { get; set; }

        /// <summary>
        /// Gets or sets the value order.
        /// </summary>
        [DataMember]
        public int ValueOrder { get; set; }
    }
}
