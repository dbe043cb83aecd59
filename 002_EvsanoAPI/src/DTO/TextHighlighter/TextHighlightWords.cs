namespace Evsano.API.DTO.TextHighlighter
{
    using System.Collections.Generic;

    /// <summary>
    /// Represents the words list highlighted by the user.
    /// </summary>
    public class TextHighlightWords
    {
        /// <summary>
        /// Gets or sets the words.
        /// </summary>
        /// <value>
        /// The words.
        /// </value>
        public string Words { get; set; }

        /// <summary>
        /// Gets or sets the total highlights counts.
        /// </summary>
        /// <value>
        /// The total highlights counts.
        /// </value>
        public int TotalHighlightsCounts { get; set; }

        /// <summary>
        /// Gets or sets the text highlight performance data list.
        /// </summary>
        /// <value>
        /// The text highlight performance data list.
        /// </value>
        public List<TextHighlightWordPerformanceData> TextHighlightWordPerformanceDataList { get; set; }
    }
}
