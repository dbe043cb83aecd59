/*
 * Describes a report for listing: its id, name, title and description, the folder it sits in by
 * both id and name, its ReportType, when it was created and last modified, and the name of whoever
 * last modified it.
 */
using System;
using System.Runtime.Serialization;

using CommandCenter.API.Enums;
namespace CommandCenter.API.Definition.Reports
{
    [DataContract]
    public class Report
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public int FolderId { get; set; }

        [DataMember]
        public string Folder { get; set; }

        [DataMember]
        public ReportType Type { get; set; }

        /// <summary>
        /// Non-nullable, so an unset value holds DateTime.MinValue rather than null; the same holds
        /// for ModifiedOn.
        /// </summary>
        [DataMember]
        public DateTime CreatedOn { get; set; }

        [DataMember]
        public DateTime ModifiedOn { get; set; }

        [DataMember]
        public string ModifiedByName { get; set; }
    }
}
