/*
 * One import log row records the action id, the data source name, the case count, the first and
 * last case, and who modified the row and when. Every field except Modified carries
 * DataTableSearchable, the numeric ActionId and CaseCount included.
 */
using System;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Importation
{
    [DataContract]
    public class ImportationLog
    {
        [DataMember]
        [Attributes.DataTableSearchable]
        public int ActionId { get; set; }
        [DataMember]
        [Attributes.DataTableSearchable]
        public string DataSourceName { get; set; }
        /// <summary>
        /// This is a long, unlike the int ActionId.
        /// </summary>
        [DataMember]
        [Attributes.DataTableSearchable]
        public long CaseCount { get; set; }
        [DataMember]
        [Attributes.DataTableSearchable]
        public string FirstCase { get; set; }
        [DataMember]
        [Attributes.DataTableSearchable]
        public string LastCase { get; set; }
        [DataMember]
        public DateTime Modified { get; set; }
        [DataMember]
        [Attributes.DataTableSearchable]
        public string ModifiedBy { get; set; }
    }
}
