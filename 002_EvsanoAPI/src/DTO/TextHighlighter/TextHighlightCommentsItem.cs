namespace Evsano.API.DTO.TextHighlighter
{
    using Evsano.Utilities;

    /// <summary>
    /// Represents a comment item added by the user
    /// </summary>
    public class TextHighlightCommentsItem
    {
        /// <summary>
        /// Gets or sets the respondent identifier.
        /// </summary>
        /// <value>
        /// The respondent identifier.
        /// </value>
        public int RespondentId { get; set; }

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
        /// Gets or sets the comments.
        /// </summary>
        /// <value>
        /// The comments.
        /// </value>
        public string Comments { get; set; }
    }
}
