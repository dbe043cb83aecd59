namespace Evsano.Data.Analyze
{
    /// <summary>
    /// Represents a single drop-out position entry for the Drop Out Details table.
    /// Each entry corresponds to a unique question at which respondents quit the survey.
    /// Respondents are grouped by (QuestionSequence, StatusCode) so that the same position
    /// reached with different exit reasons (e.g. Break vs Quota Full) form separate rows.
    /// </summary>
    public class DropOutResult
    {
        /// <summary>Variable name of the last displayed question (e.g. "Q00001").</summary>
        public string LastDisplayedQuestionName { get; set; }

        /// <summary>Full question text.</summary>
        public string QuestionText { get; set; }

        /// <summary>Number of respondents who quit at this position.</summary>
        public int Frequency { get; set; }

        /// <summary>Percentage of total drop-outs at this position.</summary>
        public double Percent { get; set; }

        /// <summary>Total number of drop-outs (all statuses) across the dataset.</summary>
        public int TotalFrequency { get; set; }

        /// <summary>
        /// Display-ready combined string: question name (bold via HTML) + question text.
        /// Consumed directly by the Analyze Summary view.
        /// </summary>
        public string DisplayedQuestionText
        {
            // The two parts are inserted without HTML encoding, so markup in the name or the text
            // is rendered.
            get { return string.Format("<b>{0}</b><br/>{1}", LastDisplayedQuestionName, QuestionText); }
        }
    }
}
