/*
 * Carries the same members as the activate and deactivate parameter types plus AgentId, so an
 * assign request names an agent along with the case selection, count, filter, sort and selected
 * variables.
 */
using System.Runtime.Serialization;

namespace Evsano.API.Projects.DTO
{
    [DataContract]
    public class BrowseAssignParamsDTO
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
