/*
 * A named question style made of a free-form property map.
 */
using System.Collections.Generic;

namespace Evsano.API.WebAPI.Definition.Questionnaire
{
    public class QuestionStyle : IElementWithProperties
    {
        public string Name { get; set; }

        public IDictionary<string, object> Properties { get; set; }
    }

    
}
