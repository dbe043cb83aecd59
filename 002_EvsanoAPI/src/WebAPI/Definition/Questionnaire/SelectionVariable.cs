using Newtonsoft.Json;

namespace Evsano.API.WebAPI.Definition.Questionnaire
{
    /// <summary>
    /// Refers to a variable by name and mention number.
    /// </summary>
    public class SelectionVariable
    {
        public string Name { get; set; }
        

        /// <summary>
        /// The mention of the variable.  Optional, default is 1.
        /// Defaults to 1 if not specified.
        /// </summary>
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Include)]
        public int Mention { get; set; } = 1;
    }
}
