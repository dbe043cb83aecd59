/*
 * Holds a questionnaire theme: CSS, JavaScript and head markup strings, settings, translated
 * texts, and per-element property maps keyed by ThemeElementType.
 */
using Evsano.API.Enums;
using System.Collections.Generic;

namespace Evsano.API.WebAPI.Definition.Questionnaire
{
    public class Theme : IElementWithSettings, ITranslatable
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Css { get; set; }

        public string Javascript { get; set; }

        public string Head { get; set; }

        public IDictionary<string, object> Settings { get; set; }

        public IDictionary<string, IDictionary<string, string>> TranslatedTexts { get; set; }

        public IDictionary<ThemeElementType, IDictionary<string, string>> ElementProperties { get; set; }
    }

    
}
