using Evsano.API.WebAPI.Definition.Questionnaire;
using Evsano.Model.SAT.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Collections.Generic;

namespace Evsano.API.DTO.WebAPI.Definition.Questionnaire
{
    /// <summary>
    /// Question as returned to API clients, with its choices, settings and variables already
    /// resolved.
    /// </summary>
    public class ProcessedQuestion
    {
        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>
        /// The title.
        /// </value>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        /// <value>
        /// The text.
        /// </value>
        public string Text { get; set; }

        /// <summary>
        /// Gets or sets the short text.
        /// </summary>
        /// <value>
        /// The short text.
        /// </value>
        public string ShortText { get; set; }

        /// <summary>
        /// Gets or sets the choices.
        /// </summary>
        /// <value>
        /// The choices.
        /// </value>
        public IList<ChoiceBasicInfo> Choices { get; set; }

        /// <summary>
        /// Gets or sets the settings.
        /// </summary>
        /// <value>
        /// The settings.
        /// </value>
        public IDictionary<string, object> Settings { get; set; }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        [JsonConverter(typeof(StringEnumConverter))]
        public QuestionTypes Type { get; set; }

        /// <summary>
        /// Gets or sets the custom error message.
        /// </summary>
        /// <value>
        /// The custom error message.
        /// </value>
        public string CustomErrorMessage { get; set; }

        /// <summary>
        /// Gets or sets the variables.
        /// </summary>
        /// <value>
        /// The variables.
        /// </value>
        public IList<Variable> Variables { get; set; }

    }
}
