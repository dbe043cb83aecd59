/*
 * Data contract describing one project file: numeric type and id, name, extension, a size held as
 * a string, and a nullable modification time.
 */
using System;
using System.Runtime.Serialization;

namespace Evsano.API.Projects.DTO
{
    [DataContract]
    public class ProjectFileDTO
    {
        [DataMember]
        public int FileType { get; set; }
        
        [DataMember]
        public int Id { get; set; }
        
        [DataMember]
        public string Name { get; set; }
        
        [DataMember]
        public string FileExtention { get; set; }
        
        [DataMember]
        public string Size { get; set; }
        
        [DataMember]
        public DateTime? Modified { get; set; }
    }
}
