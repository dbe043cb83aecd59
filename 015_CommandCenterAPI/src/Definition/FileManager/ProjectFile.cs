using CommandCenter.API.Attributes;
using System;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.FileManager
{
    /// <summary>
    /// Defines the data centre specific to a file for data extraction.
    /// </summary>
    [DataContract]
    public class ProjectFile
    {
        /// <summary>
        /// Gets or sets the file type.
        /// </summary>
        [DataMember]
        public int FileType { get; set; }

        /// <summary>
        /// Gets or sets the name of the specified file name. 
        /// </summary>
        [DataMember]
        [DataTableSearchable]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the file extension of the specified file.
        /// </summary>
        [DataMember]
        public string FileExtention { get; set; }

        /// <summary>
        /// Gets or sets the size of the specified file.
        /// </summary>
        [DataMember]
        public string Size { get; set; }

        /// <summary>
        /// Gets or sets the last modification date of the specified file..
        /// </summary>
        [DataMember]
        public DateTime? Modified { get; set; }
    }
}
