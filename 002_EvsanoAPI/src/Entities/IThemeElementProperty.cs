/*
 * Declares one name-value property of a theme element, tied to its theme by ThemeId and Theme.
 */
namespace Evsano.API.Entities
{
    public interface IThemeElementProperty : IEntity
    {
        byte ThemeElementType { get; set; }
        int ThemeId { get; set; }
        string Name { get; set; }
        string Value { get; set; }
        ITheme Theme { get; set; }
    }
}
