using Evsano.API.Entities;
using Evsano.API.Enums;

namespace TelvoTia.Models
{
    /// <summary>
    /// The navigation bar editor of a theme, as the look and feel editor opens it for the NavigationBar element (the
    /// survey's bar: no module bar type, no label). Written from that caller; its view (085 EditorControls/
    /// _NavigationBarEditor, which names this class) stays out of the portal, so no member of it is read.
    /// </summary>
    public class NavigationBarEditorModel
    {
        public NavigationBarEditorModel(ITheme theme, ThemeElementType? navigationBarType, string navigationBarTypeLabel)
        {
        }
    }
}
