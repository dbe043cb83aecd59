/*
 * A data-contract record for an imported simulation file, carrying its id, file name and file
 * content as a string.
 */
using CommandCenter.API.Attributes;
using CommandCenter.API.Enums;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition
{
    [DataContract]
    public class SimulationImport
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string FileName { get; set; }
        [DataMember]
        public string FileContent { get; set; }
    }
}
