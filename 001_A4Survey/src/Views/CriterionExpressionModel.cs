using Evsano.API.Survey;

namespace A4Survey.Areas.Survey.Models
{
    /// <summary>
    /// The criterion expression of a survey's quota strata, as the survey quotas controller gives it to the
    /// Quotas/EditorTemplates/CriterionExpressionEditor view (when strata are added by variables): the survey,
    /// whether the conditions name variables only, and the expression being edited.
    /// </summary>
    public class CriterionExpressionModel
    {
        public int SurveyId { get; set; }

        public bool VariablesOnly { get; set; }

        public CriterionExpression Expression { get; set; }
    }
}
