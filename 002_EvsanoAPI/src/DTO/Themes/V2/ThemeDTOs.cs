/*
 * Holds two data shapes used for themes. ThemeSurveyDTO gives a survey's id, name, default and
 * available languages, and survey engine address. ThemeDTO carries a theme's category, a loosely
 * typed settings dictionary, and translated texts stored as a dictionary of string dictionaries.
 */
using System.Collections.Generic;

namespace Evsano.API.DTO.Themes.V2
{
    public class ThemeSurveyDTO
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string DefaultLanguage { get; set; }

        public IEnumerable<string> Languages { get; set; }

        public string SurveyEngineUrl { get; set; }
    }

    public class ThemeDTO
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public int CategoryId { get; set; }

        public string CategoryName { get; set; }

        public IDictionary<string, object> Settings { get; set; }

        public IDictionary<string, IDictionary<string, string>> TranslatedTexts { get; set; }

    }
}
