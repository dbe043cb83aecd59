/*
 * Records one action applied to a set of cases. It holds the project, an id, the number of cases
 * affected, the data source name, the first and last case, the CaseFilter used to select them, a
 * description, a timestamp and the user. Several members carry the DataTableSearchable attribute.
 */
using CommandCenter.API.Attributes;
using CommandCenter.API.Definition.CasesFilter;
using System;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Respondents
{
    [DataContract]
    public class CaseAction
    {
        [DataMember]
        public int ProjectId { get; set; }
        

        [DataMember]
        [DataTableSearchable]
        public int Id { get; set; }

        /// <summary>
        /// Count is 64-bit, matching CaseFilter.Count.
        /// </summary>
        [DataMember]
        public Int64 Count { get; set; }

        [DataMember]
        public string DataSourceName { get; set; }

        [DataMember]
        [DataTableSearchable]
        public string FirstCase { get; set; }

        [DataMember]
        [DataTableSearchable]
        public string LastCase { get; set; }

        /// <summary>
        /// The whole CaseFilter object is embedded, so each serialized action carries the complete
        /// selection criteria with it.
        /// </summary>
        [DataMember]
        public CaseFilter CaseFilter { get; set; }

        [DataMember]
        [DataTableSearchable]
        public string Description { get; set; }

        [DataMember]
        public DateTime DateTime { get; set; }

        [DataMember]
        [DataTableSearchable]
        public string User { get; set; }
    }
}
