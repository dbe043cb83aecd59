using Newtonsoft.Json.Converters;
using Evsano.API.Enums;
using Newtonsoft.Json;

namespace Evsano.API.WebAPI.Definition.Questionnaire
{
    /// <summary>
    /// One selectable value of a question action, with an optional condition and ordering priority.
    /// </summary>
    public class Selection
    {
        /// <summary>
        /// The value selected on, the value of a QuestionChoice.
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// The condition under which this selection is valid.
        /// </summary>
        public string Condition { get; set; }
        
        /// <summary>
        /// The integer on which to order the selections.
        /// </summary>
        public string Priority { get; set; }

        /// <summary>
        /// Priority and Score are kept as strings and are not converted here.
        /// </summary>
        public string Score { get; set; }
    }
}
