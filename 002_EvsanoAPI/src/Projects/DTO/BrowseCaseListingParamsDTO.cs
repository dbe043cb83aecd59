/*
 * Holds the options of a browse case listing request: a variables string, a case filter, three
 * flags for call history, open-ended answers and advanced output, and a questionnaire language
 * string.
 */
using System.Runtime.Serialization;

namespace Evsano.API.Projects.DTO
{
    [DataContract]
    public class BrowseCaseListingParamsDTO
    {
        [DataMember]
        public string Variables { get; set; }

        [DataMember]
        public CaseFilterDTO CaseFilter { get; set; }

        [DataMember]
        public bool IncludeCallHistory { get; set; }

        [DataMember]
        public bool IncludeOpenEnd { get; set; }

        [DataMember]
        public bool AdvancedOutput { get; set; }

        [DataMember]
        public string QuestionnaireLanguage { get; set; }
    }
}
