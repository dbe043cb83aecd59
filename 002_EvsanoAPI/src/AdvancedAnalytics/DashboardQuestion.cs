/*
 * Holds one question's row for a dashboard listing, with its type, position, dashboard state and
 * flags for responses, language, sentiment and topic analysis. Name and Text carry
 * DataTableSearchable, which marks them apart from the other fields, and Variables carries the
 * question's ResultsVariable entries.
 */
using Evsano.API.Analyze;
using Evsano.API.DTO;
using Evsano.Model.SAT.Enums;
using System.Collections.Generic;

namespace Evsano.API.AdvancedAnalytics
{
    public class DashboardQuestion
    {
        public int Id { get; set; }
        public QuestionTypes Type { get; set; }

        /// <summary>
        /// Only this property and Text carry DataTableSearchable.
        /// </summary>
        [DataTableSearchable]
        public string Name { get; set; }

        public int SourceKey { get; set; }
        public bool HasDashboard { get; set; }

        public string DashboardStatus { get; set; }
        public int Position { get; set; }

        [DataTableSearchable]
        public string Text { get; set; }

        public string DashboardCreatedDate { get; set; }

        public IEnumerable<ResultsVariable> Variables { get; set; }

        public bool HasResponses { get; set; }

        public bool HasLanguageRequired { get; set; }

        public bool HasSentimentAnalysis { get; set; }

        public bool HasTopicAnalysis { get; set; }
    }
}
