/*
 * Turns a skip-logic filter into a SQL condition on one respondent's answers, for use in case
 * assignment. The constructor maps each usable skip-logic condition into the base
 * SimpleExpressionFilter. BuildQuery wraps the base class's generated SQL into a statement that
 * sets @result to 1 only when the condition holds. The overrides point the base builder at the
 * given response table and its RpsQuestion and RpsContent columns. Each subquery is tied to a
 * [RespondentId] that the enclosing query must supply, and $DISPOSITION variables are checked
 * against the respondent table instead.
 */
using System;
using System.Linq;
using Evsano.API.Entities;
using Torrira.SurveyEngine.Parser;

namespace Evsano.Data.DataService
{
    public class CaseAssignmentSqlFilter : SimpleExpressionFilterSQLBuilder
    {
        private string tableName;
        private ISkipLogic tableFilter;

        /// <summary>
        /// A condition is kept only if it has a named variable and either has a value or uses Empty
        /// or NotEmpty. Positions count up from startConditionIndex in kept order. For example,
        /// with the default 1, if the second of three conditions has no value and another operator,
        /// the kept ones get 1 and 2.
        /// </summary>
        public CaseAssignmentSqlFilter(string tableName, ISkipLogic filter, int startConditionIndex = 1) : base(new SimpleExpressionFilter()
        {
            Type = (API.Enums.ConditionType)filter.ConditionType,
            Syntax = filter.Syntax,
            Conditions = filter.SkipLogicConditions
                 .Where(condition => condition.VariableToEvaluate != null && !String.IsNullOrEmpty(condition.VariableToEvaluate.Name) && (condition.Operator == API.Enums.OperatorType.Empty || condition.Operator == API.Enums.OperatorType.NotEmpty || !String.IsNullOrEmpty(condition.Value)))
                 .Select(condition => new SimpleExpressionFilterCondition
                 {
                     Position = startConditionIndex++,
                     Operator = condition.Operator,
                     Variable = condition.VariableToEvaluate.Name,
                     Value = condition.Value,
                     DataType = condition.VariableToEvaluate.DataTypeEnum
                 }).ToArray()
        })
        {
            this.tableName = tableName;
            this.tableFilter = filter;
        }


        public string BuildQuery()
        {
            if (string.IsNullOrEmpty(this.GenerateSql()))
            {
                return "SELECT @result = 1";
            }
            return "SELECT @result = 1 WHERE " + this.GenerateSql();
        }

        protected override string VariableTableName
        {
            get
            {
                return tableName;
            }
        }

        protected override string VariableFieldName
        {
            get
            {
                return "RpsQuestion";
            }
        }

        protected override string ValueFieldName
        {
            get
            {
                return "RpsContent";
            }
        }

        protected override string GetVariableTableCondition(int? conditionId)
        {
            // Quotes in the variable name are doubled so it fits inside the SQL string literal.
            return string.Format(" {0}.[RpsRespondent] = [RespondentId] AND {0}.RpsQuestion = '{1}' ", VariableTableSubQueryPrefix, CurrentConditionVariableName?.Replace("'", "''"));
        }

        protected override string GenerateExists(int? conditionId, string variableName, API.Enums.VariableDataType dt, API.Enums.OperatorType op, string comparedValue, bool? doNotExists = null, Func<string> GeneratePartialConditionCustom = null)
        {

            // The substring test catches any variable name containing $DISPOSITION in any letter
            // case, and such conditions test the respondent's ResDisposition instead of a response
            // row.
            if (variableName.IndexOf("$DISPOSITION", StringComparison.OrdinalIgnoreCase) != -1) //IndexOf(.. is here to match $DISPOSITION
            {
                return this.GenerateRespondentExists(op, comparedValue, doNotExists, GeneratePartialConditionCustom);
            }
            // GetVariableTableCondition reads this name when the format call below builds the
            // subquery, so it must be set first.
            CurrentConditionVariableName = variableName;

            string partialCondition = " 1 = 1";
            if (GeneratePartialConditionCustom != null)
            {
                partialCondition = GeneratePartialConditionCustom();
            }
            else if (dt == API.Enums.VariableDataType.Date)
            {
                partialCondition = GenerateDatePartialCondition(op, string.Format("{0}.{1}", VariableTableSubQueryPrefix, ValueFieldName), comparedValue);
            }
            else
            {
                partialCondition = GeneratePartialCondition(op, string.Format("{0}.{1}", VariableTableSubQueryPrefix, ValueFieldName), comparedValue);
            }
            // NOT is added when doNotExists is true, or when it is null and the operator is Empty,
            // so an Empty test passes when no matching answer row exists.
            return string.Format("{0} EXISTS (SELECT NULL FROM {2} AS {1} WHERE {3} AND {4} )", (doNotExists ?? (op == API.Enums.OperatorType.Empty)) ? "NOT" : "", VariableTableSubQueryPrefix, VariableTableName, GetVariableTableCondition(conditionId), partialCondition);
        }

        private string GenerateRespondentExists(API.Enums.OperatorType op, string comparedValue, bool? doNotExists = null, Func<string> GeneratePartialConditionCustom = null)
        {
            string partialCondition = GeneratePartialConditionCustom != null ? GeneratePartialConditionCustom() : GeneratePartialCondition(op, string.Format("{0}.{1}", VariableTableSubQueryPrefix, "ResDisposition"), comparedValue);

            // The table name is derived by replacing .Response with .Respondent, so it only points
            // at the respondent table when tableName contains that text.
            return string.Format("{0} EXISTS (SELECT NULL FROM {2} AS {1} WHERE {3} AND {4} )", (doNotExists ?? (op == API.Enums.OperatorType.Empty)) ? "NOT" : "", VariableTableSubQueryPrefix, VariableTableName.Replace(".Response", ".Respondent"), GetRespondentTableCondition(), partialCondition);
        }

        protected string GetRespondentTableCondition()
        {
            return string.Format(" {0}.[ResRespondent] = [RespondentId] ", VariableTableSubQueryPrefix);
        }



    }
}
