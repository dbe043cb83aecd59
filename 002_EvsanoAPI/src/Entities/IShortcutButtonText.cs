/*
 * Models a shortcut button's label in one language, linked by ShortcutId.
 */
namespace Evsano.API.Entities
{
    public interface IShortcutButtonText : ILocalizableText, IEntity
    {
        int ShortcutId { get; set; }
        IShortcut Shortcut { get; set; }
    }
}
