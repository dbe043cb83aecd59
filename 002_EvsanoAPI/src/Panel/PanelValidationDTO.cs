using System;

namespace Evsano.API.Panel
{
    /// <summary>
    /// Panel Validation data transfert object
    /// </summary>
    [Serializable]
    public class PanelValidationDTO
    {
        /// <summary>
        /// Panel Id
        /// </summary>
        public Int32 PanelId { get; set; }

        //Sort Column and direction for Valid row table
        /// <summary>
        /// Valid Sort Column
        /// </summary>
        public string ValidSortColumn { get; set; }
        /// <summary>
        /// Valid Sort Ascending flag
        /// </summary>
        public bool ValidSortAscending { get; set; }

        //Sort Column and direction for Errors table
        /// <summary>
        /// Errors Sort Column
        /// </summary>
        public string ErrorsSortColumn { get; set; }
        /// <summary>
        /// Errors Sort Ascending flag
        /// </summary>
        public bool ErrorsSortAscending { get; set; }

        //Sort Column and direction for file duplicates table
        /// <summary>
        /// File Duplicate Sort Column
        /// </summary>
        public string FileDuplicateSortColumn { get; set; }
        /// <summary>
        /// File Duplicate Sort Ascending flag
        /// </summary>
        public bool FileDuplicateSortAscending { get; set; }

        //Sort Column and direction for panel duplicates table
        /// <summary>
        /// Panel Duplicate Sort Column
        /// </summary>
        public string PanelDuplicateSortColumn { get; set; }
        /// <summary>
        /// Panel Duplicate Sort Ascending flag
        /// </summary>
        public bool PanelDuplicateSortAscending { get; set; }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public PanelValidationDTO()
        {

        }
        /// <summary>
        /// Constructor with Id as parameter
        /// </summary>
        /// <param name="panelId"></param>
        public PanelValidationDTO(Int32 panelId)
        {
            // Every table defaults to sorting by Id in ascending order. The parameterless
            // constructor leaves the columns null and the flags false.
            PanelId = panelId;
            ValidSortColumn = "Id";
            ValidSortAscending = true;
            ErrorsSortColumn = "Id";
            ErrorsSortAscending = true;
            FileDuplicateSortColumn = "Id";
            FileDuplicateSortAscending = true;
            PanelDuplicateSortColumn = "Id";
            PanelDuplicateSortAscending = true;
        }
    }
}
