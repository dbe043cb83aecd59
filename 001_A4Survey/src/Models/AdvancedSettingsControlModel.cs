using Evsano.API.Entities;

namespace A4Survey.Models
{
    /// <summary>
    /// The advanced settings editor of a theme, as the look and feel editor opens it for the AdvancedSettings element
    /// (the theme editor's left panel lists it). Written from that caller; the editor's view
    /// (EditorControls/_AdvancedSettingsEditor) is in no folder, so no member of it is read.
    /// </summary>
    public class AdvancedSettingsControlModel
    {
        public AdvancedSettingsControlModel(ITheme theme)
        {
        }
    }
}
