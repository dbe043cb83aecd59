using System;
using System.Runtime.Serialization;
using CommandCenter.API.Attributes;

namespace CommandCenter.API.Definition.System
{
    /// <summary>
    /// Contains information about long table
    /// </summary>
    [DataContract]
    public class LongTable
    {
        /// <summary>
        /// Gets or sets the Id of long table.
        /// </summary>
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the project Id.
        /// </summary>
        [DataMember]
        [DataTableSearchable]
        public int ProjectId { get; set; }

        /// <summary>
        /// Gets or sets the project name.
        /// </summary>
        [DataMember]
        [DataTableSearchable]
        public string Project { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        [DataMember]
        [DataTableSearchable]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the created on.
        /// </summary>
        [DataMember]
        public DateTime CreatedOn { get; set; }

        /// <summary>
        /// Gets or sets the modified on.
        /// </summary>
        [DataMember]
        public DateTime? ModifiedOn { get; set; }

        /// <summary>
        /// Gets or sets the name of the table when it was created
        /// </summary>
        [DataMember]
        public string InitialName { get; set; }

        /// <summary>
        /// Gets or sets the data.
        /// </summary>
        [DataMember]
        public string Data { get; set; }

        /// <summary>
        /// Gets or sets a 'LongTableFromSql' object.
        /// </summary>
        [DataMember]
        public LongTableFromSql LongTableFromSql { get; set; }

        /// <summary>
        /// Gets or sets the total rows.
        /// </summary>
        [DataMember]
        public int TotalRows { get; set; }

        /// <summary>
        /// Gets or sets the count imported rows.
        /// </summary>
        [DataMember]
        public int CountImportedRows { get; set; }
    }
}
