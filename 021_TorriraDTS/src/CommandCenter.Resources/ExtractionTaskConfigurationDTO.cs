using System.Runtime.Serialization;

namespace CommandCenter.Resources
{
    /// <summary>
    /// The export settings Command Center saves as XML with an export task; the task server
    /// (998) reads the same contract. The DTS client only stores and loads it: its members travel
    /// through as extension data.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/CommandCenter.Resources")]
    public class ExtractionTaskConfigurationDTO : IExtensibleDataObject
    {
        public ExtensionDataObject ExtensionData { get; set; }
    }
}
