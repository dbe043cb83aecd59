/*
 * Lightweight project entry with only an id, a name and a folder name, a subset of Project's
 * fields.
 */
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Projects
{
    [DataContract]
    public class ProjectListItem
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string FolderName { get; set; }
    }
}
