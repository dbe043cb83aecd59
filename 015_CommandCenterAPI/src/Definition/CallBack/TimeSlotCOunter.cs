using CommandCenter.API.Attributes;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.CallBack
{
    /// <summary>
    /// Defines the time slot counter
    /// </summary>
    [DataContract]
    public class TimeSlotCounter
    {
        /// <summary>
        /// Gets or sets the ID of this time slot counter
        /// </summary>
        [DataMember]
        [Attributes.Column(Name = "TimeSlotCounterId")]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the number of this time slot counter
        /// </summary>
        [DataMember]
        [Attributes.Column(Name = "TslNumber")]
        public int Number { get; set; }

        /// <summary>
        /// Gets or sets the respondent level
        /// </summary>
        [DataMember]
        public int RespondentLevel { get; set; }

        /// <summary>
        /// Gets or sets the max counter
        /// </summary>
        [DataMember]
        public int MaxCounter { get; set; }
    }
}
