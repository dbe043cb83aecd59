/*
 * Selects open-end answers by matrix, int language and a NotRecoded flag. Variables comes as one
 * string, and the CaseFilter stays null until set.
 */
using System.Runtime.Serialization;
using CommandCenter.API.Definition.CasesFilter;

namespace CommandCenter.API.Definition.OpenEnd
{
    [DataContract]
    public class OpenEndParams
    {
        [DataMember]
        public int CurrentMatrix { get; set; }
        [DataMember]
        public int Language { get; set; }
        [DataMember]
        public bool NotRecoded { get; set; }
        [DataMember]
        public string Variables { get; set; }
        [DataMember]
        public CaseFilter CaseFilter { get; set; }
    }
}
