/*
 * Turns report filter settings into a shared FilterDTO and then renders that DTO as a readable
 * parameter string or as a SQL WHERE fragment over respondent and response tables. The two From
 * overloads map stored filter records into the DTO, and ToString, Validate and ToSql read it back
 * through GetFilterConditions. Each ToSql overload forwards to the five-argument one, which calls
 * Validate first and then builds the interview-status, date and response-logic predicates.
 * Response logic is parsed by NormalSkipLogicParser from position-based syntax, with each position
 * resolved to a condition, and the resulting expression tree is walked recursively into EXISTS
 * subqueries.
 */
using Lorvelin.Model.ClientReportingDatabase;
using Evsano.API.Analyze.DTO;
using Evsano.API.Analyze.Enums;
using Evsano.API.Enums;
using Evsano.Data.Reports;
using Evsano.Resources;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Torrira.SurveyEngine.Parser;
using DateFilterType = Evsano.API.Analyze.Enums.DateFilterType;
using InterviewStatus = Evsano.API.Analyze.Enums.InterviewStatus;

namespace Evsano.Data.Converters
{
    public class AnalyzeFilterConverter
    {
        /// <summary>
        /// Enum values cross type boundaries by their underlying integer, so both enums must keep
        /// matching numbers; a null ResponseFilterType becomes 0 through GetValueOrDefault. Each
        /// condition keeps its stored Position as Index, which the syntax string refers to.
        /// </summary>
        public static FilterDTO From(ReportConfigurationFilter reportConfigurationFilter)
        {
            return new FilterDTO
            {
                IsDateOnly = false,
                DateFilterType = (DateFilterType)(int)reportConfigurationFilter.DateFilterType,
                StartDateFilter = reportConfigurationFilter.StartDateFilter,
                EndDateFilter = reportConfigurationFilter.EndDateFilter,
                InterviewStatus = (InterviewStatus)(int)(byte)reportConfigurationFilter.InterviewStatus,
                ResponsesFilter = new FilterDefinitionDTO
                {
                    Id = reportConfigurationFilter.Id,
                    SkipLogicSyntaxType = 0, // default
                    Syntax = reportConfigurationFilter.ResponseFilterSyntax,
                    ConditionType = reportConfigurationFilter.ResponseFilterType.GetValueOrDefault(),
                    Conditions = reportConfigurationFilter.ResponseFilterConditions.Select(condition => new FilterConditionDTO
                    {
                        Id = condition.Id,
                        OperatorType = condition.Operator,
                        VariableToEvaluateName = condition.VariableName,
                        Value = condition.Value,
                        Index = condition.Position
                    }).ToList()
                }
            };
        }

        /// <summary>
        /// Unlike the configuration overload, the definition Id is fixed at 0 and each condition's
        /// Position is stored as its Id, while Index is never assigned and keeps its default.
        /// Operator and filter type enums are narrowed to byte to fit the DTO.
        /// </summary>
        public static FilterDTO From(ReportFilter reportFilter)
        {
            return new FilterDTO
            {
                IsDateOnly = false,
                DateFilterType = reportFilter.DateFilterType,
                StartDateFilter = reportFilter.StartDateFilter,
                EndDateFilter = reportFilter.EndDateFilter,
                InterviewStatus = reportFilter.InterviewStatus,
                ResponsesFilter = new FilterDefinitionDTO
                {
                    Id = 0,
                    SkipLogicSyntaxType = 0, // default
                    Syntax = reportFilter.ResponseFilterSyntax,
                    ConditionType = (byte)reportFilter.ResponseFilterType,
                    Conditions = reportFilter.ResponseFilterConditions.Select(condition => new FilterConditionDTO
                    {
                        Id = condition.Position,
                        OperatorType = (byte)condition.Operator,
                        VariableToEvaluateName = condition.VariableName,
                        Value = condition.Value,
                    }).ToList()
                }
            };
        }

        /// <summary>
        /// Builds an underscore-joined description, for example
        /// "InterviewStatus=All_DateFilterType=3_StartDateFilter=20240101" for a custom range with
        /// only a start date; InterviewStatus is written by enum name, DateFilterType by number.
        /// </summary>
        public static string ToString(FilterDTO filter)
        {
            var parameters = new List<string>();
            var conditions = GetFilterConditions(filter);

            parameters.Add(string.Format("InterviewStatus={0}", filter.InterviewStatus));

            if (conditions != null && conditions.Count() > 0)
            {
                // Positions in the syntax are 1-based indexes into the conditions array; any
                // position outside 1..Length resolves to EmptyCondition instead of throwing, so
                // ToString does not fail on syntax that Validate would reject.
                var skipLogicExpression = NormalSkipLogicParser.Parse(
                    filter.ResponsesFilter.Syntax,
                    delegate (int position)
                    {
                        return position > 0 && position <= conditions.Length
                            ? new EvaluatableSkipLogicCondition(
                                    position,
                                    conditions[position - 1].VariableToEvaluate.Name,
                                    conditions[position - 1].Operator,
                                    conditions[position - 1].Value,
                                    conditions[position - 1].VariableToEvaluate.DataTypeEnum
                                ) as IEvaluatableSkipLogicExpression
                            : EvaluatableSkipLogicCondition.EmptyCondition;
                    }
                );

                // The "c" format string selects how the parsed expression renders itself.
                parameters.Add(skipLogicExpression.ToString("c"));
            }

            // The default DateFilterType adds nothing; start and end dates are written only for
            // Custom, in yyyyMMdd form, and each one only when it has a value.
            if (filter.DateFilterType != default(DateFilterType))
            {
                parameters.Add(string.Format("DateFilterType={0}", (int)filter.DateFilterType));

                if (filter.DateFilterType == DateFilterType.Custom)
                {
                    if (filter.StartDateFilter.HasValue)
                    {
                        parameters.Add(string.Format("StartDateFilter={0}", filter.StartDateFilter.Value.ToString("yyyyMMdd")));
                    }

                    if (filter.EndDateFilter.HasValue)
                    {
                        parameters.Add(string.Format("EndDateFilter={0}", filter.EndDateFilter.Value.ToString("yyyyMMdd")));
                    }
                }
            }
            return string.Join("_", parameters);
        }

        /// <summary>
        /// Throws ApplicationException on the first condition with no variable name, numbered by
        /// its Index, and then parses the syntax only to check that it resolves; the parsed result
        /// is discarded.
        /// </summary>
        public static void Validate(FilterDTO filter)
        {
            var conditions = GetFilterConditions(filter);
            var invalidCondition = conditions.FirstOrDefault(c => string.IsNullOrEmpty(c.VariableToEvaluateName));
            if (invalidCondition != null)
            {
                throw new ApplicationException(string.Format(ErrorMessages.LogicVariable, Labels.Filter, "#" + invalidCondition.Index));
            }

            // With no conditions the parse still runs, so any position in the syntax then fails as
            // out of range.
            NormalSkipLogicParser.Parse(
                filter.ResponsesFilter.Syntax,
                delegate (int position)
                {
                    if (position > 0 && position <= conditions.Length)
                    {
                        // Any exception from building a condition, for example from a value that
                        // does not fit the variable's data type, is replaced by a single generic
                        // syntax error message.
                        try
                        {
                            return new EvaluatableSkipLogicCondition(
                                    position,
                                    conditions[position - 1].VariableName,
                                    conditions[position - 1].Operator,
                                    conditions[position - 1].Value,
                                    conditions[position - 1].VariableToEvaluate.DataTypeEnum);
                        }
                        catch (Exception)
                        {
                            throw new ApplicationException(ErrorMessages.InvalidCustomSyntax);
                        }
                    }

                    // Reached for positions of 0, negative or past the last condition, e.g. "3"
                    // when only two conditions exist.
                    throw new ApplicationException(ErrorMessages.InvalidPositionInCustomSyntax);
                }
            );
        }

        /// <summary>
        /// These overloads only supply defaults (no alias, no table prefix, no historic table) and
        /// forward to the full ToSql.
        /// </summary>
        public static string ToSql(FilterDTO filter, TimeZoneInfo timeZone)
        {
            return ToSql(filter, string.Empty, false, timeZone);
        }

        public static string ToSql(FilterDTO filter, bool useHistoricTable, TimeZoneInfo timeZone)
        {
            return ToSql(filter, string.Empty, useHistoricTable, timeZone);
        }

        public static string ToSql(FilterDTO filter, string respondentTableAlias, bool useHistoricTable, TimeZoneInfo timeZone)
        {
            return ToSql(filter, respondentTableAlias, string.Empty, useHistoricTable, timeZone);
        }

        public static string ToSql(FilterDTO filter, string respondentTableAlias, string surveyTablesPrefix, TimeZoneInfo timeZone)
        {
            return ToSql(filter, respondentTableAlias, surveyTablesPrefix, false, timeZone);
        }

        /// <summary>
        /// Returns an empty string for a null filter; otherwise it validates, collects the status,
        /// date and response predicates, drops blank ones and wraps the rest in one parenthesised
        /// AND, e.g. "((Respondent.ResDisposition = 2) AND (...))".
        /// </summary>
        public static string ToSql(FilterDTO filter, string respondentTableAlias, string surveyTablesPrefix, bool useHistoricTable, TimeZoneInfo timeZone)
        {
            var filterParameters = string.Empty;

            if (filter != null)
            {
                var parameters = new List<string>();

                // Validate runs before parsing so that bad positions raise its messages; the
                // delegate below does no bounds check of its own.
                Validate(filter);

                if (filter.InterviewStatus != InterviewStatus.All)
                {
                    // Interview status is compared by its byte value against ResDisposition,
                    // defaulting the table name to Respondent when no alias is given.
                    parameters.Add(string.Format("({0}.ResDisposition = {1})", !string.IsNullOrEmpty(respondentTableAlias) ? respondentTableAlias : "Respondent", (byte)filter.InterviewStatus));
                }

                if (filter.DateFilterType != default(DateFilterType))
                {
                    parameters.Add(GenerateDateCondition(filter, respondentTableAlias, useHistoricTable, timeZone));
                }

                var conditions = GetFilterConditions(filter);
                // Unlike ToString and Validate, the syntax here comes from GetFilterSyntax, so
                // non-syntax condition types use a generated chain of positions.
                var skipLogicExpression = NormalSkipLogicParser.Parse(
                    GetFilterSyntax(filter.ResponsesFilter),
                    delegate (int position)
                    {
                        return new EvaluatableSkipLogicCondition(
                            position,
                            conditions[position - 1].VariableName,
                            conditions[position - 1].Operator,
                            conditions[position - 1].Value,
                            conditions[position - 1].VariableToEvaluate.DataTypeEnum
                        );
                    }
                );

                // When the expression yields an empty string, the whitespace filter below removes
                // it from the AND list.
                parameters.Add(GenerateSkipLogicSql(skipLogicExpression, respondentTableAlias, surveyTablesPrefix));

                filterParameters = string.Join(" AND ", parameters.Where(x => !string.IsNullOrWhiteSpace(x)));
                filterParameters = !string.IsNullOrEmpty(filterParameters) ? $"({filterParameters})" : string.Empty;
            }

            return filterParameters;
        }

        #region Private methods

        /// <summary>
        /// For the Syntax condition type the stored text is used as is; otherwise the condition
        /// indexes are sorted and joined with the uppercased operator name, so indexes 3, 1, 2
        /// under an operator named Or give "1 OR 2 OR 3". No conditions give an empty string.
        /// </summary>
        private static string GetFilterSyntax(FilterDefinitionDTO filterDefinition)
        {
            if (filterDefinition.ConditionOperator == ConditionType.Syntax)
            {
                return filterDefinition.Syntax ?? string.Empty;
            }

            return string.Join(
                $" {filterDefinition.ConditionOperator.ToString().ToUpper()} ",
                (filterDefinition.Conditions ?? Enumerable.Empty<FilterConditionDTO>())
                .OrderBy(condition => condition.Index)
                .Select(condition => condition.Index.ToString()));
        }

        /// <summary>
        /// Recursively walks the parsed tree: logical nodes become a parenthesised OR or AND of
        /// their two sides, leaf conditions become EXISTS subqueries, and any other node type
        /// yields an empty string.
        /// </summary>
        private static string GenerateSkipLogicSql(IEvaluatableSkipLogicExpression expression, string respondentTableAlias, string surveyTablesPrefix)
        {
            if (expression is SkipLogicConditionalLogicalExpression)
            {
                var conditionalExpression = (SkipLogicConditionalLogicalExpression)expression;
                return $"({GenerateSkipLogicSql(conditionalExpression.LeftExpression, respondentTableAlias, surveyTablesPrefix)} {(conditionalExpression.ConditionType == ConditionType.Or ? "OR" : "AND")} {GenerateSkipLogicSql(conditionalExpression.RightExpression, respondentTableAlias, surveyTablesPrefix)})";
            }
            else if (expression is EvaluatableSkipLogicCondition)
            {
                var conditionExpression = (EvaluatableSkipLogicCondition)expression;
                if(conditionExpression.Operator == OperatorType.DoesNotContain)
                {
                    // Combined as NOT(A OR B) where A is NOT EXISTS a non-blank response, so the
                    // result holds only when the respondent has a non-blank response for the
                    // variable and no response row containing the value.
                    return $"NOT ({GenerateExists(respondentTableAlias, surveyTablesPrefix, conditionExpression.VariableName, OperatorType.NotAnswered, null, null)} OR {GenerateExists(respondentTableAlias, surveyTablesPrefix, conditionExpression.VariableName, OperatorType.Contains, conditionExpression.ComparedValue)})";
                }
                else if(conditionExpression.Operator == OperatorType.DifferentThan)
                {
                    // Same shape as the DoesNotContain case: it holds only when a non-blank
                    // response exists and no response row equals the compared value.
                    return $"NOT ({GenerateExists(respondentTableAlias, surveyTablesPrefix, conditionExpression.VariableName, OperatorType.NotAnswered, null, null)} OR {GenerateExists(respondentTableAlias, surveyTablesPrefix, conditionExpression.VariableName, OperatorType.Equals, conditionExpression.ComparedValue)})";
                }

                return GenerateExists(respondentTableAlias, surveyTablesPrefix, conditionExpression.VariableName, conditionExpression.Operator, conditionExpression.ComparedValue);
            }

            return string.Empty;
        }

        /// <summary>
        /// Builds an EXISTS subquery on the prefixed Response table, matched to the respondent row
        /// by RpsRespondent and to the variable by RpsQuestion. The NOT prefix comes from
        /// doNotExists when given, otherwise it is added only for NotAnswered.
        /// </summary>
        private static string GenerateExists(string respondentTableAlias, string surveyTablesPrefix, string variableName, OperatorType op, string comparedValue, bool? doNotExists = null)
        {
            var condition = GeneratePartialCondition(op, comparedValue);
            // Single quotes are doubled so the name stays inside its SQL string literal.
            var escapedVariableName = (variableName ?? string.Empty).Replace("'", "''");
            return $"{((doNotExists ?? op == OperatorType.NotAnswered) ? "NOT" : "")} EXISTS (SELECT NULL FROM {surveyTablesPrefix}Response AS slr WHERE slr.RpsRespondent = {(string.IsNullOrWhiteSpace(respondentTableAlias) ? "Respondent" : respondentTableAlias)}.ResRespondent AND slr.RpsQuestion = '{escapedVariableName}' AND {condition})";
        }

        private static string GeneratePartialCondition(OperatorType op, string comparedValue)
        {
            // The compared value is trimmed and has single quotes doubled before it is embedded in
            // any literal below; null is treated as empty.
            comparedValue = (comparedValue ?? string.Empty).Trim().Replace("'", "''");

            switch (op)
            {
                case OperatorType.Contains:
                    {
                        // CHARINDEX returns 0 when the value does not occur, so a non-zero result
                        // means the response contains it.
                        return $"CHARINDEX('{comparedValue}', slr.RpsContent) != 0";
                    }
                case OperatorType.DoesNotContain:
                    {
                        return $"CHARINDEX('{comparedValue}', slr.RpsContent) == 0";
                    }
                case OperatorType.Equals:
                    {
                        return $"slr.RpsContent = '{comparedValue}'";
                    }
                case OperatorType.DifferentThan:
                    {
                        return $"slr.RpsContent != '{comparedValue}'";
                    }
                case OperatorType.MoreThan:
                case OperatorType.MoreThanOrEqual:
                case OperatorType.LessThan:
                case OperatorType.LessThanOrEqual:
                    {
                        decimal numericValue;
                        var isValidNumericValue= decimal.TryParse(comparedValue, out numericValue);
                        // Only responses that ISNUMERIC accepts and that contain nothing but
                        // digits, dots and minus signs are cast to FLOAT; anything else becomes
                        // null, and the compared value is written as null when it does not parse
                        // as a decimal, so the comparison is then not true. GetSQLOperator
                        // supplies the comparison symbol for op.
                        return $"CASE WHEN ISNUMERIC(LTRIM(RTRIM({"slr.RpsContent"})))=1 AND LTRIM(RTRIM({"slr.RpsContent"})) NOT LIKE '%[^0123456789.-]%' THEN CAST(LTRIM(RTRIM({"slr.RpsContent"})) AS FLOAT) ELSE null END {op.GetSQLOperator()} {(isValidNumericValue ? numericValue.ToString() : "null")}";
                    }
                case OperatorType.Answered:
                    {
                        // ISNULL maps a null response to an empty string so both null and empty
                        // count as blank.
                        return $"ISNULL(slr.RpsContent, '') != ''";
                    }
                case OperatorType.NotAnswered:
                    {
                        // Produces the same non-blank test as Answered; the negation for
                        // NotAnswered comes from the NOT EXISTS added in GenerateExists.
                        return $"ISNULL(slr.RpsContent, '') != ''";
                    }
                case OperatorType.MatchPattern:
                    {
                        // The compared value is used directly as a LIKE pattern, so its % and _
                        // characters act as wildcards.
                        return $"slr.RpsContent LIKE '{comparedValue}'";
                    }
                case OperatorType.NotMatchPattern:
                    {
                        return $"slr.RpsContent NOT LIKE '{comparedValue}'";
                    }
                default:
                    {
                        // Operators not listed fall back to an always-true predicate, so the
                        // EXISTS only checks that a response row for the variable exists.
                        return "1 = 1";
                    }
            }
        }

        /// <summary>
        /// Works out a local date range in the given zone, converts both ends to UTC and returns a
        /// BETWEEN, a one-sided comparison, or an empty string when neither end is bounded. Types
        /// not handled by the switch, such as Custom, keep the filter's own dates.
        /// </summary>
        private static string GenerateDateCondition(FilterDTO filter, string respondentTableAlias, bool useHistoricTable, TimeZoneInfo timeZone)
        {
            var result = string.Empty;

            // The current UTC time is moved into the target zone and cut to its date; Kind is set
            // to Unspecified because ConvertTimeToUtc with a source zone rejects values whose Kind
            // does not match that zone.
            var now = DateTime.SpecifyKind(TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, timeZone).Date, DateTimeKind.Unspecified);
            var startDate = filter.StartDateFilter.HasValue ? DateTime.SpecifyKind(filter.StartDateFilter.Value, DateTimeKind.Unspecified) : DateTime.MinValue;
            // The end date is pushed to the last millisecond of its day, so an end of 5 March
            // covers the whole of 5 March up to 23:59:59.999.
            var endDate = filter.EndDateFilter.HasValue
                ? DateTime.SpecifyKind(filter.EndDateFilter.Value, DateTimeKind.Unspecified).AddDays(1d).AddMilliseconds(-1d)
                : DateTime.MaxValue;

            switch (filter.DateFilterType)
            {
                case DateFilterType.Today:
                    {
                        startDate = now;
                        endDate = now.AddDays(1d).AddMilliseconds(-1d);
                        break;
                    }
                case DateFilterType.Yesterday:
                    {
                        startDate = now.AddDays(-1d);
                        endDate = now.AddMilliseconds(-1d);
                        break;
                    }
                case DateFilterType.CurrentWeek:
                    {
                        // Steps back to Monday: a Wednesday (3) gives (3+6)%7 = 2 days back, and a
                        // Sunday (0) gives 6 days back to the previous Monday.
                        startDate = now.AddDays(-(((int)now.DayOfWeek + 6) % 7)); // because (int)DayOfWeek is zero based: Sunday=0
                        endDate = startDate.AddDays(7d).AddMilliseconds(-1d);
                        break;
                    }
                case DateFilterType.CurrentMonth:
                    {
                        startDate = new DateTime(now.Year, now.Month, 1, 0, 0, 0, DateTimeKind.Unspecified);
                        // AddMonths(1) from the first of the month, less 1 ms, gives the month's
                        // last moment, e.g. 29 February 23:59:59.999 in a leap year.
                        endDate = startDate.AddMonths(1).AddMilliseconds(-1d);
                        break;
                    }
            }

            // convert start and end dates to UTC before using them in Sql query
            string utcStartDateString = null;
            string utcEndDateString = null;
            // MinValue and MaxValue mark an open end and are left unconverted, which also keeps
            // them out of the SQL.
            if (startDate != DateTime.MinValue)
            {
                startDate = TimeZoneInfo.ConvertTimeToUtc(startDate, timeZone);
                // The format drops milliseconds, so an end at 23:59:59.999 is written as 23:59:59
                // and the inclusive BETWEEN leaves out the final sub-second.
                utcStartDateString = startDate.ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture);
            }
            if (endDate != DateTime.MaxValue)
            {
                endDate = TimeZoneInfo.ConvertTimeToUtc(endDate, timeZone);
                utcEndDateString = endDate.ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture);
            }

            // The historic table column is used as is, without the alias; otherwise the alias,
            // when given, is prefixed with a dot to ResLastCallDate.
            var lastCallDateColumnName = useHistoricTable ? "Historic.HisCallDate" : $"{respondentTableAlias}{(!string.IsNullOrEmpty(respondentTableAlias) ? "." : "")}ResLastCallDate";

            if (!string.IsNullOrWhiteSpace(utcStartDateString)
                && !string.IsNullOrWhiteSpace(utcEndDateString))
            {
                result = $"({lastCallDateColumnName} BETWEEN '{utcStartDateString}' AND '{utcEndDateString}')";
            }
            else if (!string.IsNullOrWhiteSpace(utcStartDateString))
            {
                result = $"({lastCallDateColumnName} >= '{utcStartDateString}')";
            }
            else if (!string.IsNullOrWhiteSpace(utcEndDateString))
            {
                result = $"({lastCallDateColumnName} <= '{utcEndDateString}')";
            }

            return result;
        }

        #endregion

        #region Helper methods

        /// <summary>
        /// Reads SkipLogicConditions rather than Conditions, keeps only FilterConditionDTO items
        /// and returns an empty array when the definition or its list is null, so callers can index
        /// by position without null checks.
        /// </summary>
        private static FilterConditionDTO[] GetFilterConditions(FilterDTO filter)
        {
            return (filter.ResponsesFilter != null && filter.ResponsesFilter.SkipLogicConditions != null
                        ? filter.ResponsesFilter.SkipLogicConditions.OfType<FilterConditionDTO>()
                        : Enumerable.Empty<FilterConditionDTO>()).ToArray();
        }

        #endregion
    }
}
