namespace Evsano.API.DTO.TextHighlighter
{
    /// <summary>
    /// Represents the total response counts for both new Responses and Updates.
    /// </summary>
    public class TextHighlightResponseCount
    {
        /// <summary>
        /// Gets or sets the new updates count.
        /// </summary>
        /// <value>
        /// The new updates count.
        /// </value>
        public int NewUpdatesCount { get; set; }

        /// <summary>
        /// Gets or sets the new responses count.
        /// </summary>
        /// <value>
        /// The new responses count.
        /// </value>
        public int NewResponsesCount { get; set; }
    }
}
