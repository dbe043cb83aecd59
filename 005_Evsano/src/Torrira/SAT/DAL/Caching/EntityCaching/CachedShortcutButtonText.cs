/*
 * Copies a shortcut button text, keeping the source ShortcutId while pointing Shortcut at the
 * cached owner.
 */
using System;
using Torrira.SAT.DAL.Entities;
using Evsano.API.Entities;


namespace Torrira.SAT.DAL.Caching.EntityCaching
{
    public class CachedShortcutButtonText : ShortcutButtonText
    {
        public CachedShortcutButtonText(IShortcutButtonText _text, CachedShortcut _owner)
        {
            Id = _text.Id;

            Version = _text.Version;
            ShortcutId = _text.ShortcutId;
            Shortcut = _owner;
            Language = _text.Language;
            Text = _text.Text;
        }


        public override Shortcut Shortcut { get; set; }
    }
}
