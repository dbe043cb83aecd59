/*
 * Wraps a list of ImportationDataMap entries with a FullCopy flag; the list stays null until
 * assigned.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Importation
{
    [DataContract]
    public class CopyImportationMappingData
    {
        [DataMember]
        public List<ImportationDataMap> MappingData { get; set; }
        [DataMember]
        public bool FullCopy { get; set; }
    }
}
