/*
 * Holds a report filter made of an interview status, a date range and numbered response conditions
 * joined by AND, OR or custom syntax, built from a stored configuration record or from an API DTO.
 * GenerateSql validates first, then joins the status, date and response parts with AND. The
 * response conditions are parsed by NormalSkipLogicParser from ResponseFilterSyntax, whose numbers
 * refer to conditions by 1-based array index. The parsed tree is turned recursively into
 * correlated EXISTS subqueries against the Response table. Date bounds are computed in the session
 * time zone and converted to UTC before formatting.
 */
#region Using Statements

using Lorvelin.Model.ClientReportingDatabase;
using Evsano.API.Analyze.DTO;
using Evsano.API.Enums;
using Evsano.API.Exceptions;
using Evsano.Data.Reports;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Script.Serialization;
using Torrira.StateManagement;
using Torrira.SurveyEngine.Parser;

#endregion

namespace Evsano.Data.Reports
{
    /// <summary>
    /// Filter entity used for reporting
    /// </summary>
    public class ReportFilter
    {
        #region ctors
        /// <summary>
        /// Defaults give an unfiltered state: AND, no conditions, no date filter and all statuses.
        /// The empty sequence keeps the ResponseFilterType getter's Count() from meeting null.
        /// </summary>
        public ReportFilter()
        {
            ResponseFilterType = ConditionType.And;
            ResponseFilterConditions = Enumerable.Empty<FilterCondition>();
            DateFilterType = API.Analyze.Enums.DateFilterType.None;
            InterviewStatus = API.Analyze.Enums.InterviewStatus.All;
        }

        /// <summary>
        /// The nullable byte columns fall back to And and to the enum values numbered 0 when null.
        /// A null record leaves the defaults in place.
        /// </summary>
        public ReportFilter(ReportConfigurationFilter filter) : this()
        {
            if (filter != null)
            {
                ResponseFilterType = (ConditionType)(filter.ResponseFilterType ?? (byte)ConditionType.And);
                ResponseFilterSyntax = filter.ResponseFilterSyntax;
                ResponseFilterConditions = filter.ResponseFilterConditions.Select(x => new FilterCondition(x)).ToArray();
                DateFilterType = (API.Analyze.Enums.DateFilterType)(filter.DateFilterType ?? 0);
                StartDateFilter = filter.StartDateFilter;
                EndDateFilter = filter.EndDateFilter;
                InterviewStatus = (API.Analyze.Enums.InterviewStatus)(filter.InterviewStatus ?? 0);
            }
        }

        public ReportFilter(FilterDTO dto) : this()
        {
            if (dto != null)
            {
                // A missing ResponsesFilter or Conditions list keeps the defaults set by the
                // parameterless constructor.
                if(dto.ResponsesFilter != null)
                {
                    ResponseFilterType = (ConditionType)dto.ResponsesFilter.ConditionType;
                    ResponseFilterSyntax = dto.ResponsesFilter.Syntax;
                    if (dto.ResponsesFilter.Conditions != null)
                    {
                        ResponseFilterConditions = dto.ResponsesFilter.Conditions.Select(x => new FilterCondition(x)).ToArray();
                    }
                }

                DateFilterType = dto.DateFilterType;
                StartDateFilter = dto.StartDateFilter;
                EndDateFilter = dto.EndDateFilter;
                InterviewStatus = dto.InterviewStatus;
            }
        }


        #endregion

        #region Properties

        /// <summary>
        /// The response type
        /// </summary>
        public ConditionType ResponseFilterType
        {
            // filterType keeps the raw value, while Custom is reported as And whenever there are
            // zero or one conditions. This is recomputed on each read, so setting the type before
            // the conditions, as the constructors do, gives the same result.
            get
            {
                if (filterType == ConditionType.Custom && ResponseFilterConditions.Count() <= 1)
                {
                    return ConditionType.And;
                }
                return filterType;
            }
            set
            {
                filterType = value;
            }
        }

        /// <summary>
        /// The formatted text of the condition
        /// </summary>
        public string ResponseFilterSyntax
        {
            get
            {
                // Only Custom uses the stored text. For And and Or the syntax is rebuilt from the
                // conditions on every read and the set value is ignored. Example: Or with
                // conditions at positions 3, 1 and 2 gives "1 OR 2 OR 3"; no conditions gives an
                // empty string.
                if (ResponseFilterType == ConditionType.Custom)
                {
                    return syntax ?? string.Empty;
                }
                else
                {
                    return string.Join(" " + ResponseFilterType.ToString().ToUpper() + " ", (ResponseFilterConditions ?? Enumerable.Empty<FilterCondition>()).OrderBy(condition => condition.Position).Select(condition => condition.Position.ToString()));
                }

            }
            set
            {
                syntax = value;
            }
        }

        /// <summary>
        /// Conditions
        /// </summary>
        public IEnumerable<FilterCondition> ResponseFilterConditions { get; set; }

        /// <summary>
        /// Date filter type
        /// </summary>
        public API.Analyze.Enums.DateFilterType DateFilterType { get; set; }

        /// <summary>
        /// Start date
        /// </summary>
        public DateTime? StartDateFilter { get; set; }

        /// <summary>
        /// End date
        /// </summary>
        public DateTime? EndDateFilter { get; set; }

        /// <summary>
        /// Interview status
        /// </summary>
        public API.Analyze.Enums.InterviewStatus InterviewStatus { get; set; }
        #endregion

        #region Methods

        /// <summary>
        /// Builds an underscore-joined description: the interview status, then the parsed response
        /// expression rendered with ToString("c") when conditions exist, then the date filter type
        /// as a number, with yyyyMMdd start and end dates added only for Custom.
        /// </summary>
        public override string ToString()
        {
            var info = new List<string>();

            var conditions = (ResponseFilterConditions ?? Enumerable.Empty<FilterCondition>()).ToArray();

            info.Add(String.Format("InterviewStatus={0}", InterviewStatus));

            //generate SQL for response filter
            if (conditions != null && conditions.Count() > 0)
            {
                // A number n in the syntax resolves to the nth element of the array as stored, not
                // to a condition's Position property. Numbers outside 1..count become
                // EmptyCondition here instead of throwing as they do in Validate.
                info.Add(NormalSkipLogicParser.Parse(this.ResponseFilterSyntax
                                 , (position) =>
                                 {
                                     if (position > 0 && position <= conditions.Length)
                                     {
                                         return new EvaluatableSkipLogicCondition(position, conditions[position - 1].VariableName, conditions[position - 1].Operator, conditions[position - 1].Value, Evsano.API.Enums.VariableDataType.Number);
                                     }
                                     return EvaluatableSkipLogicCondition.EmptyCondition;
                                 }).ToString("c"));

            }

            //generate SQL for date filter
            if (DateFilterType != API.Analyze.Enums.DateFilterType.None)
            {
                info.Add($"DateFilterType={(int)DateFilterType}");
                if (DateFilterType == API.Analyze.Enums.DateFilterType.Custom)
                {
                    if (StartDateFilter.HasValue)
                    {
                        info.Add($"StartDateFilter={StartDateFilter.Value.ToString("yyyyMMdd")}");
                    }

                    if (EndDateFilter.HasValue)
                    {
                        info.Add($"EndDateFilter={EndDateFilter.Value.ToString("yyyyMMdd")}");
                    }
                }

            }

           
            return string.Join("_", info);
        }

        /// <summary>
        /// Validates the condition
        /// </summary>
        /// <exception cref="TorriraTranslatableException">##ErrorMessage_VariableIsRequired##;##ErrorMessage_InvalidPositionInCustomSyntax##</exception>
        public void Validate()
        {
            var conditions = (ResponseFilterConditions ?? Enumerable.Empty<FilterCondition>()).ToArray();

            // Every condition must name a variable, and this is checked before the syntax is
            // parsed.
            if (conditions.Any(c => string.IsNullOrEmpty(c.VariableName)))
            {
                throw new TorriraTranslatableException("##ErrorMessage_VariableIsRequired##");
            }

            // Parsing runs only for its checks, and the parsed result is discarded. Any number in
            // the syntax outside 1..count throws InvalidPositionInCustomSyntax.
            NormalSkipLogicParser.Parse(this.ResponseFilterSyntax
                                 , (position) =>
                                 {
                                     if (position > 0 && position <= conditions.Length)
                                     {
                                         return new EvaluatableSkipLogicCondition(position, conditions[position - 1].VariableName, conditions[position - 1].Operator, conditions[position - 1].Value, Evsano.API.Enums.VariableDataType.Number);
                                     }
                                     throw new TorriraTranslatableException("##ErrorMessage_InvalidPositionInCustomSyntax##");
                                 });
        }

        /// <summary>
        /// Generate the SQL condition
        /// </summary>
        /// <returns>The filter condition</returns>
        /// <exception cref="TorriraTranslatableException">##ErrorMessage_VariableIsRequired##;##ErrorMessage_InvalidPositionInCustomSyntax##</exception>
        public string GenerateSql()
        {
            return GenerateSql(string.Empty);
        }

        /// <summary>
        /// Generate the SQL condition
        /// </summary>
        /// <param name="respondentTableAlias">The table alias for the respondent table</param>
        /// <returns>The filter condition</returns>
        /// <exception cref="TorriraTranslatableException">##ErrorMessage_VariableIsRequired##;##ErrorMessage_InvalidPositionInCustomSyntax##</exception>
        public string GenerateSql(string respondentTableAlias)
        {
            return GenerateSql(respondentTableAlias, string.Empty);
        }

        /// <summary>
        /// Generate the SQL condition
        /// </summary>
        /// <param name="respondentTableAlias">The table alias for the respondent table</param>
        /// <param name="surveyTablesPrefix">The table prefix for the respondent tables</param>
        /// <returns></returns>
        /// <exception cref="TorriraTranslatableException">##ErrorMessage_VariableIsRequired##;##ErrorMessage_InvalidPositionInCustomSyntax##</exception>
        public string GenerateSql(string respondentTableAlias, string surveyTablesPrefix)
        {
            var conditions = new List<string>();

            try
            {
                // Any validation failure makes the whole filter produce an empty string, so the
                // status and date parts are dropped too, not only the response part.
                Validate();
            }
            catch (TorriraTranslatableException)
            {
                return string.Empty;
            }

            // All adds nothing; any other status compares ResDisposition with the enum's byte
            // value.
            if (InterviewStatus != API.Analyze.Enums.InterviewStatus.All)
            {
                conditions.Add($"(Respondent.ResDisposition = {(byte)InterviewStatus})");
            }

            //generate SQL for date filter
            if (DateFilterType != API.Analyze.Enums.DateFilterType.None)
            {
                conditions.Add(GenerateDateCondition(respondentTableAlias));
            }

            // The parser lambda below needs no bounds check because Validate has already proved
            // that every number in the syntax lies in 1..count.
            var conditionsArray = (ResponseFilterConditions ?? Enumerable.Empty<FilterCondition>()).ToArray();

            //generate SQL for response filter
            IEvaluatableSkipLogicExpression expression = NormalSkipLogicParser.Parse(this.ResponseFilterSyntax
                                 , (position) => new EvaluatableSkipLogicCondition(position, conditionsArray[position - 1].VariableName, conditionsArray[position - 1].Operator, conditionsArray[position - 1].Value, Evsano.API.Enums.VariableDataType.Number));

            conditions.Add(GenerateSkipLogicSql(expression, respondentTableAlias, surveyTablesPrefix));

            // Blank parts, such as a missing date condition or an empty response expression, are
            // dropped before joining. Example: a status filter plus a date range gives
            // "((Respondent.ResDisposition = n) AND (ResLastCallDate BETWEEN ...) AND ...)".
            var queryCondition = string.Join(" AND ", conditions.Where(x => !string.IsNullOrWhiteSpace(x)));

            if (string.IsNullOrEmpty(queryCondition))
            {
                return string.Empty;
            }
            else
            {
                return "(" + queryCondition + ")";
            }
        }
    
        /// <summary>
        /// Generates a skip logic expression in SQL
        /// </summary>
        /// <param name="expression">The expression to translate in SQL</param>
        /// <param name="respondentTableAlias">The table to use</param>
        /// <param name="surveyTablesPrefix">The prefix for the survey table</param>
        /// <returns>The SQL code</returns>
        private string GenerateSkipLogicSql(IEvaluatableSkipLogicExpression expression, string respondentTableAlias, string surveyTablesPrefix)
        {
            // Walks the parsed tree. Logical nodes become a parenthesised left and right joined by
            // OR, or by AND for any other condition type. Leaves become EXISTS subqueries, and any
            // other node type yields an empty string. Example: "1 OR 2" gives "(EXISTS (...) OR
            // EXISTS (...))".
            if (expression is SkipLogicConditionalLogicalExpression)
            {
                //skip logic expression
                var logicalGroup = (SkipLogicConditionalLogicalExpression)expression;
                return String.Format("({0} {1} {2})"
                    , GenerateSkipLogicSql(logicalGroup.LeftExpression, respondentTableAlias, surveyTablesPrefix)
                    , (logicalGroup.ConditionType == ConditionType.Or ? "OR" : "AND")
                    , GenerateSkipLogicSql(logicalGroup.RightExpression, respondentTableAlias, surveyTablesPrefix));
            }
            else if (expression is EvaluatableSkipLogicCondition)
            {
                var condition = (EvaluatableSkipLogicCondition)expression;

                // DoesNotContain becomes NOT (no non-empty answer OR some answer contains the
                // value). The respondent must have answered and no answer may contain the value,
                // so respondents without an answer do not match.
                if (condition.Operator == API.Enums.OperatorType.DoesNotContain)
                {
                    return $"NOT ({GenerateExists(respondentTableAlias, surveyTablesPrefix, condition.VariableName, API.Enums.OperatorType.Empty, null)} OR {GenerateExists(respondentTableAlias, surveyTablesPrefix, condition.VariableName, API.Enums.OperatorType.Contains, condition.ComparedValue)})";
                }
                else if (condition.Operator == API.Enums.OperatorType.DifferentThan)
                {
                    // DifferentThan follows the same pattern with equality: the respondent
                    // answered and no answer equals the value.
                    return $"NOT ({GenerateExists(respondentTableAlias, surveyTablesPrefix, condition.VariableName, API.Enums.OperatorType.Empty, null)} OR {GenerateExists(respondentTableAlias, surveyTablesPrefix, condition.VariableName, API.Enums.OperatorType.Equals, condition.ComparedValue)})";
                }
                else
                {
                    return GenerateExists(respondentTableAlias, surveyTablesPrefix, condition.VariableName, condition.Operator, condition.ComparedValue);
                }
            }
            else
            {
                return String.Empty;
            }

        }

        private string GenerateExists(string respondentTableAlias, string surveyTablesPrefix, string variableName, API.Enums.OperatorType op, string comparedValue, bool? doNotExists = null)
        {
            // Builds one correlated EXISTS subquery over {prefix}Response, matched on respondent
            // and question. NOT is prepended when doNotExists says so, or by default when the
            // operator is Empty. The alias defaults to Respondent and quotes in the variable name
            // are doubled. Example: Q1 Equals 5 gives " EXISTS (SELECT NULL FROM Response AS slr
            // WHERE slr.RpsRespondent = Respondent.ResRespondent AND slr.RpsQuestion = 'Q1' AND
            // slr.RpsContent = '5')".
            string condition = GeneratePartialCondition(op, comparedValue);

            return String.Format("{0} EXISTS (SELECT NULL FROM {1}Response AS slr WHERE slr.RpsRespondent = {2}.ResRespondent AND slr.RpsQuestion = '{3}' AND {4})"
                , ((doNotExists ?? op == API.Enums.OperatorType.Empty) ? "NOT" : ""), surveyTablesPrefix, string.IsNullOrWhiteSpace(respondentTableAlias) ? "Respondent" : respondentTableAlias, (variableName ?? String.Empty).Replace("'", "''"), condition);
        }

        private string GeneratePartialCondition(API.Enums.OperatorType op, string comparedValue)
        {
            // The compared value is trimmed and its single quotes are doubled so it can sit inside
            // a SQL string literal; null becomes empty.
            comparedValue = (comparedValue ?? String.Empty).Trim().Replace("'", "''");

            switch (op)
            {
                // CHARINDEX returns 0 when the text is absent, so a non-zero result means the
                // answer contains the value.
                case API.Enums.OperatorType.Contains:
                    return String.Format("CHARINDEX('{0}', slr.RpsContent) != 0", comparedValue);
                case API.Enums.OperatorType.DoesNotContain:
                    return String.Format("CHARINDEX('{0}', slr.RpsContent) == 0", comparedValue);
                case API.Enums.OperatorType.Equals:
                    return String.Format("slr.RpsContent = '{0}'", comparedValue);
                case API.Enums.OperatorType.DifferentThan:
                    return String.Format("slr.RpsContent != '{0}'", comparedValue);
                // The answer is cast to FLOAT only when it is numeric and, after trimming,
                // consists only of digits, dots and minus signs. Otherwise the CASE gives null and
                // the comparison is never true. A compared value that does not parse as a decimal
                // is written as null, so no row matches.
                case API.Enums.OperatorType.MoreThan:
                case API.Enums.OperatorType.MoreThanOrEqual:
                case API.Enums.OperatorType.LessThan:
                case API.Enums.OperatorType.LessThanOrEqual:
                    decimal outD;
                    var numberOk = decimal.TryParse(comparedValue, out outD);
                    return String.Format("CASE WHEN ISNUMERIC(LTRIM(RTRIM({0})))=1 AND LTRIM(RTRIM({0})) NOT LIKE '%[^0123456789.-]%' THEN CAST(LTRIM(RTRIM({0})) AS FLOAT) ELSE null END {1} {2}"
                        , "slr.RpsContent", API.Enums.OperatorTypeMethods.GetSQLOperator(op), numberOk ? outD.ToString() : "null");
                // Empty and NotEmpty share the same "answer is non-empty" test. GenerateExists
                // puts NOT before the subquery for Empty, so Empty matches respondents with no
                // non-empty answer to the question.
                case API.Enums.OperatorType.Empty:
                    return String.Format("ISNULL(slr.RpsContent, '') != ''");
                case API.Enums.OperatorType.NotEmpty:
                    return String.Format("ISNULL(slr.RpsContent, '') != ''");
                case API.Enums.OperatorType.Like:
                    return String.Format("slr.RpsContent LIKE '{0}'", comparedValue);
                case API.Enums.OperatorType.NotLike:
                    return String.Format("slr.RpsContent NOT LIKE '{0}'", comparedValue);
                // An unrecognised operator adds a condition that is always true.
                default:
                    return "1 = 1"; 
            }
        }

        private string GenerateDateCondition(string respondentTableAlias)
        {
            var condition = string.Empty;

            // A given alias becomes a qualifier with a trailing dot; without one, ResLastCallDate
            // stays unqualified.
            respondentTableAlias = string.IsNullOrWhiteSpace(respondentTableAlias) ? string.Empty : respondentTableAlias + ".";

            DateTime today = DateTime.Today;
            // DateTime.Today has Local kind. Marking the values Unspecified lets ConvertTimeToUtc
            // treat them as times in the session time zone instead of throwing for a Local time
            // paired with another source zone.
            today = DateTime.SpecifyKind(today, DateTimeKind.Unspecified);
            // MinValue and MaxValue mark a missing bound. A custom end date is moved to the last
            // millisecond of that day so the whole day is included.
            DateTime startDate = StartDateFilter.HasValue ? DateTime.SpecifyKind(StartDateFilter.Value, DateTimeKind.Unspecified) : DateTime.MinValue;
            DateTime endDate = EndDateFilter.HasValue ? DateTime.SpecifyKind(EndDateFilter.Value.AddDays(1).AddMilliseconds(-1), DateTimeKind.Unspecified) : DateTime.MaxValue;

            // The preset types replace both bounds; Custom and any other type keep the bounds
            // taken from StartDateFilter and EndDateFilter.
            switch (DateFilterType)
            {
                case API.Analyze.Enums.DateFilterType.Today:
                    startDate = today;
                    endDate = today.AddDays(1).AddMilliseconds(-1);
                    break;
                case API.Analyze.Enums.DateFilterType.Yesterday:
                    startDate = today.AddDays(-1);
                    endDate = today.AddMilliseconds(-1);
                    break;
                case API.Analyze.Enums.DateFilterType.CurrentWeek:
                    // Weeks start on Monday. DayOfWeek counts Sunday as 0, so Wednesday (3) steps
                    // back (3+6)%7 = 2 days and Sunday (0) steps back 6.
                    startDate = today.AddDays(-(((int)today.DayOfWeek + 6) % 7));
                    endDate = startDate.AddDays(7).AddMilliseconds(-1);
                    break;
                case API.Analyze.Enums.DateFilterType.CurrentMonth:
                    startDate = new DateTime(today.Year, today.Month, 1, 0, 0, 0, DateTimeKind.Unspecified);
                    endDate = startDate.AddMonths(1).AddMilliseconds(-1);
                    break;
                default:
                    break;
            }

            string formattedStartDate = null;
            string formattedEndDate = null;

            // The sentinel checks skip conversion for missing bounds, so MinValue and MaxValue are
            // never shifted by a time-zone offset.
            if (startDate != DateTime.MinValue)
            {
                startDate = TimeZoneInfo.ConvertTimeToUtc(startDate, SessionInformation.TimeZone);
                // The format has no milliseconds, so an end at 23:59:59.999 is written as 23:59:59
                // after conversion. BETWEEN includes both ends.
                formattedStartDate = startDate.ToString("yyyyMMdd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
            }

            if (endDate != DateTime.MaxValue)
            {
                endDate = TimeZoneInfo.ConvertTimeToUtc(endDate, SessionInformation.TimeZone);
                formattedEndDate = endDate.ToString("yyyyMMdd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
            }

            // Both bounds give a BETWEEN and one bound gives a single comparison. No bounds give
            // an empty string, which GenerateSql drops.
            if (!string.IsNullOrWhiteSpace(formattedStartDate) && !string.IsNullOrWhiteSpace(formattedEndDate))
            {
                condition = String.Format("({0}ResLastCallDate BETWEEN '{1}' AND '{2}')", respondentTableAlias, formattedStartDate, formattedEndDate);
            }
            else if (!string.IsNullOrWhiteSpace(formattedStartDate))
            {
                condition = String.Format("({0}ResLastCallDate >= '{1}')", respondentTableAlias, formattedStartDate);
            }
            else if (!string.IsNullOrWhiteSpace(formattedEndDate))
            {
                condition = String.Format("({0}ResLastCallDate <= '{1}')", respondentTableAlias, formattedEndDate);
            }

            return condition;
        }

        private string syntax;
        private ConditionType filterType;
        #endregion
    }
}
