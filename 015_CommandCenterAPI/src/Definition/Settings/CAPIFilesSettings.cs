using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Settings
{
    /// <summary>
    /// Contains CAPI File settings.
    /// </summary>
    [DataContract]
    public class CAPIFilesSettings
    {
        /// <summary>
        /// Gets or sets the "Delete after synchronization" flag.
        /// </summary>
        [DataMember]
        public bool DeleteAfterSynch { get; set; }

        /// <summary>
        /// Gets or sets the file list to get.
        /// </summary>
        [DataMember]
        public List<string> RetrieveFile { get; set; }

        /// <summary>
        /// Gets or sets the file list to upload before synchronization.
        /// </summary>
        [DataMember]
        public List<string> BeforeSynch { get; set; }

        /// <summary>
        /// Gets or sets the file list to upload after synchronization.
        /// </summary>
        [DataMember]
        public List<string> AfterSynch { get; set; }
    }
}
