/*
 * A data-contract entry that pairs a numeric id with a code and a display label.
 */
using System.Runtime.Serialization;
using Torrira.Data;

namespace CommandCenter.API.Definition
{
    [DataContract]
    public class LongTableEntry
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Code { get; set; }

        [DataMember]
        public string Label { get; set; }
    }
}
