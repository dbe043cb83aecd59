/*
 * Bundles what a text highlighter dashboard shows for one question: the colored question
 * description, category data items, response highlights, category performance, highlighted words
 * and the description parts as an array.
 */
namespace Evsano.API.DTO.TextHighlighter
{
    using System.Collections.Generic;

    public class TextHighlighterDashboardDTO
    {
        public string QuestionDescWithColor { get; set; }
        public List<TextHighlightDataItem> TextHighlightDataItemsList { get; set; }
        public List<TextHighlightResponseItem> TextHighlightResponses { get; set; }
        public List<TextHighlightPerformanceItem> TextHighlightPerformanceList { get; set; }
        public List<TextHighlightWords> TextHighlightWords { get; set; }
        public TextHighlightQuestionDescriptionItem[] TextHighlightQuestionDescriptionList { get; set; }
    }

}
