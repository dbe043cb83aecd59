using Evsano.API.Entities;
using Evsano.API.Enums;

namespace A4Survey.Helpers
{
    /// <summary>
    /// Reads a theme's texts for the look and feel editor models, as the survey engine's pages read them
    /// (the models call it by name, through a using static).
    /// </summary>
    public static partial class LookAndFeelHelpers
    {
        /// <summary>
        /// The theme's text for the item in the language; where the theme holds none and checkResourceTexts is set,
        /// the default text of the Themes resources (key: the item's name followed by "Text"), else an empty string.
        /// </summary>
        public static string GetTranslatableText(ITheme theme, ThemeDefaultTextItem item, string language, bool checkResourceTexts = true)
        {
            ILocalizableText text = theme == null ? null : theme.GetThemeTextByItem((int)item, language, false);
            if (text != null)
            {
                return text.Text;
            }
            return checkResourceTexts ? global::Resources.Themes.ResourceManager.GetString(item.ToString() + "Text") ?? string.Empty : string.Empty;
        }
    }
}
