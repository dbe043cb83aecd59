using System.Collections.Generic;
using Evsano.API.DTO.TextHighlighter;

namespace A4Survey.Areas.Survey.Models
{
    /// <summary>
    /// The text highlighter pages of a survey (Survey TextHighlighterController: the results page and the highlights
    /// of one question): whether the survey was activated, the user's dashboard rights, the user's configuration and
    /// the highlight categories shown. Written from its callers and the TextHighlighter views.
    /// </summary>
    public class TextHighlighterModel
    {
        public int SurveyId { get; set; }

        public bool SurveyIsActivated { get; set; }

        public bool CanViewDashboards { get; set; }

        public bool CanCreateDashboards { get; set; }

        public bool CanModifyStatus { get; set; }

        public TextHighlighterConfiguration TextHighlighterConfiguration { get; set; }

        public List<TextHighlightDataItem> TextHighlightDataItemsList { get; set; }
    }
}
