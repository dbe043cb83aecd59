namespace Evsano.API.DTO.TextHighlighter
{
    using System;

    /// <summary>
    /// Represents the Text highlighter dashboard status to avoid multiple executions of the same dashboard
    /// </summary>
    public class TextHighlighterDashboardStatus
    {
        /// <summary>
        /// Gets or sets the question identifier.
        /// </summary>
        /// <value>
        /// The question identifier.
        /// </value>
        public int QuestionId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is populating the data.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is populating the data; otherwise, <c>false</c>.
        /// </value>
        public bool Status { get; set; }

        /// <summary>
        /// Gets or sets the created on.
        /// </summary>
        /// <value>
        /// The created on.
        /// </value>
        public DateTime CreatedOn { get; set; }

        /// <summary>
        /// Gets or sets the modified on.
        /// </summary>
        /// <value>
        /// The modified on.
        /// </value>
        public DateTime ModifiedOn { get; set; }
    }
}
