namespace Evsano.API.DTO.TextHighlighter
{
    /// <summary>
    /// Represents the word performance data.
    /// </summary>
    public class TextHighlightWordPerformanceData
    {
        /// <summary>
        /// Gets or sets the name of the category.
        /// </summary>
        /// <value>
        /// The name of the category.
        /// </value>
        public string CategoryName { get; set; }

        /// <summary>
        /// Gets or sets the color of the category.
        /// </summary>
        /// <value>
        /// The color of the category.
        /// </value>
        public string CategoryColor { get; set; }

        /// <summary>
        /// Gets or sets the category count
        /// </summary>
        /// <value>
        /// The category count.
        /// </value>
        public int CategoryCount { get; set; }

        /// <summary>
        /// Gets or sets the RPS content.
        /// </summary>
        /// <value>
        /// The RPS content.
        /// </value>
        public int RpsContent { get; set; }
    }
}
