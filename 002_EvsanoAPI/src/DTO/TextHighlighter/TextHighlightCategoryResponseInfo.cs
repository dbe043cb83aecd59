namespace Evsano.API.DTO.TextHighlighter
{
    /// <summary>
    /// Represents the response summary about each category
    /// </summary>
    public class TextHighlightCategoryResponseInfo
    {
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
        /// Gets or sets the category responses count.
        /// </summary>
        /// <value>
        /// The category responses count.
        /// </value>
        public int CategoryResponsesCount { get; set; }
    }
}
