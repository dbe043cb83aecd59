/*
 * Builds SQL EXISTS subqueries that test a panelist's stored survey responses from a panelist
 * survey-data filter. The constructor keeps only usable conditions and passes them to the base
 * expression builder. That builder calls GenerateExists for each condition and
 * GetVariableTableCondition to tie each subquery to the outer panelist row. The filter definition
 * and client id are kept so each subquery can find its survey's tables.
 */
using Evsano.API.Enums;
using Evsano.API.Panel;
using System;
using System.Linq;
using Torrira.SurveyEngine.Parser;

namespace Evsano.Data.Facades.Panel
{
    public class PanelistFilterVariableSqlFilter : SimpleExpressionFilterSQLBuilder
    {
        int clientId;
        PanelistFilterDefinition.SurveyDataFilter surveyDataFilter;

        /// <summary>
        /// A condition is dropped if SurveyId is not positive or VariableName is empty. It is also
        /// dropped if Value is empty, unless the operator is HasResponse or HasNoResponse, which
        /// need no value. Index becomes Position, the key GenerateExists later matches on.
        /// </summary>
        public PanelistFilterVariableSqlFilter(int clientId, PanelistFilterDefinition.SurveyDataFilter surveyDataFilter) : base(new SimpleExpressionFilter() {
            Type = surveyDataFilter.ConditionType,
            Syntax = surveyDataFilter.CustomCondition,
            Conditions = surveyDataFilter.Conditions.Where(condition => condition.SurveyId > 0 && !string.IsNullOrEmpty(condition.VariableName) && 
                (condition.Operator == OperatorType.HasNoResponse || condition.Operator == OperatorType.HasResponse || !string.IsNullOrEmpty(condition.Value))
            ).Select(condition => new SimpleExpressionFilterCondition {
                Position = condition.Index,
                Operator = condition.Operator,
                Variable = condition.VariableName,
                Value = condition.Value
            }).ToArray()
        })
        {
            this.clientId = clientId;
            this.surveyDataFilter = surveyDataFilter;
        }

        protected override string VariableTableName => "Response";
        protected override string VariableFieldName => "RpsQuestion";
        protected override string ValueFieldName => "RpsContent";

        protected override string GenerateExists(int? conditionId, string variableName, VariableDataType dt, OperatorType op, string comparedValue,
            bool? doNotExists = null, Func<string>? GeneratePartialConditionCustom = null) {

            string generatedPartialCondition;
            
            // The numeric comparison is used only for the four less/more operators with a value
            // that parses as a decimal. "12" with LessThan goes numeric, while "abc" with LessThan
            // or "12" with another operator gets the non-numeric form. A custom generator replaces
            // either form.
            if(decimal.TryParse(comparedValue, out var maxValue) && (
                op is OperatorType.LessThan or OperatorType.LessThanOrEqual || op is OperatorType.MoreThan or OperatorType.MoreThanOrEqual
            )) {
                generatedPartialCondition = GeneratePartialConditionCustom != null ? GeneratePartialConditionCustom() : GeneratePartialCondition(op, $"{VariableTableSubQueryPrefix}.{ValueFieldName}", comparedValue);
            } else {
                generatedPartialCondition = GeneratePartialConditionCustom != null ? GeneratePartialConditionCustom() : GeneratePartialConditionNonNumeric(op, $"{VariableTableSubQueryPrefix}.{ValueFieldName}", comparedValue);
            }

            var jsonCondition = surveyDataFilter.Conditions.FirstOrDefault(o => o.Index == conditionId);
            // The survey id comes from the condition whose Index equals conditionId, so each
            // subquery targets that client's table for that survey.
            var surveyTableName = $"[A4Survey_Client_{clientId}].[Survey_{clientId}_{jsonCondition!.SurveyId}]";
            var escapedVariableName = variableName?.Replace("'", "''");
            // NOT comes from doNotExists when it is given, and otherwise only from HasNoResponse.
            // Null with HasNoResponse gives NOT EXISTS, and false with HasNoResponse gives EXISTS.
            return $"{(doNotExists ?? (op == OperatorType.HasNoResponse) ? "NOT" : "")} EXISTS (SELECT NULL FROM {surveyTableName}.{VariableTableName} AS {VariableTableSubQueryPrefix} WITH (NOLOCK) INNER JOIN {surveyTableName}.[Respondent] AS res WITH (NOLOCK) ON {VariableTableSubQueryPrefix}.[RpsRespondent] = res.[ResRespondent] WHERE {GetVariableTableCondition(conditionId)} AND {VariableTableSubQueryPrefix}.{VariableFieldName} = '{escapedVariableName}' AND {generatedPartialCondition})";
        }
        protected override string GetVariableTableCondition(int? conditionId)
        {
            return "[panelist].[Id] = res.[PanelistId]";
        }
    }
}
