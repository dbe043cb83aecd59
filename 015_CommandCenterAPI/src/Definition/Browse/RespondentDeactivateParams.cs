using CommandCenter.API.Definition.CasesFilter;
using CommandCenter.API.Enums;
using System.Runtime.Serialization;

namespace CommandCenter.API.Definition.Browse
{
    /// <summary>
    /// Parameters used when calling /Browse/ActionResult with action "Deactivate"
    /// </summary>
    /// <seealso cref="CommandCenter.API.Definition.Browse.IBrowseActionsParams" />
    [DataContract]
    public class RespondentDeactivateParams : IBrowseActionsParams
    {
        /// <summary>
        /// Gets the action to perform "Deactivate".
        /// </summary>
        /// <value>
        /// The action to perform
        /// </value>
        public BrowseActionTypesEnum ActionType => BrowseActionTypesEnum.Deactivate;

        /// <summary>
        /// Gets or sets the agent identifier.
        /// </summary>
        /// <value>
        /// The agent identifier.
        /// </value>
        public int AgentId { get; set; }

        /// <summary>
        /// Gets or sets the selection.
        /// </summary>
        /// <value>
        /// The selection.
        /// </value>
        [DataMember]
        public BrowseSelectionEnum Selection { get; set; }

        /// <summary>
        /// Gets or sets the number of cases.
        /// </summary>
        /// <value>
        /// The number of cases.
        /// </value>
        [DataMember]
        public int NumberOfCases { get; set; }

        /// <summary>
        /// Gets or sets the case filter.
        /// </summary>
        /// <value>
        /// The case filter.
        /// </value>
        [DataMember]
        public CaseFilter CaseFilter { get; set; }

        /// <summary>
        /// Gets or sets the sort column.
        /// </summary>
        /// <value>
        /// The sort column.
        /// </value>
        [DataMember]
        public string SortColumn { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [sort ascending].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [sort ascending]; otherwise, <c>false</c>.
        /// </value>
        [DataMember]
        public bool SortAscending { get; set; }

        /// <summary>
        /// Gets or sets the selected variables.
        /// </summary>
        /// <value>
        /// The selected variables.
        /// </value>
        [DataMember]
        public string SelectedVariables { get; set; }
    }
}
