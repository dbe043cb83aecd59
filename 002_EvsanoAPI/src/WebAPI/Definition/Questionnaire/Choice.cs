/*
 * Models one answer choice with a value, a parent value, a position, settings, translated texts
 * and logic strings; AddSetting lets settings be filled without first creating the dictionary.
 */
using System.Collections.Generic;

namespace Evsano.API.WebAPI.Definition.Questionnaire
{
    public class Choice : IElementWithSettings, ISkippable, ITranslatable
    {
        public string Name { get; set; }

        public IDictionary<string, object> Settings { get; set; }

        public string Value { get; set; }

        public string ParentValue { get; set; }

        public IDictionary<string, IDictionary<string, string>> TranslatedTexts { get; set; }

        public string OpenEndDisplayLogic { get; set; }

        public string SkipLogic { get; set; }

        public string DisplayLogic { get; set; }

        public int Position { get; set; }


        /// <summary>
        /// Creates a Dictionary on first use, then adds to it; a key already present makes that
        /// created dictionary throw ArgumentException.
        /// </summary>
        public void AddSetting(string key, object value)
        {
            if (Settings == null)
                Settings = new Dictionary<string, object>();

            Settings.Add(key, value);
        }
    }
}
