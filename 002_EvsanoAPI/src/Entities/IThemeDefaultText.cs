/*
 * Declares a default theme text with a name, a byte item and a byte type mirrored by TypeEnum.
 */
namespace Evsano.API.Entities
{
    using Evsano.API.Enums;

    public interface IThemeDefaultText : IEntity
    {
        string Name { get; set; }
        byte Type { get; set; }
        byte Item { get; set; }

        bool UseS2 { get; set; }
        ThemeDefaultTextType TypeEnum { get; set; }
    }
}
