/*
 * Builds the SQL filter that selects rows of a lookup table from a skip-logic definition. The
 * constructor turns the logic's conditions into a numbered SimpleExpressionFilter for the base
 * builder. The overrides then supply the prefixed table name, map each condition's variable to a
 * bracketed column, and turn each operator into a SQL fragment. Values are written into the SQL
 * text as literals, with single quotes doubled.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Torrira.SurveyEngine.Parser;

namespace MelviVio.Web.Controls.Logic
{
    public class LookupTableSqlFilter : SimpleExpressionFilterSQLBuilder
    {
        private IEnumerable<IVariable> variables;
        private string tableName;
        private ISkipLogic tableFilter;

        /// <summary>
        /// A condition is dropped if it has no named variable, or if its value is empty and its
        /// operator is anything other than Empty or NotEmpty. Kept conditions get consecutive
        /// positions from startConditionIndex, so three kept conditions with the default start
        /// become 1, 2 and 3. ToArray runs the query once, so the counter advances only during
        /// construction.
        /// </summary>
        public LookupTableSqlFilter(IEnumerable<IVariable> variables, string tableName, ISkipLogic tableFilter, int startConditionIndex = 1)
            : base(new SimpleExpressionFilter
            {
                Type = (ConditionType)tableFilter.ConditionType,
                Syntax = tableFilter.Syntax,
                Conditions = tableFilter.SkipLogicConditions.Where(condition =>
                    condition.VariableToEvaluate != null
                    && !string.IsNullOrEmpty(condition.VariableToEvaluate.Name)
                    && (condition.Operator == OperatorType.Empty
                        || condition.Operator == OperatorType.NotEmpty
                        || !string.IsNullOrEmpty(condition.Value)))
                    .Select(condition => new SimpleExpressionFilterCondition
                    {
                        Position = startConditionIndex++,
                        Operator = condition.Operator,
                        Variable = condition.VariableToEvaluate.Name,
                        Value = condition.Value,
                    }).ToArray()
                
                
            })
        {
            this.variables = variables;
            this.tableName = tableName;
            this.tableFilter = tableFilter;
        }

        protected override string VariableTableName
        {
            // The table name is prefixed, so tableName Cities becomes LookupTable_Cities.
            get { return "LookupTable_" + tableName; }
        }

        protected override string VariableFieldName
        {
            get { return this.GetColumnFromVariable(); }
        }

        protected override string ValueFieldName
        {
            get { return this.GetColumnFromVariable(); }
        }

        /// <summary>
        /// Matches the current condition's variable name against the supplied variables, ignoring
        /// case. A match yields its ColumnName setting in square brackets, such as [Region]. No
        /// match returns the name unchanged.
        /// </summary>
        public string GetColumnFromVariable()
        {
            IVariable variable = variables.FirstOrDefault(x => x.Name.Equals(CurrentConditionVariableName, StringComparison.OrdinalIgnoreCase));
            if (variable == null)
            {
                return CurrentConditionVariableName;
            }
            return string.Format("[{0}]", variable.GetSetting<string>("ColumnName"));
        }

        /// <summary>
        /// conditionId is ignored: every condition joins the subquery to the row aliased vt by
        /// InternalId.
        /// </summary>
        protected override string GetVariableTableCondition(int? conditionId)
        {
            return string.Format("subquery.InternalId = {0}.InternalId ", "vt");
        }
        protected override string GeneratePartialCondition(OperatorType op, string valueFieldName, string comparedValue)
        {
            // Operators not handled below keep 1 = 1, which matches every row. A null value
            // becomes empty before quotes are doubled, so O'Brien is written as O''Brien.
            string condition = "1 = 1";
            comparedValue = (comparedValue ?? string.Empty).Replace("'", "''");
            switch (op)
            {
                case OperatorType.Contains:
                    condition = string.Format("{0} LIKE '%{1}%'", valueFieldName, comparedValue);
                    break;
                case OperatorType.DoesNotContain:
                    condition = string.Format("{0} NOT LIKE '%{1}%'", valueFieldName, comparedValue);
                    break;
                case OperatorType.Equals:
                    condition = string.Format("{0} = '{1}'", valueFieldName, comparedValue);
                    break;
                case OperatorType.DifferentThan:
                    condition = string.Format("{0} != '{1}'", valueFieldName, comparedValue);
                    break;
                case OperatorType.LessThan:
                    condition = string.Format("{0} < '{1}'", valueFieldName, comparedValue);
                    break;
                case OperatorType.LessThanOrEqual:
                    condition = string.Format("{0} <= '{1}'", valueFieldName, comparedValue);
                    break;
                case OperatorType.MoreThan:
                    // Greater-than comparisons leave numeric text unquoted, so 5 gives > 5 while
                    // abc gives > 'abc'.
                    condition = string.Format("{0} > {1}", valueFieldName, GetNumericOrQuoted(comparedValue));
                    break;
                case OperatorType.MoreThanOrEqual:
                    condition = string.Format("{0} >= {1}", valueFieldName, GetNumericOrQuoted(comparedValue));
                    break;
                case OperatorType.Empty:
                    // NULL is mapped to an empty string first, so NULL and empty text are treated
                    // alike.
                    condition = string.Format("ISNULL({0}, '') = ''", valueFieldName);
                    break;
                case OperatorType.NotEmpty:
                    condition = string.Format("ISNULL({0}, '') != ''", valueFieldName);
                    break;
                case OperatorType.In:
                    condition = string.Format("{0} IN ({1})", valueFieldName, this.GetValueList(valueFieldName, comparedValue));
                    break;
                case OperatorType.NotIn:
                    condition = string.Format("{0} NOT IN ({1})", valueFieldName, this.GetValueList(valueFieldName, comparedValue));
                    break;
                case OperatorType.StartsWith:
                    condition = string.Format("{0} LIKE '{1}%'", valueFieldName, comparedValue);
                    break;
                case OperatorType.NotStartsWith:
                    condition = string.Format("{0} NOT LIKE '{1}%'", valueFieldName, comparedValue);
                    break;
            }
            return condition;
        }

        /// <summary>
        /// Parses with the invariant culture and float style, so 1.5 and 1e3 stay bare while 1,5 is
        /// quoted.
        /// </summary>
        private static string GetNumericOrQuoted(string value)
        {
            decimal number;
            return decimal.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number)
                ? value
                : string.Format("'{0}'", value);
        }

        /// <summary>
        /// Builds the comma-separated list for IN and NOT IN. A value with a [ROWS] token is
        /// expanded once per loop row: Q_[ROWS] with a matching variable whose block has
        /// MaxLoopSize 3 gives 'Q_1','Q_2','Q_3'. Without a looped match, only row 1 is produced.
        /// Any other value has each comma-separated item quoted unless it is numeric, so 1,2,x
        /// gives 1,2,'x'.
        /// </summary>
        private string GetValueList(string valueFieldName, string comparedValue)
        {
            if (comparedValue.IndexOf("[ROWS]", StringComparison.OrdinalIgnoreCase) != -1)
            {
                List<string> valueVars = new List<string>();
                valueVars.Add(string.Format("'{0}'", System.Text.RegularExpressions.Regex.Replace(comparedValue, @"\[ROWS\]", "1", System.Text.RegularExpressions.RegexOptions.IgnoreCase)));
                // The loop size comes from the first supplied variable whose name appears anywhere
                // in the value.
                IVariable var = variables.FirstOrDefault(x => comparedValue.Contains(x.Name));
                if (var != null && var.Question != null && var.Question.Block != null
                    && var.Question.Block.MaxLoopSize > 1)
                {
                    int loopSize = var.Question.Block.MaxLoopSize;
                    for (int i = 2; i <= loopSize; i++)
                    {
                        valueVars.Add(string.Format("'{0}'", System.Text.RegularExpressions.Regex.Replace(comparedValue, @"\[ROWS\]",
                                                        i.ToString(), System.Text.RegularExpressions.RegexOptions.IgnoreCase)));
                    }
                }
                comparedValue = string.Join(",", valueVars);
            }
            else
            {
                comparedValue = string.Join(",", comparedValue.Split(',').Select(GetNumericOrQuoted));
            }
            return comparedValue;
        }
    }
}
