using System.Runtime.Serialization;

namespace Torrira.Task.ServerSrv
{
    /// <summary>
    /// The task server's view of the extraction configuration that Command Center saves with an
    /// export task: only the exported file list, which the runner updates; the other members
    /// travel through unchanged as extension data.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/CommandCenter.Resources")]
    public class ExtractionTaskConfigurationDTO : IExtensibleDataObject
    {
        [DataMember]
        public string ExportedFileNames { get; set; }

        public ExtensionDataObject ExtensionData { get; set; }
    }
}
