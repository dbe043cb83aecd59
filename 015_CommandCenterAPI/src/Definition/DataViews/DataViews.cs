using CommandCenter.API.Attributes;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.DataViews
{
    /// <summary>
    /// Definition of a DataViews
    /// </summary>
    [DataContract]
    public class DataViews
    {
        /// <summary>
        /// Gets or sets Data grid view unique ID
        /// </summary>
        [DataMember]
        [Attributes.Column(Name = "ViewId")]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the view title
        /// </summary>
        [DataMember]
        public string ViewTitle { get; set; }
    }
}
