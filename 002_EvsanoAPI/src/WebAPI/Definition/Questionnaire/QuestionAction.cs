/*
 * Describes an action attached to a question: a named, typed entry with a property bag, a
 * condition string, selections and selection variables; Type is serialized by enum name.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using Newtonsoft.Json.Converters;
using Evsano.API.Enums;

namespace Evsano.API.WebAPI.Definition.Questionnaire
{
    public class QuestionAction : IElementWithProperties
    {
        public string Name { get; set; }
        
        public IDictionary<string, object> Properties { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public QuestionActionType Type { get; set; }

        public string Condition { get; set; }

        public IEnumerable<Selection> Selections { get; set; }

        public IEnumerable<SelectionVariable> SelectionVariables { get; set; }
    }
}
