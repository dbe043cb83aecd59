/*
 * Holds the inputs of a browse activate request as a data contract: a selection mode, a case
 * count, a filter, a sort column with its direction, and a string of selected variables.
 */
using System.Runtime.Serialization;

namespace Evsano.API.Projects.DTO
{
    [DataContract]
    public class BrowseActivateParamsDTO
    {
        [DataMember]
        public BrowseSelectionEnum Selection { get; set; }

        [DataMember]
        public int NumberOfCases { get; set; }

        [DataMember]
        public CaseFilterDTO CaseFilter { get; set; }

        [DataMember]
        public string SortColumn { get; set; }

        [DataMember]
        public bool SortAscending { get; set; }

        [DataMember]
        public string SelectedVariables { get; set; }
    }
}
