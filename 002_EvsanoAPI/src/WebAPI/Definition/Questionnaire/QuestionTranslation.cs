/*
 * Holds translated question texts as string arrays per key, and translated choices per key.
 */
using System.Collections.Generic;

namespace Evsano.API.WebAPI.Definition.Questionnaire
{
    public class QuestionTranslation
    {

        public IDictionary<string, string[]> Texts { get; set; }

        public IDictionary<string, IChoiceTranslation> Choices { get; set; }
    }

    
}
