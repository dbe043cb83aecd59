using System.Runtime.Serialization;
using CommandCenter.API.Enums;
using CommandCenter.API.Definition.CasesFilter;

namespace CommandCenter.API.Definition.Browse
{
    /// <summary>
    /// Implementation of IBrowseActionsParams
    /// </summary>
    [DataContract]
    public class RespondentActivateParams : IBrowseActionsParams
    {
        /// <summary>
        /// Gets the action type for the activate
        /// </summary>
        public BrowseActionTypesEnum ActionType
        {
            // This is not a DataMember, so it is never serialized. Every instance reports
            // Activate, whatever a client sends.
            get
            {
                return BrowseActionTypesEnum.Activate;
            }
        }

        /// <summary>
        /// Gets or sets the agent ID
        /// </summary>
        public int AgentId { get; set; }

        /// <summary>
        /// AgentId above is not a DataMember either, so a deserialized instance holds 0 there until
        /// the receiver sets it.
        /// </summary>
        [DataMember]
        /// <summary>
        /// Gets or sets the selection
        /// </summary>
        public BrowseSelectionEnum Selection { get; set; }
        
        [DataMember]
        /// <summary>
        /// Gets or sets the number of cases
        /// </summary>
        public int NumberOfCases { get; set; }
        
        [DataMember]
        /// <summary>
        /// Gets or sets the case filter
        /// </summary>
        public CaseFilter CaseFilter { get; set; }

        [DataMember]
        /// <summary>
        /// Gets or sets the column to sort by
        /// </summary>
        public string SortColumn { get; set; }

        [DataMember]
        /// <summary>
        /// Gets or sets the sorting order
        /// </summary>
        public bool SortAscending { get; set; }

        /// <summary>
        /// Gets or sets the selected variables
        /// </summary>
        [DataMember]
        public string SelectedVariables { get; set; }
    }
}
