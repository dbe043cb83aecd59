namespace Evsano.API.DTO.TextHighlighter
{
    /// <summary>
    /// Represents the raw data of a report
    /// </summary>
    public class TextHighlightReportDataItem
    {
        /// <summary>
        /// Gets or sets the respondent identifier.
        /// </summary>
        /// <value>
        /// The respondent identifier.
        /// </value>
        public int RespondentId { get; set; }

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
        /// Gets or sets the index of the highlight.
        /// </summary>
        /// <value>
        /// The index of the highlight.
        /// </value>
        public string HighlightIndex { get; set; }

        /// <summary>
        /// Gets or sets the highlight text.
        /// </summary>
        /// <value>
        /// The highlight text.
        /// </value>
        public string HighlightText { get; set; }

        /// <summary>
        /// Gets or sets the comment.
        /// </summary>
        /// <value>
        /// The comment.
        /// </value>
        public string Comment { get; set; }
    }
}
