/*
 * Turns a panelist attribute filter into SQL EXISTS clauses by adapting it to the
 * simple-expression SQL builder it derives from. The constructor converts the filter's conditions
 * into base conditions, and the base builder then calls GenerateExists for each one. A numeric
 * variable name means an attribute definition id matched in PanelistAttributes rows aliased vt,
 * with date or number handling chosen from the original condition; any other name is a column of
 * Panelists. The overrides at the end supply the table, columns and join used for attribute rows.
 */
using Evsano.API.Enums;
using Evsano.API.Panel;
using System;
using System.Data.SqlClient;
using System.Linq;
using Torrira.SurveyEngine.Parser;

namespace Evsano.Data.Facades.Panel
{
    public class PanelistFilterAttributeSqlFilter : SimpleExpressionFilterSQLBuilder
    {
        int clientId;
        PanelistFilterDefinition.PanelistAttributeFilter attributeFilter;

        /// <summary>
        /// Conditions with a null or empty value are dropped unless the operator is Empty or
        /// NotEmpty. Each keeps its Index as Position, which lets GenerateExists look the original
        /// condition up again by conditionId.
        /// </summary>
        public PanelistFilterAttributeSqlFilter(int clientId, PanelistFilterDefinition.PanelistAttributeFilter attributeFilter) : base(new SimpleExpressionFilter()
        {
            Type = attributeFilter.ConditionType,
            Syntax = attributeFilter.CustomCondition,
            Conditions = attributeFilter
            .Conditions
            .Where(condition => condition.Operator == OperatorType.Empty || condition.Operator == OperatorType.NotEmpty || !string.IsNullOrEmpty(condition.Value))
            .Select(condition => new SimpleExpressionFilterCondition()
            {
                Position = condition.Index,
                Operator = condition.Operator,
                Variable = condition.Attribute,
                Value = condition.Value
            }).ToArray()
        })
        {
            this.clientId = clientId;
            // Kept because the base conditions lose AttributeType and DateAsElapsedDays, which
            // GenerateExists needs.
            this.attributeFilter = attributeFilter;
        }

        protected override string GenerateExists(int? conditionId, string variableName, VariableDataType dt, OperatorType op, string comparedValue, bool? doNotExists = null, Func<string> GeneratePartialConditionCustom = null)
        {
            var sql = string.Empty;

            int variableId = 0;
            // A name such as "17" is an attribute definition id and yields
            // vt.[AttributeDefinitionId] = 17.
            if (int.TryParse(variableName, out variableId))
            {
                var attrFilterCondition = attributeFilter.Conditions.FirstOrDefault(cond => cond.Index == conditionId.Value);
                var attributeCondition = string.Format("{0}.[AttributeDefinitionId] = {1}", "vt", variableId);

                // ISDATE is tested before the value is cast, so stored text that is not a date
                // fails the match instead of being compared as a date.
                if (attrFilterCondition.AttributeType == AttributeType.Date)
                {
                    sql = base.GenerateExists(conditionId, variableName, dt, op, comparedValue, doNotExists, () =>
                    {
                        // Here the compared value is a day count: with "30", the attribute date's
                        // age in days up to today is compared with 30 using op. A value that is
                        // not an integer falls through to the plain date comparison below.
                        if (attrFilterCondition.DateAsElapsedDays)
                        {
                            var elapsedDays = 0;
                            if (int.TryParse(comparedValue, out elapsedDays))
                                return string.Format("{0} AND ISDATE([Value]) = 1 AND {1}", attributeCondition, GeneratePartialCondition(op, $"DATEDIFF(DAY, CAST([Value] AS DATE), GETDATE())", elapsedDays.ToString()));
                        }

                        return string.Format("{0} AND ISDATE([Value]) = 1 AND {1}", attributeCondition, GeneratePartialConditionNonNumeric(op, $"CAST([Value] AS DATE)", comparedValue));
                    });
                }
                else if (attrFilterCondition.AttributeType == AttributeType.Number && decimal.TryParse(comparedValue, out decimal decimalVal) && (op == OperatorType.Equals || op == OperatorType.LessThan || op == OperatorType.MoreThan || op == OperatorType.MoreThanOrEqual))
                {
                    // Reached only when the value parses as a decimal and op is Equals, LessThan,
                    // MoreThan or MoreThanOrEqual; "abc" or any other operator takes the text
                    // comparison in the else branch.
                    sql = base.GenerateExists(conditionId, variableName, dt, op, comparedValue, doNotExists, () =>
                    {
                        return string.Format("{0} AND {1}", attributeCondition, GeneratePartialCondition(op, string.Format("{0}.{1}", "vt", ValueFieldName), comparedValue));
                    });
                }
                else
                {
                    sql = base.GenerateExists(conditionId, variableName, dt, op, comparedValue, doNotExists, () =>
                    {
                        return string.Format("{0} AND {1}", attributeCondition, GeneratePartialConditionNonNumeric(op, string.Format("{0}.{1}", "vt", ValueFieldName), comparedValue));
                    });
                }
            }
            else
            {
                // General Panelist field conditions
                string columnName;
                // The name goes into the SQL as a column, so it is quoted as an identifier:
                // TimeZone becomes [TimeZone].
                using (var commandBuilder = new SqlCommandBuilder())
                {
                    columnName = commandBuilder.QuoteIdentifier(variableName);
                }

                var condition = GeneratePartialConditionNonNumeric(op, columnName, comparedValue);

                // A time zone may be stored as its value or as its mapping key, so both are ORed.
                // If no mapping matches, the default key 0 adds nothing.
                if (string.Equals(variableName, "TimeZone", StringComparison.OrdinalIgnoreCase) && !string.IsNullOrWhiteSpace(comparedValue))
                {
                    var timeZoneMapping = System.TimeZoneInfoHelper.TimeZoneMapping.FirstOrDefault(x => x.Value == comparedValue);
                    var timeZoneIndex = timeZoneMapping.Key;

                    if (timeZoneIndex > 0)
                    {
                        condition = "(" + condition + " OR " + GeneratePartialConditionNonNumeric(op, columnName, timeZoneIndex.ToString()) + ")";
                    }
                }

                // This parses as (doNotExists ?? op == Empty) ? "NOT" : "", so an explicit
                // doNotExists decides, and otherwise only the Empty operator gives NOT EXISTS.
                sql = string.Format("{0} EXISTS (SELECT NULL FROM [Panelists] AS {1} WITH (NOLOCK)  WHERE [panelist].[Id] = {1}.[Id] AND {2})", (doNotExists ?? op == OperatorType.Empty ? "NOT" : ""), "vt", condition);
            }

            return sql;
        }

        protected override string VariableTableName => "PanelistAttributes";

        protected override string VariableFieldName => "AttributeDefinitionId";

        protected override string ValueFieldName => "Value";

        protected override string GetVariableTableCondition(int? conditionId)
        {
            // Ties the vt attribute rows to the outer panelist row.
            return string.Format("[panelist].[Id] = {0}.[PanelistId] ", "vt");
        }
    }
}
