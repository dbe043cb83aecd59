using System.Runtime.Serialization;

namespace CommandCenter.Resources
{
    /// <summary>
    /// The import settings Command Center saves as XML with an import task (DataContract, as the
    /// task server reads its extraction counterpart). The DTS client reads the source file; the
    /// members it does not name travel through as extension data.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/CommandCenter.Resources")]
    public class ImportTaskConfigurationDTO : IExtensibleDataObject
    {
        [DataMember]
        public string SourceFile { get; set; }

        public ExtensionDataObject ExtensionData { get; set; }
    }
}
