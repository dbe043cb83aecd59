/*
 * Describes a web space as a data contract. It holds its name and description, default exit URL,
 * and the folder and web server it belongs to. It also holds its status, language, connection caps
 * for CATI and CAWI, and an inactivity limit.
 */
using CommandCenter.API.Attributes;

using System.Runtime.Serialization;


namespace CommandCenter.API.Definition
{
    [DataContract]
    public class WebSpace
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        [DataTableSearchable]
        public string Name { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string DefaultExitUrl { get; set; }
        [DataMember]
        public int FolderId { get; set; }
        [DataMember]
        public string FolderName { get; set; }
        [DataMember]
        public int WebServerId { get; set; }
        [DataMember]
        public string WebServerName { get; set; }
        [DataMember]
        public int Status { get; set; }
        [DataMember]
        public string Language { get; set; }
        [DataMember]
        public int MaxCATIConnections { get; set; }
        [DataMember]
        public int MaxCAWIConnections { get; set; }
        [DataMember]
        public int InactivityLimit { get; set; }
        /// <summary>
        /// WebServerNo is a separate int from WebServerId; the record keeps both without relating
        /// them.
        /// </summary>
        [DataMember]
        public int WebServerNo { get; set; }
    }
}
