namespace Evsano.API.DTO.TextHighlighter
{
    /// <summary>
    /// Represents each category word performance data to display in TextHighlighter UI
    /// </summary>
    public class TextHighlightWordPerformanceItem
    {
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
        /// Gets or sets the words.
        /// </summary>
        /// <value>
        /// The words.
        /// </value>
        public string Words { get; set; }

        /// <summary>
        /// Gets or sets the total highlights.
        /// </summary>
        /// <value>
        /// The total highlights.
        /// </value>
        public int TotalHighlights { get; set; }

        /// <summary>
        /// Gets or sets the RPS content.
        /// </summary>
        /// <value>
        /// The RPS content.
        /// </value>
        public int RpsContent { get; set; }
    }
}
