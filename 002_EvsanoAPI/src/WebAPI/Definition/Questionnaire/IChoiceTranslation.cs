using System.Collections.Generic;

namespace Evsano.API.WebAPI.Definition.Questionnaire
{
    /// <summary>The translations of one choice: texts by language.</summary>
    public interface IChoiceTranslation : IDictionary<string, string[]>
    {
    }
}
