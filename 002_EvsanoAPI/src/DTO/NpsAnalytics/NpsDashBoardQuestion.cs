/*
 * Describes an NPS question for dashboard lists: id, type, name, text, position, source key,
 * result variables and a referent question id, plus flags for responses, dashboard, sentiment and
 * topic analysis, and the dashboard status and creation date as strings.
 */
using Evsano.API.Analyze;
using Evsano.Model.SAT.Enums;
using System.Collections.Generic;

namespace Evsano.API.DTO.NpsAnalytics
{
    /// <summary>
    /// API Model for Nps Questions.
    /// </summary>
    public class NpsDashBoardQuestion
    {
        public int Id { get; set; }

        public QuestionTypes Type { get; set; }

        [DataTableSearchable]
        public string Name { get; set; }

        public int Position { get; set; }

        [DataTableSearchable]
        public string Text { get; set; }

        public int SourceKey { get; set; }

        public int ReferentQuestionId { get; set; }

        public IEnumerable<ResultsVariable> Variables { get; set; }

        /// <summary>
        /// Same type as its parent, so linked questions can nest; unset, it is null.
        /// </summary>
        public IEnumerable<NpsDashBoardQuestion> LinkedQuestions { get; set; }

        public bool HasResponses { get; set; }

        public bool HasDashboard { get; set; }

        public string DashboardStatus { get; set; }

        public string DashboardCreatedDate { get; set; }

        public bool HasSentimentAnalysis { get; set; }

        public bool HasTopicAnalysis { get; set; }
    }
}
