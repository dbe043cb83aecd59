/*
 * Pairs a case filter's id with its title, without any of the criteria.
 */
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.CasesFilter
{
    [DataContract]
    public class Filter
    {
        [DataMember]
        public int FilterId { get; set; }

        [DataMember]
        public string FilterTitle { get; set; }
    }
}
