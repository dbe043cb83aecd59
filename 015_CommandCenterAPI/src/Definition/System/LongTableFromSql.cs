using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.System
{
    /// <summary>
    /// Contains 'LongTableFromSql' settings
    /// </summary>
    [DataContract]
    public class LongTableFromSql
    {
        /// <summary>
        /// Gets or sets the database name.
        /// </summary>
        [DataMember]
        public string DatabaseName { get; set; }

        /// <summary>
        /// Gets or sets the table name.
        /// </summary>
        [DataMember]
        public string TableName { get; set; }

        /// <summary>
        /// Gets or sets the code.
        /// </summary>
        [DataMember]
        public string Code { get; set; }

        /// <summary>
        /// Gets or sets the label.
        /// </summary>
        [DataMember]
        public string Label { get; set; }
    }
}
