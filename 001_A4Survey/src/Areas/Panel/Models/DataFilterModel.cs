/*
 * Passes a whole panelist filter definition and the popup flag to the data-filter editor view
 * unchanged, so the view reads the definition directly.
 */
using Evsano.API.Panel;

namespace A4Survey.Areas.Panel.Models
{
    public class DataFilterModel
    {
        #region Constructors
        public DataFilterModel(PanelistFilterDefinition filterDefinition, bool isPopupEditor)
        {
            FilterDefinition = filterDefinition;
            IsPopupEditor = isPopupEditor;
        }

        #endregion
        #region Properties

        public PanelistFilterDefinition FilterDefinition { get; set; }

        public bool IsPopupEditor { get; set; } = true;

        #endregion
    }
}
