using Evsano.API.WebAPI.Definition.Questionnaire;
using Newtonsoft.Json;

namespace Evsano.WebAPI.Helpers
{
    /// <summary>
    /// Reads a questionnaire from its JSON file, as the survey compiler writes it (camel-case names,
    /// which the reader matches without regard to case).
    /// </summary>
    public static class QuestionnaireJsonFactory
    {
        public static Questionnaire Deserialize(string json)
        {
            return JsonConvert.DeserializeObject<Questionnaire>(json);
        }
    }
}
