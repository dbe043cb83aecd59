using System.Collections;
using System.Collections.Generic;
using Evsano.API.Entities;

namespace Evsano.API.SAT
{
    /// <summary>
    /// Interface of Shortcut Facade
    /// </summary>
    public interface IShortcutFacade : IEntityFacade<IShortcut>
    {
        /// <summary>
        /// Returns a text based on its language
        /// </summary>
        /// <param name="_shortcut">The shortcut to look for</param>
        /// <param name="_language">The language</param>
        /// <returns>The language dependent text</returns>
        ILocalizableText GetTextByShortcutAndLanguage(IShortcut _shortcut, string _language);

        /// <summary>
        /// Gets all the shortcuts in the questionnaire
        /// </summary>
        /// <returns></returns>
        IEnumerable<IShortcut> GetAllShortcuts();

        /// <summary>
        /// Gets the shortcut associated to the given block
        /// </summary>
        /// <param name="blockId"></param>
        /// <returns></returns>
        IShortcut GetShortcutByBlock(int blockId);

        /// <summary>
        /// Gets a sequence of anonymous object representing shortcuts in the specified language
        /// </summary>
        /// <param name="_language"></param>
        /// <returns></returns>
        IEnumerable GetShortcutsForGrid(string _language);
    }
}
