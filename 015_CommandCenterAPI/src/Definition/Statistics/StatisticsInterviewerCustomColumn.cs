using CommandCenter.API.Attributes;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Statistics
{
    /// <summary>
    /// Each Column name binds a property to a differently named source field. Position reads
    /// "order" and Visible reads "state", so renaming a property does not change the mapping.
    /// </summary>
    [DataContract]
    public class StatisticsInterviewerCustomColumn
    {
        /// <summary>
        /// Gets or sets the Id
        /// </summary>
        [DataMember]
        [Column(Name = "columnId")]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the Owner
        /// </summary>
        [DataMember]
        [DataTableSearchable]
        [Column(Name = "owner")]
        public string Owner { get; set; }

        /// <summary>
        /// Gets or sets the Name
        /// </summary>
        [DataMember]
        [DataTableSearchable]
        [Column(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the Value
        /// </summary>
        [DataMember]
        [Column(Name = "value")]
        public string Value { get; set; }

        /// <summary>
        /// Gets or sets the position
        /// </summary>
        [DataMember]
        [Column(Name = "order")]
        public int Position { get; set; }

        ///<summary>
        /// Gets or sets the state
        ///</summary>
        [DataMember]
        [Column(Name = "state")]
        public bool Visible { get; set; }
    }
}
