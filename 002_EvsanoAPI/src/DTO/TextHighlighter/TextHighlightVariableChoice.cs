namespace Evsano.API.DTO.TextHighlighter
{
    using System.Collections.Generic;

    /// <summary>
    /// Represents all choices and color respective to each choice of a variable.
    /// </summary>
    public class TextHighlightVariableChoice
    {
        /// <summary>
        /// Gets or sets the variable identifier.
        /// </summary>
        /// <value>
        /// The variable identifier.
        /// </value>
        public int VariableId { get; set; }

        /// <summary>
        /// Gets or sets the choice list identifier.
        /// </summary>
        /// <value>
        /// The choice list identifier.
        /// </value>
        public int ChoiceListId { get; set; }

        /// <summary>
        /// Gets or sets the name of the variable.
        /// </summary>
        /// <value>
        /// The name of the variable.
        /// </value>
        public string VariableName { get; set; }

        /// <summary>
        /// Gets or sets the data set identifier.
        /// </summary>
        /// <value>
        /// The data set identifier.
        /// </value>
        public int DataSetId { get; set; }

        /// <summary>
        /// Gets or sets the choice descriptions.
        /// </summary>
        /// <value>
        /// The choice descriptions.
        /// </value>
        public IEnumerable<string> ChoiceDescriptions { get; set; }

        /// <summary>
        /// Gets or sets the choice colors.
        /// </summary>
        /// <value>
        /// The choice colors.
        /// </value>
        public IEnumerable<string> ChoiceColors { get; set; }
    }
}
