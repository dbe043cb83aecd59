/*
 * Describes a folder as a serializable data contract, holding its identity, its place in a parent
 * hierarchy, the ids and display name of the users who created and changed it, and a kind taken
 * from the FolderTypes enum.
 */
using CommandCenter.API.Enums;

using System.Runtime.Serialization;


namespace CommandCenter.API.Definition
{
    [DataContract]
    public class Folder
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public int Status { get; set; }
        [DataMember]
        public int ParentId { get; set; }
        [DataMember]
        public int CreatedBy { get; set; }
        [DataMember]
        public int ModifiedBy { get; set; }
        [DataMember]
        public string ModifiedByName { get; set; }
        [DataMember]
        public FolderTypes FolderType { get; set; }
    }
}
