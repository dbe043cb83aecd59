/*
 * Pre-assign request inputs with exactly the members of BrowseAssignParamsDTO, AgentId included,
 * so both requests can be filled from the same selection, filter, sort and variables values.
 */
using System.Runtime.Serialization;

namespace Evsano.API.Projects.DTO
{
    [DataContract]
    public class BrowsePreAssignParamsDTO
    {
        [DataMember]
        public BrowseSelectionEnum Selection { get; set; }

        [DataMember]
        public int NumberOfCases { get; set; }

        [DataMember]
        public CaseFilterDTO CaseFilter { get; set; }

        [DataMember]
        public int AgentId { get; set; }

        [DataMember]
        public string SortColumn { get; set; }

        [DataMember]
        public bool SortAscending { get; set; }

        [DataMember]
        public string SelectedVariables { get; set; }
    }
}
