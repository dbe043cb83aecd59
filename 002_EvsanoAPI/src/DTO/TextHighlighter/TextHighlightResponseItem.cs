namespace Evsano.API.DTO.TextHighlighter
{
    /// <summary>
    /// Represents the response indexes to display on TextHighlighter UI
    /// </summary>
    public class TextHighlightResponseItem
    {
        /// <summary>
        /// Gets or sets the rps respondent.
        /// </summary>
        /// <value>
        /// The rps respondent.
        /// </value>
        public int RpsRespondent { get; set; }

        /// <summary>
        /// Gets or sets the index of the text.
        /// </summary>
        /// <value>
        /// The index of the text.
        /// </value>
        public string TextIndex { get; set; }

        /// <summary>
        /// Gets or sets the responses count.
        /// </summary>
        /// <value>
        /// The responses count.
        /// </value>
        public int ResponsesCount { get; set; }

        /// <summary>
        /// Gets or sets the color opacity of the text.
        /// </summary>
        /// <value>
        /// The color opacity of the text.
        /// </value>
        public string TextColorOpacity { get; set; }

        /// <summary>
        /// Gets or sets the text repeat count.
        /// </summary>
        /// <value>
        /// The text repeat count.
        /// </value>
        public int TextRepeatCount { get; set; }
    }
}
