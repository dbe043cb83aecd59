namespace Evsano.API.DTO.TextHighlighter
{
    /// <summary>
    /// Represents main data item that contains response analysis by TH
    /// </summary>
    public class TextHighlightDataItem
    {
        /// <summary>
        /// Gets or sets the variable identifier.
        /// </summary>
        /// <value>
        /// The variable identifier.
        /// </value>
        public int VariableId { get; set; }

        /// <summary>
        /// Gets or sets the name of the variable.
        /// </summary>
        /// <value>
        /// The name of the variable.
        /// </value>
        public string VariableName { get; set; }

        /// <summary>
        /// Gets or sets the choice list identifier.
        /// </summary>
        /// <value>
        /// The choice list identifier.
        /// </value>
        public int ChoiceListId { get; set; }

        /// <summary>
        /// Gets or sets the category identifier.
        /// </summary>
        /// <value>
        /// The category identifier.
        /// </value>
        public int CategoryId { get; set; }

        /// <summary>
        /// Gets or sets the category.
        /// </summary>
        /// <value>
        /// The category.
        /// </value>
        public string Category { get; set; }

        /// <summary>
        /// Gets or sets the color.
        /// </summary>
        /// <value>
        /// The color.
        /// </value>
        public string Color { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the responses count.
        /// </summary>
        /// <value>
        /// The responses count.
        /// </value>
        public int ResponsesCount { get; set; }

        /// <summary>
        /// Gets or sets the total responses.
        /// </summary>
        /// <value>
        /// The total responses.
        /// </value>
        public int TotalResponses { get; set; }

    }
}
