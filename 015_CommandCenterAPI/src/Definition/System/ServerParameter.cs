using CommandCenter.API.Attributes;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.System
{
    /// <summary>
    /// Some server settings
    /// </summary>
    [DataContract]
    public class ServerParameter
    {
        /// <summary>
        /// Gets or sets the Name
        /// </summary>
        [DataMember]
        [DataTableSearchable]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the Value
        /// </summary>
        [DataMember]
        [DataTableSearchable]
        public string Value { get; set; }
    }
}
