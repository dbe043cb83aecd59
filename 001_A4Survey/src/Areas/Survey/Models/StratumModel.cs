using System;
using Evsano.API.Enums;

namespace A4Survey.Areas.Survey.Models
{
    /// <summary>
    /// One quota stratum of a survey as the survey quotas controller edits it (Edit): its criterion, written as text
    /// or built as an expression of conditions, its objective (a count, or a percentage when the quotas are in
    /// percent), status and history, and what the user may change. Written from its callers.
    /// </summary>
    public class StratumModel
    {
        public StratumModel()
        {
            CriterionExpression = new CriterionExpressionModel();
        }

        public int SurveyId { get; set; }

        public int Id { get; set; }

        public int Position { get; set; }

        public bool InPercent { get; set; }

        public string Label { get; set; }

        public string Criterion { get; set; }

        public bool UseCriterionExpression { get; set; }

        public CriterionExpressionModel CriterionExpression { get; set; }

        public QuotaStatus Status { get; set; }

        public int Objective { get; set; }

        public bool CanModifyQuotas { get; set; }

        public bool CanModifyQuotaDefinitions { get; set; }

        public string CreatedBy { get; set; }

        public DateTime? CreatedOn { get; set; }

        public string ModifiedBy { get; set; }

        public DateTime? ModifiedOn { get; set; }
    }

    /// <summary>
    /// Copies the strata of another survey (SourceId) into this one. Written from its callers.
    /// </summary>
    public class CopyStrataModel
    {
        public int SurveyId { get; set; }

        public int? SourceId { get; set; }
    }
}
