using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Settings
{
    /// <summary>
    /// Contains a list of long table database table columns.
    /// </summary>
    [DataContract]
    public class LongTableDatabaseTableColumns
    {
        /// <summary>
        /// Gets or sets the Id.
        /// </summary>
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        [DataMember]
        public string Name { get; set; }
    }
}
