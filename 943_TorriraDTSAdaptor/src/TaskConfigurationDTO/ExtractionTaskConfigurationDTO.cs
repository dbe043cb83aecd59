using System.Runtime.Serialization;

namespace Torrira.DTS.Adaptor
{
    /// <summary>
    /// The export settings Command Center saves as XML with an export task; the DTS client stores
    /// and loads it, the task server adds the files each run exported. The members named nowhere
    /// here travel through as extension data.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/CommandCenter.Resources")]
    public class ExtractionTaskConfigurationDTO : IExtensibleDataObject
    {
        /// <summary>
        /// The exported files, comma-separated.
        /// </summary>
        [DataMember]
        public string ExportedFileNames { get; set; }

        public ExtensionDataObject ExtensionData { get; set; }
    }
}
