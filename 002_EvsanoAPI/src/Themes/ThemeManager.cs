namespace Evsano.API.Themes
{
    using System.Linq;
    using Evsano.API.Entities;
    using Evsano.API.Enums;

    /// <summary>
    /// Holds the theme a survey is shown with and reads its texts (the project of the survey engine
    /// keeps one per questionnaire version). A text is looked up in the asked language first, then in
    /// the survey's default language, as ThemeRenderer does; an absent text reads as empty.
    /// </summary>
    public class ThemeManager
    {
        public ThemeManager(ITheme theme, bool useS2 = false)
        {
            CurrentTheme = theme;
            UseS2 = useS2;
        }

        public ITheme CurrentTheme { get; private set; }

        public bool UseS2 { get; private set; }

        public string GetThemeText(ThemeDefaultTextItem item, string language, string defaultLanguage)
        {
            if (CurrentTheme == null || CurrentTheme.ThemeTexts == null)
            {
                return string.Empty;
            }

            var name = item.ToString();
            var themeText =
                CurrentTheme.ThemeTexts.FirstOrDefault(x => x.ThemeDefaultText != null && x.ThemeDefaultText.Name == name && x.Language == (language ?? defaultLanguage)) ??
                CurrentTheme.ThemeTexts.FirstOrDefault(x => x.ThemeDefaultText != null && x.ThemeDefaultText.Name == name && x.Language == defaultLanguage);

            return themeText == null ? string.Empty : themeText.Text;
        }

        /// <summary>The style properties the current theme stores for the element.</summary>
        public ThemeProperties GetThemeProperties(ThemeElementType elementType)
        {
            return new ThemeProperties(CurrentTheme, elementType);
        }

        /// <summary>
        /// A setting of an S2 theme (stored in its settings JSON, such as TextFont), as text; null
        /// when the theme has no such setting.
        /// </summary>
        public string GetThemeSetting(string name)
        {
            if (CurrentTheme == null || string.IsNullOrWhiteSpace(CurrentTheme.SettingsJSON))
            {
                return null;
            }

            var settings = Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.Generic.Dictionary<string, object>>(CurrentTheme.SettingsJSON);
            object value;
            return settings != null && settings.TryGetValue(name, out value) && value != null ? value.ToString() : null;
        }
    }
}
