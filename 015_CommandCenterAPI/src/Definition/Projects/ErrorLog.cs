/*
 * Serializable record of one error reported for a server and project, with a numeric code, a
 * label, timestamp text and a description.
 */
using CommandCenter.API.Attributes;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Projects
{    
    [DataContract]
    public class ErrorLog
    {
        [DataMember, DataTableSearchable]
        public string ServerName { get; set; }

        [DataMember, DataTableSearchable]
        public string ProjectName { get; set; }

        [DataMember]
        public int ErrorCode { get; set; }

        [DataMember]
        public string ErrorLabel { get; set; }

        /// <summary>
        /// Held as a string, so any ordering or filtering on it is by text, not by date.
        /// </summary>
        [DataMember]
        public string DateTime { get; set; }

        [DataMember]
        public string Description { get; set; }
    }
}
