using CommandCenter.API.Definition.CasesFilter;
using CommandCenter.API.Enums;

namespace CommandCenter.API.Definition.Browse
{
    /// <summary>
    /// Shared shape of the browse action requests; each implementation fixes ActionType to one
    /// action. Selection with NumberOfCases decides which matched cases are touched, where First
    /// and Random use the count and All ignores it. SortColumn with SortAscending sets the order
    /// that First follows.
    /// </summary>
    public interface IBrowseActionsParams
    {
        /// <summary>
        /// Gets the action to perform.
        /// </summary>
        /// <value>
        /// The action to perform
        /// </value>
        BrowseActionTypesEnum ActionType { get; }

        /// <summary>
        /// Gets or sets the selection.
        /// </summary>
        /// <value>
        /// The selection.
        /// </value>
        BrowseSelectionEnum Selection { get; set; }

        /// <summary>
        /// Gets or sets the number of cases.
        /// </summary>
        /// <value>
        /// The number of cases.
        /// </value>
        int NumberOfCases { get; set; }

        /// <summary>
        /// Gets or sets the agent identifier.
        /// </summary>
        /// <value>
        /// The agent identifier.
        /// </value>
        int AgentId { get; set; }

        /// <summary>
        /// Gets or sets the case filter.
        /// </summary>
        /// <value>
        /// The case filter.
        /// </value>
        CaseFilter CaseFilter { get; set; }

        /// <summary>
        /// Gets or sets the sort column.
        /// </summary>
        /// <value>
        /// The sort column.
        /// </value>
        string SortColumn { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [sort ascending].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [sort ascending]; otherwise, <c>false</c>.
        /// </value>
        bool SortAscending { get; set; }

        /// <summary>
        /// Gets or sets the selected variables.
        /// </summary>
        /// <value>
        /// The selected variables.
        /// </value>
        string SelectedVariables { get; set; }      
    }
}
