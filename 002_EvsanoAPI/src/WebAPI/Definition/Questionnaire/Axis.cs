/*
 * Models a questionnaire axis: name, type, settings, translated texts keyed twice by string,
 * linked variable ids, and expression strings for display, skip and open-end display, meeting the
 * three interfaces it declares.
 */
using System.Collections.Generic;

namespace Evsano.API.WebAPI.Definition.Questionnaire
{
    public class Axis : IElementWithSettings, ISkippable, ITranslatable
    {
        public string Name { get; set; }

        public IDictionary<string, object> Settings { get; set; }

        public IDictionary<string, IDictionary<string, string>> TranslatedTexts { get; set; }

        public string Type { get; set; }

        public IEnumerable<int> VariableIds { get; set; }

        public string OpenEndDisplayIf { get; set; }

        public string SkipLogic { get; set; }

        public string DisplayLogic { get; set; }
    }
}
