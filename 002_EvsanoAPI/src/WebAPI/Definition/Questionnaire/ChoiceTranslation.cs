/*
 * Maps each string key to an array of strings, typed as IChoiceTranslation.
 */
using System.Collections.Generic;

namespace Evsano.API.WebAPI.Definition.Questionnaire
{
    public class ChoiceTranslation : Dictionary<string, string[]>, IChoiceTranslation {}
}
