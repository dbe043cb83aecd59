namespace Evsano.API.Themes
{
    using System.Linq;
    using Evsano.API.Entities;
    using Evsano.API.Enums;

    /// <summary>
    /// The style properties (CSS name and value) a theme stores for one of its elements, as the
    /// survey engine and the look-and-feel editors read them.
    /// </summary>
    public class ThemeProperties
    {
        private readonly ITheme theme;
        private readonly ThemeElementType elementType;

        public ThemeProperties(ITheme theme, ThemeElementType elementType)
        {
            this.theme = theme;
            this.elementType = elementType;
        }

        /// <summary>The value of the named property of the element, or null when none is stored.</summary>
        public string GetPropertyValue(string name)
        {
            return GetPropertyValue(name, null);
        }

        /// <summary>The value of the named property of the element, or the default when none is stored.</summary>
        public string GetPropertyValue(string name, string defaultValue)
        {
            var property = theme == null || theme.ThemeElementProperties == null ? null :
                theme.ThemeElementProperties.FirstOrDefault(p => p.ThemeElementType == (byte)elementType && p.Name == name);
            return property == null ? defaultValue : property.Value;
        }
    }
}
