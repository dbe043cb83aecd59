using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.System
{
    /// <summary>
    /// Contains a script setting.
    /// </summary>
    [DataContract]
    public class IvrScripts
    {
        /// <summary>
        /// Gets or sets the file name.
        /// </summary>
        [DataMember]
        public string FileName { get; set; }
    }
}
