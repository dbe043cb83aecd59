/*
 * Sort-sample request inputs: a RandomShuffle flag, a BrowseSortEnum choice and a variables
 * string.
 */
using System.Runtime.Serialization;

namespace Evsano.API.Projects.DTO
{
    [DataContract]
    public class BrowseSortSampleParamsDTO
    {
        [DataMember]
        public bool RandomShuffle { get; set; }

        [DataMember]
        public BrowseSortEnum Sort { get; set; }

        [DataMember]
        public string Variables { get; set; }
    }
}
