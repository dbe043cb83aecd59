/*
 * Data contract pairing a list of importation field mappings with a FullCopy flag; the list is
 * null until assigned.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Web;

namespace Evsano.API.Projects.DTO
{
    [DataContract]
    public class CopyImportationMappingData
    {
        [DataMember]
        public List<ImportationDataMapDTO> MappingData { get; set; }
        
        [DataMember]
        public bool FullCopy { get; set; }
    }
}
