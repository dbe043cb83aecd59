using Evsano.API.Enums;

namespace Evsano.API.Entities
{
    /// <summary>
    /// A navigation button that leaves the current block for BranchToBlock or another target given
    /// by ExitTo.
    /// </summary>
    public interface IShortcut : IEntity
    {
        /// <summary>
        /// Position is text here, unlike the integer positions used elsewhere.
        /// </summary>
        string Position { get; set; }
        int BlockId { get; set; }
        /// <summary>
        /// Raw stored value behind ExitTo; keep both consistent.
        /// </summary>
        byte ExitToType { get; set; }
        int SurveyOptionsId { get; set; }
        IBlock BranchToBlock { get; set; }
        ILocalizableTextEnumerable<IShortcutButtonText> ButtonTexts { get; set; }
        ISurveyOptions SurveyOption { get; set; }
        ShortcutExitToType ExitTo { get; set; }

        /// <summary>
        /// Gets the button text for a given language.
        /// </summary>
        /// <param name="_language">The language.</param>
        /// <returns>The text.</returns>
        string GetText(string _language);

        /// <summary>
        /// Sets the button text for a given language.
        /// </summary>
        /// <param name="_language">The language.</param>
        /// <param name="_text">The text.</param>
        /// <returns>The localized text.</returns>
        ILocalizableText SetText(string _language, string _text);

    }
}
