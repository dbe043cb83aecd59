/*
 * Builds survey filter conditions into SQL and evaluates skip-logic condition trees against
 * respondent answers, and wraps a choice between two expression parsers. A SimpleExpressionFilter
 * feeds SimpleExpressionFilterSQLBuilder, whose FilterSyntax text is parsed by
 * NormalSkipLogicParser with a callback that turns each position number into an
 * EvaluatableSkipLogicCondition. GenerateSkipLogicSql walks the resulting tree of
 * SkipLogicConditionalLogicalExpression and condition nodes, and GenerateExists renders each leaf.
 * The same node types also evaluate directly through Evaluate against an
 * IParserRespondentProvider. GenerateSql must run Validate first, because its own parse callback
 * does no range checking.
 */
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;
using Torrira.Diagnostic;
using MISAREN.ExpressionParser;
using uLegacyParser;

namespace Torrira.SurveyEngine.Parser
{
    /// <summary>
    /// Extension methods that trace the outcome of a parse through Logger, optionally tagged with
    /// an id.
    /// </summary>
    public static class ParserExpressionExtensions
    {
        public static void Log(this ParserExpression expression, string syntax)
        {
            Log(expression, null, syntax);
        }

        /// <summary>
        /// The public overload takes (syntax, id) but forwards them as (id, syntax) to the private
        /// overload.
        /// </summary>
        public static void Log(this ParserExpression expression, string syntax, int id)
        {
            Log(expression, id, syntax);
        }

        /// <summary>
        /// Has three outcomes in order: a null expression and a valid expression each give a Trace
        /// entry and return; only an invalid expression reaches the Error entry with its code,
        /// message and token.
        /// </summary>
        private static void Log(ParserExpression expression, int? id, string syntax)
        {
            if (expression == null)
            {
                Logger.Trace(id, syntax, "Expression is null.");
                return;
            }
            if (expression.IsValid)
            {
                Logger.Trace(id, syntax, "Expression is valid.");
                return;
            }
            Logger.Error(id, syntax, null, $"Expression is invalid. ErrorCode: {expression.GetErrorCode()}. ErrorMessage: {expression.GetErrorMessage()}. ErrorToken: {expression.GetErrorToken()}");
        }
    }


    /// <summary>
    /// Decorator over another IVariableDataProvider that records every name requested through
    /// GetVariable, so callers can see which variables an expression touched after parsing it.
    /// </summary>
    public class ParserVariableExtrator : IVariableDataProvider
    {
        private IVariableDataProvider variableDataProvider;
        /// <summary>
        /// Filled in call order; a name requested twice appears twice because a List keeps
        /// duplicates.
        /// </summary>
        public List<string> Variables { get; private set; }
        public ParserVariableExtrator()
        {
            Variables = new List<string>();
        }
        public ParserVariableExtrator(IVariableDataProvider variableDataProvider)
        {
            this.variableDataProvider = variableDataProvider;
            Variables = new List<string>();
        }
        public string[] GetVariableNames()
        {
            return variableDataProvider.GetVariableNames();
        }
        public IVariable GetVariable(string variableName)
        {
            // The name is recorded before the forwarded lookup, so it stays in Variables even if
            // that lookup throws.
            Variables.Add(variableName);
            return variableDataProvider.GetVariable(variableName);
        }

    }

    /// <summary>
    /// Turns a list of positioned conditions into an SQL predicate made of EXISTS subqueries.
    /// Subclasses supply the table, its value column and the clause that ties a subquery row to a
    /// condition; this class composes the boolean structure and the value comparisons.
    /// </summary>
    public abstract class SimpleExpressionFilterSQLBuilder
    {
        /// <summary>
        /// Subquery prefix (<code>{VariableTableSubQueryPrefix}</code>) for table <code>{VariableTableName}</code>.
        /// </summary>
        public const string VariableTableSubQueryPrefix = "vt";

        /// <summary>
        /// Raw custom syntax; the FilterSyntax getter reads it only when the effective type is
        /// Custom.
        /// </summary>
        private string syntax;
        /// <summary>
        /// Stored type as set; the FilterType getter may report And instead.
        /// </summary>
        private ConditionType filterType;

        protected abstract string VariableFieldName { get; }
        protected abstract string ValueFieldName { get; }
        protected abstract string VariableTableName { get; }
        /// <summary>
        /// Receives the condition's position number (ConditionId) and must return the WHERE clause
        /// that selects that variable's rows in the subquery aliased "vt".
        /// </summary>
        protected abstract string GetVariableTableCondition(int? conditionId);

        /// <summary>
        /// With And and no conditions, FilterSyntax yields an empty string.
        /// </summary>
        public SimpleExpressionFilterSQLBuilder()
        {
            FilterType = ConditionType.And;
            Conditions = Enumerable.Empty<SimpleExpressionFilterCondition>();
        }

        /// <summary>
        /// The filter's condition collection is used directly, not copied.
        /// </summary>
        public SimpleExpressionFilterSQLBuilder(SimpleExpressionFilter filter)
        {
            FilterType = filter.Type;
            FilterSyntax = filter.Syntax;
            Conditions = filter.Conditions;
        }

        public IEnumerable<SimpleExpressionFilterCondition> Conditions { get; set; }

        public ConditionType FilterType
        {
            get
            {
                // A Custom filter with zero or one condition is reported as And, so its custom
                // syntax is ignored and the positions are joined instead.
                if (filterType == ConditionType.Custom && Conditions.Count() <= 1)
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

        public string FilterSyntax
        {
            get
            {
                // Custom mode returns the user syntax verbatim, with null read as empty.
                if (FilterType == ConditionType.Custom)
                {
                    return syntax ?? string.Empty;
                }
                // Sorts by Position and joins with the upper-cased enum name, e.g. positions 2, 1,
                // 3 under Or give "1 OR 2 OR 3"; an empty list gives "".
                return string.Join(" " + FilterType.ToString().ToUpper() + " ", (Conditions ?? Enumerable.Empty<SimpleExpressionFilterCondition>()).OrderBy(condition => condition.Position).Select(condition => condition.Position.ToString()));
            }
            set
            {
                syntax = value;
            }
        }

        /// <summary>
        /// Overridable hook that by default returns the condition's Variable unchanged.
        /// </summary>
        protected virtual string GetVariableSqlValue(SimpleExpressionFilterCondition condition)
        {
            return condition.Variable;
        }

        /// <summary>
        /// Checks that every condition names a variable and that every number in FilterSyntax
        /// points at an existing condition, throwing TorriraTranslatableException otherwise.
        /// </summary>
        public virtual void Validate()
        {
            var conditions = (Conditions ?? Enumerable.Empty<SimpleExpressionFilterCondition>()).ToArray();
            if (conditions.Any(c => string.IsNullOrEmpty(c.Variable)))
            {
                throw new TorriraTranslatableException("##ErrorMessage_VariableIsRequired##");
            }

            // The callback maps syntax number N to the N-th element in collection order, not by
            // the Position property, so conditions are expected to be stored in position order
            // numbered from 1.
            NormalSkipLogicParser.Parse(
                FilterSyntax,
                position =>
                {
                    // Example: with three conditions, "1 AND 4" throws on 4 because only 1 to 3
                    // are accepted.
                    if (position > 0 && position <= conditions.Length)
                    return new EvaluatableSkipLogicCondition(position, conditions[position - 1].Variable, conditions[position - 1].Operator, conditions[position - 1].Value, conditions[position - 1].DataType);
                    throw new TorriraTranslatableException("##ErrorMessage_InvalidPositionInCustomSyntax##");
                });
        }

        /// <summary>
        /// Returns an empty string instead of throwing when validation fails with a
        /// TorriraTranslatableException; other exception types from parsing still propagate.
        /// </summary>
        public string GenerateSql()
        {
            var segments = new List<string>();

            try
            {
                Validate();
            }
            catch (TorriraTranslatableException)
            {
                return string.Empty;
            }

            var conditions = (Conditions ?? Enumerable.Empty<SimpleExpressionFilterCondition>()).ToArray();
            // The callback indexes the array with no bounds check and relies on the Validate call
            // above having checked every position of the same FilterSyntax.
            var expression = NormalSkipLogicParser.Parse(
                FilterSyntax,
                position => new EvaluatableSkipLogicCondition(position, conditions[position - 1].Variable, conditions[position - 1].Operator, conditions[position - 1].Value, conditions[position - 1].DataType));
            segments.Add(GenerateSkipLogicSql(expression));
            // Blank segments are dropped, so a tree that renders to nothing yields "" rather than
            // "()".
            var joinedSegments = string.Join(" AND ", segments.Where(x => !string.IsNullOrWhiteSpace(x)));
            if (string.IsNullOrEmpty(joinedSegments))
            {
                return string.Empty;
            }

            // Example: a single Equals condition gives "( EXISTS (SELECT NULL FROM ... ))".
            return "(" + joinedSegments + ")";
        }

        /// <summary>
        /// Recursively renders logical nodes as "(left AND right)" or "(left OR right)" and leaf
        /// conditions as EXISTS subqueries; any other node type renders as an empty string.
        /// </summary>
        private string GenerateSkipLogicSql(IEvaluatableSkipLogicExpression expression)
        {
            if (expression is SkipLogicConditionalLogicalExpression)
            {
                var logicalExpression = (SkipLogicConditionalLogicalExpression)expression;

                // Only Or produces OR; every other condition type is written as AND.
                return $"({GenerateSkipLogicSql(logicalExpression.LeftExpression)} {(logicalExpression.ConditionType == ConditionType.Or ? "OR" : "AND")} {GenerateSkipLogicSql(logicalExpression.RightExpression)})";
            }

            if (expression is EvaluatableSkipLogicCondition)
            {
                var condition = (EvaluatableSkipLogicCondition)expression;

                // Negative operators become NOT over the positive EXISTS, so they match when no
                // row of the variable contains or equals the value, including when the variable
                // has no rows at all.
                if (condition.Operator == OperatorType.DoesNotContain)
                {
                    return $"NOT ({GenerateExists(condition.ConditionId, condition.VariableName, condition.DataType, OperatorType.Contains, condition.ComparedValue)})";
                }

                if (condition.Operator == OperatorType.DifferentThan)
                {
                    return $"NOT ({GenerateExists(condition.ConditionId, condition.VariableName, condition.DataType, OperatorType.Equals, condition.ComparedValue)})";
                }

                return GenerateExists(condition.ConditionId, condition.VariableName, condition.DataType, condition.Operator, condition.ComparedValue);
            }

            return string.Empty;
        }

        /// <summary>
        /// Set by GenerateExists before the partial condition is built, so overrides called during
        /// that build can read which variable is being rendered.
        /// </summary>
        public string CurrentConditionVariableName { get; set; }

        /// <summary>
        /// The delegate, when given, replaces the default comparison fragment entirely. When
        /// doNotExists is null, NOT is added only for the Empty operator, which turns the shared
        /// "non-blank value exists" fragment into "no non-blank value exists".
        /// </summary>
        protected virtual string GenerateExists(int? conditionId, string variableName, VariableDataType dt, OperatorType op, string comparedValue, bool? doNotExists = null, Func<string> GeneratePartialConditionCustom =null)
        {
            CurrentConditionVariableName = variableName;
            string partialCondition = GeneratePartialConditionCustom!=null? GeneratePartialConditionCustom(): GeneratePartialCondition(op, $"{VariableTableSubQueryPrefix}.{ValueFieldName}", comparedValue);

            // Example: Equals with "5" gives " EXISTS (SELECT NULL FROM <table> AS vt WITH(NOLOCK)
            // WHERE <table condition> AND vt.<value field> = N'5' )", with a leading space when
            // NOT is absent.
            return string.Format("{0} EXISTS (SELECT NULL FROM {2} AS {1} WITH(NOLOCK) WHERE {3} AND {4} )", (doNotExists ?? op == OperatorType.Empty) ? "NOT" : "",
                VariableTableSubQueryPrefix,
                VariableTableName,
                GetVariableTableCondition(conditionId),
                partialCondition);
        }

        /// <summary>
        /// Ordering and equality operators compare the column as a Unicode string literal without
        /// casting and without trimming the value; every other operator is passed to
        /// GeneratePartialCondition.
        /// </summary>
        protected virtual string GeneratePartialConditionNonNumeric(OperatorType op, string valueFieldName, string comparedValue)
        {
            // Doubling single quotes keeps the value inside its N'...' literal, e.g. O'Neil
            // becomes O''Neil.
            comparedValue = (comparedValue ?? string.Empty).Replace("'", "''");

            switch (op)
            {
                case OperatorType.Equals:
                    return $"{valueFieldName} = N'{comparedValue}'";
                case OperatorType.DifferentThan:
                    return $"{valueFieldName} <> N'{comparedValue}'";
                case OperatorType.LessThan:
                    return $"{valueFieldName} < N'{comparedValue}'";
                case OperatorType.LessThanOrEqual:
                    return $"{valueFieldName} <= N'{comparedValue}'";
                case OperatorType.MoreThan:
                    return $"{valueFieldName} > N'{comparedValue}'";
                case OperatorType.MoreThanOrEqual:
                    return $"{valueFieldName} >= N'{comparedValue}'";
            }

            return GeneratePartialCondition(op, valueFieldName, comparedValue); //same as text
        }

        protected virtual string GeneratePartialCondition(OperatorType op, string valueFieldName, string comparedValue)
        {
            // The value is trimmed here, so " abc " is compared as "abc".
            comparedValue = (comparedValue ?? string.Empty).Trim().Replace("'", "''");

            switch (op)
            {
                case OperatorType.Contains:
                    // CHARINDEX returns the 1-based position of the value in the column, or 0 when
                    // it is absent.
                    return $"CHARINDEX(N'{comparedValue}', {valueFieldName}) != 0";
                case OperatorType.DoesNotContain:
                    return $"CHARINDEX(N'{comparedValue}', {valueFieldName}) == 0";
                case OperatorType.Equals:
                    return $"{valueFieldName} = N'{comparedValue}'";
                case OperatorType.DifferentThan:
                    return $"{valueFieldName} <> N'{comparedValue}'";
                case OperatorType.LessThan:
                case OperatorType.MoreThan:
                case OperatorType.LessThanOrEqual:
                case OperatorType.MoreThanOrEqual:
                    // The column is trimmed and cast to FLOAT only when ISNUMERIC accepts it and
                    // it holds nothing but digits, dot and minus; otherwise it becomes null. A
                    // compared value that does not parse as decimal is written as null. In SQL any
                    // comparison with null is not true, so such rows never match.
                    decimal val;
                    bool isNumber = Decimal.TryParse(comparedValue, out val);
                    return $"CASE WHEN ISNUMERIC(LTRIM(RTRIM({valueFieldName})))=1 AND LTRIM(RTRIM({valueFieldName})) NOT LIKE '%[^0123456789.-]%' THEN CAST(LTRIM(RTRIM({valueFieldName})) AS FLOAT) ELSE null END {op.GetSQLOperator()} {(isNumber ? val.ToString() : "null")}";
                // Empty and NotEmpty emit the same fragment; GenerateExists adds NOT for Empty to
                // tell them apart.
                case OperatorType.Empty:
                    return $"ISNULL({valueFieldName}, '') != ''";
                case OperatorType.NotEmpty:
                    return $"ISNULL({valueFieldName}, '') != ''";
                case OperatorType.In:
                    return $"{valueFieldName} IN ({GetValueList(comparedValue)})";
                case OperatorType.NotIn:
                    return $"{valueFieldName} NOT IN ({GetValueList(comparedValue)})";
                case OperatorType.Like:
                    return $"{valueFieldName} LIKE N'{comparedValue}'";
                case OperatorType.NotLike:
                    return $"{valueFieldName} NOT LIKE N'{comparedValue}'";
            }

            // Unhandled operators give an always-true fragment, so the EXISTS then depends only on
            // the table condition.
            return "1 = 1";
        }

        /// <summary>
        /// Date comparisons first require ISDATE on the column and compare date parts only by
        /// casting both sides to DATE; the compared value is placed on the left of each operator.
        /// </summary>
        protected virtual string GenerateDatePartialCondition(OperatorType op, string valueFieldName, string comparedValue)
        {
            comparedValue = (comparedValue ?? string.Empty).Replace("'", "''");

            switch (op)
            {
                case OperatorType.Contains:
                    return $"CHARINDEX(N'{comparedValue}', {valueFieldName}) != 0";
                case OperatorType.DoesNotContain:
                    return $"CHARINDEX(N'{comparedValue}', {valueFieldName}) == 0";
                case OperatorType.Equals:
                    return $"ISDATE({valueFieldName}) = 1 AND CAST(N'{comparedValue}' AS DATE) = CAST({valueFieldName} AS DATE) ";
                case OperatorType.DifferentThan:
                    return $"ISDATE({valueFieldName}) = 1 AND CAST(N'{comparedValue}' AS DATE) != CAST({valueFieldName} AS DATE) ";
                case OperatorType.LessThan:
                    return $"ISDATE({valueFieldName}) = 1 AND CAST(N'{comparedValue}' AS DATE) < CAST({valueFieldName} AS DATE) ";
                case OperatorType.LessThanOrEqual:
                    return $"ISDATE({valueFieldName}) = 1 AND CAST(N'{comparedValue}' AS DATE) <= CAST({valueFieldName} AS DATE) ";
                case OperatorType.MoreThan:
                    return $"ISDATE({valueFieldName}) = 1 AND CAST(N'{comparedValue}' AS DATE) > CAST({valueFieldName} AS DATE) ";
                case OperatorType.MoreThanOrEqual:
                    return $"ISDATE({valueFieldName}) = 1 AND CAST(N'{comparedValue}' AS DATE) >= CAST({valueFieldName} AS DATE) ";
                case OperatorType.Empty:
                    return $"ISNULL({valueFieldName}, '') != ''";
                case OperatorType.NotEmpty:
                    return $"ISNULL({valueFieldName}, '') != ''";
                case OperatorType.Like:
                    // Style 126 converts the column to ISO 8601 text before matching the LIKE
                    // pattern.
                    return $"ISDATE({valueFieldName}) = 1 AND CONVERT(varchar(25), {valueFieldName}, 126) LIKE N'{comparedValue}'";
                case OperatorType.NotLike:
                    return $"ISDATE({valueFieldName}) = 1 AND CONVERT(varchar(25), {valueFieldName}, 126) NOT LIKE N'{comparedValue}'";
            }

            // In, NotIn and any other unlisted operator fall through to an always-true fragment.
            return "1 = 1";
        }

        /// <summary>
        /// Example: "a, b ,c" becomes "N'a',N'b',N'c'"; the caller has already doubled quotes, and
        /// an empty string gives "N''".
        /// </summary>
        protected virtual string GetValueList(string comparedValue)
        {
            return string.Join(",", comparedValue.Split(',').Select(value => $"N'{value.Trim()}'"));
        }
    }

    /// <summary>
    /// Picks one of two parser libraries at construction; only the matching parser field is ever
    /// set. Each call wraps the variable provider in a new ParserQuestionnaire adapted to the
    /// chosen library.
    /// </summary>
    public class ExpressionParser
    {
        private TLegacyParser legacyParser;
        private IVariableDataProvider variableDataProvider;
        private bool useLegacyExpressionParser;
        private MISAREN.ExpressionParser.Parser newParser;

        public ExpressionParser(IVariableDataProvider variableDataProvider, bool useLegacyExpressionParser = true)
        {
            this.useLegacyExpressionParser = useLegacyExpressionParser;
            if (useLegacyExpressionParser)
            {
                legacyParser = new TLegacyParser();
            }
            else
            {
                newParser = new MISAREN.ExpressionParser.Parser();
            }
            this.variableDataProvider = variableDataProvider;
        }

        /// <summary>
        /// Code validation runs by default because skipCodeValidation is passed as false.
        /// </summary>
        public ParserExpression CreateExpression(string expression)
        {
            return CreateExpression(expression, false);
        }

        public ParserExpression CreateExpression(string expression, bool skipCodeValidation)
        {
            if (useLegacyExpressionParser)
            {
                uLegacyParser.IQuestionnaire questionnaire = new ParserQuestionnaire(variableDataProvider).As_uLegacyParser_IQuestionnaire();
                // The raw parse result is wrapped in ParserExpression, whose validity and error
                // getters are what the Log extensions read.
                return new ParserExpression(legacyParser.Parse(expression, questionnaire, skipCodeValidation));
            }

            MISAREN.ExpressionParser.IQuestionnaire questionnaire2 = new ParserQuestionnaire(variableDataProvider).As_MISARENParser_IQuestionnaire();
            return new ParserExpression(newParser.Parse(expression, questionnaire2, skipCodeValidation));
        }

        /// <summary>
        /// Returns the chosen parser's execution stack for the expression; this call takes no
        /// code-validation flag.
        /// </summary>
        public string GetExpressionStack(string expression)
        {
            if (useLegacyExpressionParser)
            {
                return legacyParser.GetExecutionStack(expression, new ParserQuestionnaire(variableDataProvider).As_uLegacyParser_IQuestionnaire()); 
            }
            return newParser.GetExecutionStack(expression, new ParserQuestionnaire(variableDataProvider).As_MISARENParser_IQuestionnaire());
        }

    }

    /// <summary>
    /// Input to SimpleExpressionFilterSQLBuilder: a join type, an optional custom syntax, and
    /// positioned conditions.
    /// </summary>
    public class SimpleExpressionFilter
    {
        public ConditionType Type { get; set; }
        public string Syntax { get; set; }
        /// <summary>
        /// Positions should run 1 to n in collection order, because Validate and GenerateSql look
        /// conditions up by index.
        /// </summary>
        public ICollection<SimpleExpressionFilterCondition> Conditions { get; set; }
    }

    public class SimpleExpressionFilterCondition
    {
        public int Position { get; set; }
        public string Variable { get; set; }
        public OperatorType Operator { get; set; }
        public string Value { get; set; }
        public VariableDataType DataType { get; set; }
    }

    /// <summary>
    /// Leaf node of a skip-logic tree: one variable compared with one value by one operator,
    /// rendered to SQL by the builder or evaluated here against respondent answers.
    /// </summary>
    public class EvaluatableSkipLogicCondition : IEvaluatableSkipLogicExpression
    {
        public int? ConditionId { get; set; }
        public string VariableName { get; set; }
        public OperatorType Operator { get; set; }
        public string ComparedValue { get; set; }
        public VariableDataType DataType { get; set; }

        /// <summary>
        /// Shared instance that always evaluates to true.
        /// </summary>
        public static IEvaluatableSkipLogicExpression EmptyCondition = new EmptySkipLogicCondition();

        /// <summary>
        /// Leaves ConditionId null, which makes Evaluate return false.
        /// </summary>
        public EvaluatableSkipLogicCondition()
        {
            this.ConditionId = null;
        }

        public EvaluatableSkipLogicCondition(int _conditionId, string _variableName, OperatorType _operator, string _value, VariableDataType dataType)
        {
            this.ConditionId = _conditionId;
            this.VariableName = _variableName;
            this.Operator = _operator;
            this.ComparedValue = _value;
            this.DataType = dataType;
        }

        /// <summary>
        /// Returns the position number, so a logical node's ToString reads like the source syntax;
        /// a null id gives "".
        /// </summary>
        public override string ToString()
        {
            return ConditionId.ToString();
        }

        /// <summary>
        /// The format "c", in any case, gives readable text such as "Q1 CONTAINS abc"; unlisted
        /// operators use the enum name, and any other format falls back to the id.
        /// </summary>
        public virtual string ToString(string format)
        {
            if (string.Equals(format, "c", StringComparison.InvariantCultureIgnoreCase))
            {
                switch (Operator)
                {
                    case OperatorType.Empty:
                        return $"{VariableName} IS EMPTY";
                    case OperatorType.NotEmpty:
                        return $"{VariableName} IS NOT EMPTY";
                    case OperatorType.Contains:
                        return $"{VariableName} CONTAINS {ComparedValue}";
                    case OperatorType.DoesNotContain:
                        return $"{VariableName} DOES NOT CONTAIN {ComparedValue}";
                    case OperatorType.Equals:
                        return $"{VariableName} = {ComparedValue}";
                    case OperatorType.DifferentThan:
                        return $"{VariableName} != {ComparedValue}";
                    case OperatorType.LessThan:
                        return $"{VariableName} < {ComparedValue}";
                    case OperatorType.LessThanOrEqual:
                        return $"{VariableName} <= {ComparedValue}";
                    case OperatorType.MoreThan:
                        return $"{VariableName} > {ComparedValue}";
                    case OperatorType.MoreThanOrEqual:
                        return $"{VariableName} >= {ComparedValue}";
                }
                return $"{VariableName} {Operator.ToString()} {ComparedValue}";
            }
            return ToString();
        }

        /// <summary>
        /// Parses both strings with invariant culture and any number style and returns the sign of
        /// their comparison, or null when either one is not a number. Example: "10" against "9.5"
        /// gives a positive result; "abc" against "1" gives null.
        /// </summary>
        private int? DoNumericComparison(string _value1, string _value2)
        {
            decimal value1;
            decimal value2;

            if (decimal.TryParse(_value1, System.Globalization.NumberStyles.Any,
                                 System.Globalization.CultureInfo.InvariantCulture, out value1) &&
                decimal.TryParse(_value2, System.Globalization.NumberStyles.Any,
                                 System.Globalization.CultureInfo.InvariantCulture, out value2))
            {
                return value1.CompareTo(value2);
            }

            return null; //undetermined
        }

        /// <summary>
        /// A condition with no id never matches. A missing answer matches only Empty and
        /// DoesNotContain.
        /// </summary>
        public bool Evaluate(IParserRespondentProvider parserRespondentProvider)
        {
            if (ConditionId == null)
                return false;

            var blockMatrix = parserRespondentProvider.GetBlockMatrix(VariableName);
            Answer answer = parserRespondentProvider.GetAnswer(VariableName, blockMatrix);

            if (answer == null)
            {
                return Operator == OperatorType.Empty || Operator == OperatorType.DoesNotContain;
            }

            switch (Operator)
            {
                case OperatorType.Empty: //is empty
                    return answer.IsEmpty;
                case OperatorType.NotEmpty: //is not empty
                    return !answer.IsEmpty;
                // Each mention is tested in turn. Positive operators OR across mentions, so one
                // match is enough; DoesNotContain and DifferentThan AND across them, so every
                // mention must pass. Example: mentions "red" and "blue" with Contains "bl" give
                // true and with DoesNotContain "bl" give false.
                default:
                    IEnumerable<Mention> mentions = answer.GetMentions(); 
                    if(mentions.Count() == 0)
                    {
                        // A single Mention with no properties set makes the loop run once, so an
                        // answer without mentions is compared as a blank value.
                        mentions =new Mention[] { new Mention() { } };
                    }
                    bool? skipLogicMatch = null;
                    foreach (Mention mention in  mentions)
                    {
                        int? numberComparison = DoNumericComparison(mention.Value, ComparedValue);

                        switch (Operator)
                        {
                            case OperatorType.Contains:
                                // An empty compared value never matches Contains.
                                skipLogicMatch = (skipLogicMatch ?? false) ||
                                (!string.IsNullOrEmpty(ComparedValue) &&
                                (mention.Value ?? string.Empty).IndexOf(ComparedValue, StringComparison.CurrentCultureIgnoreCase) >= 0);
                                break;
                            case OperatorType.DoesNotContain:
                                // With an empty compared value, DoesNotContain holds only for a
                                // mention that has a non-empty value.
                                skipLogicMatch = (skipLogicMatch ?? true) &&
                                (string.IsNullOrEmpty(ComparedValue) ? !string.IsNullOrEmpty(mention.Value) :
                                (mention.Value ?? string.Empty).IndexOf(ComparedValue, StringComparison.CurrentCultureIgnoreCase) < 0);
                                break;
                            case OperatorType.Equals:
                                // Compares numerically when both sides parse, so "5.0" equals "5";
                                // otherwise it compares text case-insensitively.
                                skipLogicMatch = (skipLogicMatch ?? false) ||
                                    (numberComparison == null ?
                                    (mention.Value ?? string.Empty).Equals((ComparedValue ?? string.Empty), StringComparison.CurrentCultureIgnoreCase) :
                                    numberComparison == 0);
                                break;
                            case OperatorType.DifferentThan:
                                skipLogicMatch = (skipLogicMatch ?? true) &&
                                    (numberComparison == null ?
                                    !(mention.Value ?? string.Empty).Equals((ComparedValue ?? string.Empty), StringComparison.CurrentCultureIgnoreCase) :
                                    numberComparison != 0);
                                break;
                            case OperatorType.LessThan:
                                // Ordering operators match only numeric pairs; text pairs never
                                // match.
                                skipLogicMatch = (skipLogicMatch ?? false) ||
                                    (numberComparison == null ? false : numberComparison < 0);
                                break;
                            case OperatorType.LessThanOrEqual:
                                skipLogicMatch = (skipLogicMatch ?? false) ||
                                    (numberComparison == null ? false : numberComparison <= 0);
                                break;
                            case OperatorType.MoreThan:
                                skipLogicMatch = (skipLogicMatch ?? false) ||
                                    (numberComparison == null ? false : numberComparison > 0);
                                break;
                            case OperatorType.MoreThanOrEqual:
                                skipLogicMatch = (skipLogicMatch ?? false) ||
                                    (numberComparison == null ? false : numberComparison >= 0);
                                break;
                        }
                    }
                    // Operators missing from the inner switch, such as In or Like, leave the
                    // result null, which is read as false.
                    return skipLogicMatch ?? false;
            }
        }
    }

    /// <summary>
    /// Binary And or Or node over two child expressions. The constructor rejects other types and
    /// null children, and the setters are private, so every node built through it is complete.
    /// </summary>
    public class SkipLogicConditionalLogicalExpression : IEvaluatableSkipLogicExpression
    {
        public ConditionType ConditionType { get; private set; }
        public IEvaluatableSkipLogicExpression LeftExpression { get; private set; }
        public IEvaluatableSkipLogicExpression RightExpression { get; private set; }

        public SkipLogicConditionalLogicalExpression(ConditionType conditionType, IEvaluatableSkipLogicExpression leftExpression, IEvaluatableSkipLogicExpression rightExpression)
        {
            if (conditionType != ConditionType.And && conditionType != ConditionType.Or)
            {
                throw new ArgumentOutOfRangeException("conditionType", conditionType, "Supported condition types are AND and OR.");
            }

            if (leftExpression == null)
            {
                throw new ArgumentNullException("leftExpression");
            }

            if (rightExpression == null)
            {
                throw new ArgumentNullException("rightExpression");
            }

            ConditionType = conditionType;
            LeftExpression = leftExpression;
            RightExpression = rightExpression;
        }

        public override string ToString()
        {
            // Example: two leaves with ids 1 and 2 print as "(1 <operator> 2)", using
            // ConditionType.ToLowerString() for the operator text.
            return $"({LeftExpression} {ConditionType.ToLowerString()} {RightExpression})";
        }

        public virtual string ToString(string format)
        {
            return $"({LeftExpression.ToString(format)} {ConditionType.ToLowerString()} {RightExpression.ToString(format)})";
        }

        /// <summary>
        /// C# short-circuit applies, so And skips the right child when the left is false and Or
        /// skips it when the left is true. The right child's answer lookups are then not made.
        /// </summary>
        public bool Evaluate(IParserRespondentProvider parserRespondentProvider)
        {
            switch (ConditionType)
            {
                case ConditionType.And:
                    return LeftExpression.Evaluate(parserRespondentProvider) && RightExpression.Evaluate(parserRespondentProvider);
                case ConditionType.Or:
                    return LeftExpression.Evaluate(parserRespondentProvider) || RightExpression.Evaluate(parserRespondentProvider);
            }
            // Not reached for nodes built through the constructor, since it allows only And and
            // Or.
            return false;
        }
    }

    /// <summary>
    /// Placeholder node that always evaluates to true and prints as an empty string.
    /// </summary>
    public class EmptySkipLogicCondition : IEvaluatableSkipLogicExpression
    {
        public bool Evaluate(IParserRespondentProvider parserRespondentProvider)
        {
            return true;
        }

        public override string ToString()
        {
            return "";
        }

        public virtual string ToString(string format)
        {
            // Unlike the leaf node, this check is case-sensitive; "c" yields bool's text "True".
            if(format == "c")
            {
                return true.ToString();
            }
            return ToString();
        }
    }
}
