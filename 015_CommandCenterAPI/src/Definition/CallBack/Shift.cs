using CommandCenter.API.Attributes;
using System;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.CallBack
{
    /// <summary>
    /// Defines the shift
    /// </summary>
    [DataContract]
    public class Shift
    {
        /// <summary>
        /// Gets or sets the row index
        /// </summary>
        [DataMember]
        [Attributes.Column(Name = "ROWINDEX")]        
        public int RowIndex { get; set; }

        /// <summary>
        /// Gets or sets the ID of the shift
        /// </summary>
        [DataMember]
        [Attributes.Column(Name = "ShiShift")]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the week day of the shift
        /// </summary>
        [DataMember]
        [Attributes.Column(Name = "ShiWeekDay")]
        public int WeekDay { get; set; }

        /// <summary>
        /// Gets or sets the start time of the shift
        /// </summary>
        [DataMember]
        [Attributes.Column(Name = "ShiStartTime")]
        public DateTime? StartTime { get; set; }

        /// <summary>
        /// Gets or sets the end time of the shift
        /// </summary>
        [DataMember]
        [Attributes.Column(Name = "ShiEndTime")]
        public DateTime? EndTime { get; set; }

        /// <summary>
        /// Gets or sets the Project Id
        /// </summary>
        [DataMember]
        public int? ProjectId { get; set; }

        /// <summary>
        /// Gets or sets the Modified by user Id
        /// </summary>
        [DataMember]
        public int? ModifiedBy { get; set; }

        /// <summary>
        /// Gets or sets the date of modification
        /// </summary>
        [DataMember]
        public DateTime? Modified { get; set; }
    }
}
