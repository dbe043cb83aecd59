using Evsano.API.Entities;
using Evsano.API.Enums;

namespace Evsano.API.SAT
{
    /// <summary>
    /// IThemeFacade entity facade
    /// </summary>
    public interface IThemeFacade : IEntityFacade<ITheme>
    {
        /// <summary>
        /// Creates a theme
        /// </summary>
        /// <param name="name">Theme name</param>
        /// <param name="createdBy"> Created by who? </param>
        /// <returns></returns>
        ITheme CreateTheme(string name, int createdBy);

        /// <summary>
        /// Clears, i.e. sets to null, all the different texts used by the theme in the language specified
        /// Serves mainly to clear out question texts when a new ITheme is imported to avoid mix-and-match,
        /// when languages are split and then merged
        /// </summary>
        /// <param name="theme"></param>
        /// <param name="language"></param>
        void ClearThemeTexts(ITheme theme, string language);

        /// <summary>
        /// Deletes a theme element property
        /// </summary>
        /// <param name="property"></param>
        void DeleteElementProperty(IThemeElementProperty property);

        /// <summary>
        /// Delete default theme items from the theme passed in parameter
        /// </summary>
        /// <param name="theme">Theme</param>
        void DeleteDefaultThemeItems(ITheme theme);

        /// <summary>
        /// Copies the translated look and feel messages of all themes of a questionnaire
        /// </summary>
        /// <param name="clientId">Client id</param>
        /// <param name="questionnaireId">Questionnaire id</param>
        /// <param name="fromLanguage">Old language</param>
        /// <param name="toLanguage">New language</param>
        void CopyLookAndFeelMessages(int clientId, int questionnaireId, string fromLanguage, string toLanguage);
    }
}
