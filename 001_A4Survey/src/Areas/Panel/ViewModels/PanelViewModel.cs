/*
 * Carries a panel id and whether the current session user may modify that panel's setup.
 */
using Evsano.Data;

namespace A4Survey.Areas.Panel.ViewModels
{
    public class PanelViewModel
    {
        public PanelViewModel()
        {
        }

        public PanelViewModel(int panelId)
        {
            PanelId = panelId;
            // The permission is checked against the security service of the current data context,
            // using the id of the current session's user.
            CanModifyPanel = DataContext.Current.Security.HasPermission(Evsano.API.Enums.Security.Features.ModifyPanelSetup,
                                                                        StateManagement.Context.Current.Session.User.Id);
        }

        public int PanelId { get; set; }

        public bool CanModifyPanel { get; set; }
    }
}
