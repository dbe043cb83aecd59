/*
 * Holds a find-and-replace request: the Find and Replace strings, the target variable with its
 * matrix and mention, a ReplaceAll flag, a CaseResult flag and a case filter.
 */
using System.Runtime.Serialization;

namespace Evsano.API.Projects.DTO
{
    [DataContract]
    public class BrowseFindReplaceParamsDTO
    {
        [DataMember]
        public bool CaseResult { get; set; }

        [DataMember]
        public string VariableName { get; set; }

        [DataMember]
        public long Matrix { get; set; }

        [DataMember]
        public int Mention { get; set; }

        [DataMember]
        public string Find { get; set; }

        [DataMember]
        public string Replace { get; set; }

        [DataMember]
        public bool ReplaceAll { get; set; }

        [DataMember]
        public CaseFilterDTO CaseFilter { get; set; }
    }
}
