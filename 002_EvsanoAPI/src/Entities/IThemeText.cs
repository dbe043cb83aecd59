/*
 * Declares a localized text linking one theme to one default text, each by id and navigation
 * property.
 */
namespace Evsano.API.Entities
{
    public interface IThemeText : ILocalizableText, IEntity
    {
        int ThemeDefaultTextId { get; set; }
        int ThemeId { get; set; }
        IThemeDefaultText ThemeDefaultText { get; set; }
        ITheme Theme { get; set; }
    }
}
