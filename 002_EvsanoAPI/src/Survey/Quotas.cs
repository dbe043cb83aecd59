/*
 * Holds quota settings, calculation scope, criterion expressions and stratum change-log entries;
 * the only logic is in the constructors.
 */
using System.Collections.Generic;
using Evsano.API.Enums;
using Evsano.Model.ClientDatabase;

namespace Evsano.API.Survey
{
	/// <summary>
	/// Every setting is nullable, so an instance built with the parameterless constructor has all
	/// of them null.
	/// </summary>
	public class QuotaSettingsDTO
    {
        public bool? Active { get; set; }
        public bool? InPercent { get; set; }
        public bool? Synchronize { get; set; }
        public ClosedStrataRule? ClosedStrataRule { get; set; }
        public QuotaSettingsDTO() { }
    }

    /// <summary>
    /// The three constructors set the scope: the default and the bool form leave QuestionNames
    /// null, while the string form builds a one-element list with AllStrata false.
    /// </summary>
    public class QuotasCalculationConfigDTO
    {
        public bool AllStrata { get; set; }
        public List<string> QuestionNames { get; set; }
		public QuotasCalculationConfigDTO()
        {
            AllStrata = false;
            QuestionNames = null;
        }

        public QuotasCalculationConfigDTO(bool allStrata)
        {
            AllStrata = allStrata;
            QuestionNames = null;
        }

        public QuotasCalculationConfigDTO(string questionName)
        {
            AllStrata = false;
            QuestionNames = new List<string>();
            QuestionNames.Add(questionName);
        }
    }

    public class CriterionExpression
    {
        public ConditionType ConditionType { get; set; }

        public string CustomCondition { get; set; }

        public IList<CriterionExpressionCondition> Conditions { get; set; }
    }

    public class CriterionExpressionCondition
    {
        public int Index { get; set; }

        public string VariableName { get; set; }

        public QuotaOperatorType Operator { get; set; }

        public string Value { get; set; }
    }

    public class StratumChangeLogDTO
    {

        public StratumChangeLogDTO() { }
        public StratumChangeLogDTO(ChangeLogEventType eventType, int id, string label)
        {
            EventType = eventType;
            QuotaId = id;
            // A blank or whitespace label falls back to the id, e.g. id 7 gives "Id 7". The
            // parameterless constructor leaves Label null.
            Label = string.IsNullOrWhiteSpace(label) ? string.Format("Id {0}", id) : label;
        }
        public ChangeLogEventType EventType { get; set; }
        public int QuotaId { get; set; }
        public string Label { get; set; }
    }
}
