/*
 * Carries flags for a panels list: whether the user may create panels, whether they may manage
 * permissions, and whether they are an administrator.
 */
using Evsano.Data;

namespace A4Survey.Areas.Panel.ViewModels
{
    public class PanelsViewModel
    {
        public PanelsViewModel()
        {
        }

        public bool CanCreatePanel { get; set; }

        public bool CanManagePermissions { get; set; }

        public bool IsUserAdmin { get; set; }
    }
}
