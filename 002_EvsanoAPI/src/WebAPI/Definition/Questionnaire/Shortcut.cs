/*
 * Describes a shortcut with an id, a block name, an exit type serialized by enum name, and
 * translated texts exposed through ITranslatable.
 */
using Evsano.API.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Collections.Generic;

namespace Evsano.API.WebAPI.Definition.Questionnaire
{
    public class Shortcut : ITranslatable
    {
        public int Id
        {
            get;
            set;
        }

        public string BlockName
        {
            get;
            set;
        }

        [JsonConverter(typeof(StringEnumConverter))]
        public ShortcutExitToType Type
        {
            get;
            set;
        }

        public IDictionary<string, IDictionary<string, string>> TranslatedTexts
        {
            get;
            set;
        }
    }

    
}
