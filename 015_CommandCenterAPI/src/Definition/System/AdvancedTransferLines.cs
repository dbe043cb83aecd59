using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.System
{
    /// <summary>
    /// Contains advanced transfer Lines information
    /// </summary>
    [DataContract]
    public class AdvancedTransferLines
    {
        /// <summary>
        /// Gets or sets the Id of the line.
        /// </summary>
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the line name.
        /// </summary>
        [DataMember]
        public string Name { get; set; }
    }
}
