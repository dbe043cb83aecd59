namespace Evsano.API.DTO.TextHighlighter
{
    /// <summary>
    /// Represents an item containing text part of a question
    /// </summary>
    public class TextHighlightQuestionDescriptionItem
    {

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public string Value { get; set; }

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        /// <value>
        /// The text.
        /// </value>
        public string Text { get; set; }
    }
}
