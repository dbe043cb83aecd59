/*
 * Carries a file for a simulation import: an id, the file name, and its content as a string rather
 * than bytes.
 */
using System.Runtime.Serialization;

namespace Evsano.API.Projects.DTO
{
    [DataContract]
    public class SimulationImportDTO
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string FileName { get; set; }
        
        [DataMember]
        public string FileContent { get; set; }
    }
}
