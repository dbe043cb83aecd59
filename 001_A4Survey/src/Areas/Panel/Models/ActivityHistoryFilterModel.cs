using Evsano.API.Panel;

namespace A4Survey.Areas.Panel.Models
{
    /// <summary>
    /// The activity history part of the panelist filter editor (written from the panelists controller, as the data
    /// filter model beside it holds its part): the filter definition and whether the editor is a pop-up.
    /// </summary>
    public class ActivityHistoryFilterModel
    {
        public ActivityHistoryFilterModel(PanelistFilterDefinition filterDefinition, bool isPopupEditor)
        {
            FilterDefinition = filterDefinition;
            IsPopupEditor = isPopupEditor;
        }

        public PanelistFilterDefinition FilterDefinition { get; set; }

        public bool IsPopupEditor { get; set; } = true;
    }
}
