/*
 * Describes a questionnaire as a data contract. It combines its own identity, status and state
 * with the folder it sits in, a lock flag, language settings and the time it was last accessed.
 */
using CommandCenter.API.Attributes;
using CommandCenter.API.Enums;

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Web;

namespace CommandCenter.API.Definition
{
    [DataContract]
    public class Questionnaire
    {
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        [DataTableSearchable]
        public string Name { get; set; }
        [DataMember]
        public int Status { get; set; }
        [DataMember]
        [DataTableSearchable]
        public int State { get; set; }
        [DataMember]
        public int FolderId { get; set; }
        [DataMember]
        [DataTableSearchable]
        public string FolderName { get; set; }
        [DataMember]
        public string QUEName { get; set; }
        [DataMember]
        public bool IsLocked { get; set; }
        [DataMember]
        public string DefaultLanguage { get; set; }
        /// <summary>
        /// Languages is a separate collection from DefaultLanguage, and nothing here requires the
        /// default to appear in it. A null collection and an empty one are distinct values.
        /// </summary>
        [DataMember]
        public IEnumerable<string> Languages { get; set; }
        [DataMember]
        [DataTableSearchable]
        public DateTime? LastAccessed { get; set; }
    }
}
