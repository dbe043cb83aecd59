namespace Evsano.API.DTO.TextHighlighter
{
    using Evsano.API.Analyze;
    using Evsano.Model.SAT.Enums;
    using System.Collections.Generic;

    /// <summary>
    /// Represents a question having text highlighter dashboard status.
    /// </summary>
    public class TextHighlighterDashboardQuestion
    {
        /// <summary>
        /// Gets or sets the question identifier.
        /// </summary>
        /// <value>
        /// The question identifier.
        /// </value>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        public QuestionTypes Type { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        [DataTableSearchable]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the source key.
        /// </summary>
        /// <value>
        /// The source key.
        /// </value>
        public int SourceKey { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance has dashboard.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance has dashboard; otherwise, <c>false</c>.
        /// </value>
        public bool HasDashboard { get; set; }

        /// <summary>
        /// Gets or sets the dashboard last update date time.
        /// </summary>
        /// <value>
        /// The dashboard last update date time.
        /// </value>
        public string DashboardLastUpdateDateTime { get; set; }

        /// <summary>
        /// Gets or sets the question text.
        /// </summary>
        /// <value>
        /// The question text.
        /// </value>
        public string QuestionText { get; set; }

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        /// <value>
        /// The text.
        /// </value>
        [DataTableSearchable]
        public string Text { get; set; }

        /// <summary>
        /// Gets or sets the text description parts.
        /// </summary>
        /// <value>
        /// The text description parts.
        /// </value>
        public string[] TextDescriptionParts { get; set; }

        /// <summary>
        /// Gets or sets the variables.
        /// </summary>
        /// <value>
        /// The variables.
        /// </value>
        public IEnumerable<ResultsVariable> Variables { get; set; }

        /// <summary>
        /// Gets or sets the survey language.
        /// </summary>
        /// <value>
        /// The survey language.
        /// </value>
        public string SurveyLanguage { get; set; }
    }
}
