using CommandCenter.API.Enums;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.FileManager
{
    /// <summary>
    /// Defines the data centre specific to a uploaded file.
    /// </summary>
    [DataContract]
    public class UploadingFile
    {
        /// <summary>
        /// Gets or sets the file type of the specified file.
        /// </summary>
        [DataMember]
        public int FileType { get; set; }

        /// <summary>
        /// Gets or sets the file name of the specified file.
        /// </summary>
        [DataMember]
        public string FileName { get; set; }

        /// <summary>
        /// Gets or sets the content of the specified file.
        /// </summary>
        [DataMember]
        public byte[] FileContent { get; set; }

        /// <summary>
        /// Gets or sets the dts type of the specified file.
        /// </summary>
        [DataMember]
        public DtsTypes? DtsType { get; set; }
    }
}
