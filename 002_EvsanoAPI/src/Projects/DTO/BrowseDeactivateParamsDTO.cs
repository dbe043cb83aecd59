/*
 * Inputs of a browse deactivate request; its six members match BrowseActivateParamsDTO one for
 * one, so both requests describe selection, count, filter, sort and variables in the same shape.
 */
using System.Runtime.Serialization;

namespace Evsano.API.Projects.DTO
{
    [DataContract]
    public class BrowseDeactivateParamsDTO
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
