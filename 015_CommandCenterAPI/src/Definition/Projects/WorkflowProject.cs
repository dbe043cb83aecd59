/*
 * Project entry with id, name, folder id and name, and sample assignment mode, the same fields
 * Project has, plus an IsSystemModule flag that Project lacks.
 */
using System.Runtime.Serialization;
using CommandCenter.API.Enums;

namespace CommandCenter.API.Definition.Projects
{
    [DataContract]
    public class WorkflowProject
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public int FolderId { get; set; }
        [DataMember]
        public string FolderName { get; set; }
        [DataMember]
        public SampleAssignmentModeType SampleAssignmentMode { get; set; }
        [DataMember] 
        public bool IsSystemModule { get; set; }
    }
}
