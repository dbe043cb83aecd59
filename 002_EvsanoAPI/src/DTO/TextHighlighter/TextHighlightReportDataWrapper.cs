namespace Evsano.API.DTO.TextHighlighter
{
    using System.Collections.Generic;

    /// <summary>
    /// Report payload bundling the raw highlight rows, the question text parts and per-category
    /// counts.
    /// </summary>
    public class TextHighlightReportDataWrapper
    {
        /// <summary>
        /// Gets or sets the report data table items list.
        /// </summary>
        /// <value>
        /// The report data table items list.
        /// </value>
        public List<TextHighlightReportDataItem> DataItemsList { get; set; }

        /// <summary>
        /// Gets or sets the question description parts.
        /// </summary>
        /// <value>
        /// The question description parts.
        /// </value>
        public List<TextHighlightQuestionDescriptionItem> QuestionDescriptionParts { get; set; }

        /// <summary>
        /// Gets or sets the text highlight category response information list.
        /// </summary>
        /// <value>
        /// The text highlight category response information list.
        /// </value>
        public List<TextHighlightCategoryResponseInfo> TextHighlightCategoryResponseInfoList { get; set; }

        /// <summary>
        /// Gets or sets the total responses count.
        /// </summary>
        /// <value>
        /// The total responses count.
        /// </value>
        public int TotalResponsesCount { get; set; }
    }
}
