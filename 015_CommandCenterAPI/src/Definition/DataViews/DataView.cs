using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.DataViews
{
    /// <summary>
    /// Definition of a DataView
    /// </summary>
    [DataContract]
    public class DataView
    {
        /// <summary>
        /// Gets or sets the ID
        /// </summary>
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the CSS
        /// </summary>
        [DataMember]
        public string Css { get; set; }

        /// <summary>
        /// Gets or sets the HTML
        /// </summary>
        [DataMember]
        public string Html { get; set; }
    }
}
