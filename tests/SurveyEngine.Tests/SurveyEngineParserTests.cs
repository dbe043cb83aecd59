/*
 * Exercises the survey engine's expression parser and its skip-logic SQL builders through small
 * in-memory doubles. Variables declares named numeric variables, each with a single mention.
 * Answers serves respondent answers from a dictionary and gives fixed values for the rest of the
 * respondent interface. NoQuotas reports no strata. RespondentFilter supplies the table and column
 * names that SimpleExpressionFilterSQLBuilder places in each EXISTS subquery. The tests parse,
 * validate, execute and compute expressions, print the parser's execution stack, and check the
 * generated SQL, generated syntax and rejected syntax of filter conditions.
 */
using System.Collections.Generic;
using System.Linq;
using Evsano.API;
using Evsano.API.Entities;
using Evsano.API.Enums;
using Evsano.API.Exceptions;
using Evsano.API.SurveyEngine;
using Torrira.SAT.DAL.Entities;
using Torrira.SurveyEngine.Parser;
using Xunit;

namespace SurveyEngine.Tests
{
    public class SurveyEngineParserTests
    {
        /// <summary>The respondent table of a survey, as the data layer's filters name it.</summary>
        private sealed class RespondentFilter : SimpleExpressionFilterSQLBuilder
        {
            public RespondentFilter(SimpleExpressionFilter filter) : base(filter) { }
            protected override string VariableFieldName { get { return "VariableName"; } }
            protected override string ValueFieldName { get { return "Content"; } }
            protected override string VariableTableName { get { return "Responses"; } }
            protected override string GetVariableTableCondition(int? conditionId) { return "vt.RespondentId = r.Id AND vt.VariableName = @v" + conditionId; }
        }

        private sealed class Variables : IVariableDataProvider
        {
            public readonly Dictionary<string, IVariable> All = new Dictionary<string, IVariable>();
            public Variables(params string[] numeric)
            {
                foreach (string name in numeric)
                    All[name] = new Variable { Name = name, VariableTypeEnum = VariableType.Continuous, DataTypeEnum = VariableDataType.Numeric, MaxMention = 1, Question = new Question { Block = new Block() } };
            }
            public string[] GetVariableNames() { return All.Keys.ToArray(); }
            /// <summary>
            /// Names that were not declared give null rather than throwing.
            /// </summary>
            public IVariable GetVariable(string variableName) { IVariable v; return All.TryGetValue(variableName, out v) ? v : null; }
        }

        private sealed class Answers : IParserRespondentProvider
        {
            private readonly Dictionary<string, string> answers;
            public Answers(IVariableDataProvider variables, Dictionary<string, string> answers) { VariableDataProvider = variables; this.answers = answers; }
            public IVariableDataProvider VariableDataProvider { get; private set; }
            public Evsano.API.SurveyEngine.IRespondent Respondent { get { return null; } }
            public IRespondentStrata Strata { get { return null; } }
            public bool RespondentBelongsToStratum(int stratum) { return false; }
            public bool AreQuotasMetOrClosed() { return false; }
            /// <summary>
            /// Every variable reports one block matrix, and its current matrix is always 1.
            /// </summary>
            public int GetBlockMatrixCount(string variableName) { return 1; }
            public int GetBlockMatrix(string variableName) { return 1; }
            public void SetBlockMatrix(string variableName, int value) { }
            /// <summary>
            /// Builds an Answer from the stored text for the requested matrix; a variable with no
            /// entry in the dictionary gives null.
            /// </summary>
            public Answer GetAnswer(string variableName, int matrix) { string a; return answers.TryGetValue(variableName, out a) ? new Answer(1, variableName, matrix, a) : null; }
            /// <summary>
            /// Keeps only the first mention's value and overwrites any earlier answer for that
            /// variable.
            /// </summary>
            public void SetAnswer(Answer answer, bool isSecuredTemporaryVariable = false) { answers[answer.VariableName] = answer.GetFirstMention().Value; }
            public string GetAnswerTextFromCode(string variableName, int row, int answerIndex) { return ""; }
            public string GetCurrentVariableName() { return ""; }
            public int SurveyId { get { return 1; } }
            public int GetVariableIdFromName(string variableName) { return 1; }
            public string GetPhoneNo() { return ""; }
            public int GetWorkStationNo() { return 0; }
        }

        private sealed class NoQuotas : IParserQuotasProvider
        {
            public List<int> GetStratumIds() { return new List<int>(); }
            public int StrataCount { get { return 0; } }
            public Stratum GetStratum(int id) { return null; }
        }

        [Fact]
        public void ParsesAnExpressionAndEvaluatesItForARespondent()
        {
            var variables = new Variables("AGE", "KIDS");
            var respondent = new Answers(variables, new Dictionary<string, string> { { "AGE", "34" }, { "KIDS", "2" } });
            // ET joins the two comparisons; with AGE 34 and KIDS 2, 34 >= 18 and 2 > 1 both hold,
            // so Execute returns true.
            ParserExpression expression = new ExpressionParser(variables).CreateExpression("AGE >= 18 ET KIDS > 1");
            Assert.True(expression.IsValid, expression.GetErrorMessage());
            Assert.True(expression.Execute(respondent, new NoQuotas()));
            // Compute adds the stored answers: 34 + 2 = 36.
            Assert.Equal(36, new ExpressionParser(variables).CreateExpression("AGE + KIDS").Compute(respondent, new NoQuotas()));
        }

        [Fact]
        public void DescribesTheExecutionStackOfAnExpressionFromTheTop()
        {
            // The parser is built over a single declared variable, AGE, which the expression uses
            // inside MAX.
            string stack = new ExpressionParser(new Variables("AGE")).GetExpressionStack("MAX(AGE, 3) + 1");
            // The JSON lists tokens from the top of the stack: the final + first, then its right
            // operand 1, then MAX with argcount 2, followed by its arguments in reverse order (3,
            // then AGE); + has priority 4, functions 100 and operands 0.
            Assert.Equal("[{\"type\":\"TOperateurPlus\",\"priority\":\"4\",\"value\":\"+\",\"argcount\":\"0\"},"
                + "{\"type\":\"TOperande\",\"priority\":\"0\",\"value\":\"1\",\"argcount\":\"0\"},"
                + "{\"type\":\"TFonctionMax\",\"priority\":\"100\",\"value\":\"MAX\",\"argcount\":\"2\"},"
                + "{\"type\":\"TOperande\",\"priority\":\"0\",\"value\":\"3\",\"argcount\":\"0\"},"
                + "{\"type\":\"TQuestion\",\"priority\":\"0\",\"value\":\"AGE\",\"argcount\":\"0\"}]", stack);
        }

        [Fact]
        public void AnInvalidExpressionGivesItsErrorCodeAndToken()
        {
            // INCOME is not among the declared variables, so the expression is invalid, with error
            // code 4.
            ParserExpression expression = new ExpressionParser(new Variables("AGE")).CreateExpression("AGE > INCOME");
            Assert.False(expression.IsValid);
            Assert.Equal(4, expression.GetErrorCode());
            // The reported token carries a trailing space.
            Assert.Equal("INCOME ", expression.GetErrorToken());
        }

        private static SimpleExpressionFilterCondition Condition(int position, string variable, OperatorType op, string value)
        {
            // Every condition compares as text, which is why each value appears as an N'...'
            // literal in the SQL.
            return new SimpleExpressionFilterCondition { Position = position, Variable = variable, Operator = op, Value = value, DataType = VariableDataType.Text };
        }

        [Fact]
        public void BuildsTheSqlFilterOfCustomSkipLogic()
        {
            // A custom filter names its conditions by Position in Syntax, and the generated SQL
            // keeps the ANDs, ORs and parentheses as written.
            var filter = new RespondentFilter(new SimpleExpressionFilter
            {
                Type = ConditionType.Custom,
                Syntax = "1 and (2 or 3)",
                Conditions = new[] { Condition(1, "Q1", OperatorType.Equals, "a'b"), Condition(2, "Q2", OperatorType.DifferentThan, "2"), Condition(3, "Q3", OperatorType.Contains, "x") }
            });
            // Traced: condition 1 (Equals) doubles the quote, so a'b becomes N'a''b'; condition 2
            // (DifferentThan) becomes NOT of an EXISTS testing = N'2'; condition 3 (Contains)
            // becomes CHARINDEX(N'x', vt.Content) != 0.
            Assert.Equal(
                "(( EXISTS (SELECT NULL FROM Responses AS vt WITH(NOLOCK) WHERE vt.RespondentId = r.Id AND vt.VariableName = @v1 AND vt.Content = N'a''b' )"
                + " AND (NOT ( EXISTS (SELECT NULL FROM Responses AS vt WITH(NOLOCK) WHERE vt.RespondentId = r.Id AND vt.VariableName = @v2 AND vt.Content = N'2' ))"
                + " OR  EXISTS (SELECT NULL FROM Responses AS vt WITH(NOLOCK) WHERE vt.RespondentId = r.Id AND vt.VariableName = @v3 AND CHARINDEX(N'x', vt.Content) != 0 ))))",
                filter.GenerateSql());
        }

        [Fact]
        public void AndOrFiltersNumberTheirConditionsInOrderAndBadSyntaxGivesNoSql()
        {
            var conditions = new[] { Condition(2, "Q2", OperatorType.Equals, "2"), Condition(1, "Q1", OperatorType.Equals, "1") };
            // For an Or filter the builder generates the syntax itself: with the conditions given
            // as positions 2 then 1, it still reads "1 OR 2".
            Assert.Equal("1 OR 2", new RespondentFilter(new SimpleExpressionFilter { Type = ConditionType.Or, Conditions = conditions }).FilterSyntax);
            // The syntax names condition 5, but only positions 1 and 2 exist, so GenerateSql
            // returns an empty string rather than throwing.
            Assert.Equal("", new RespondentFilter(new SimpleExpressionFilter { Type = ConditionType.Custom, Syntax = "1 and 5", Conditions = conditions }).GenerateSql());
        }

        [Theory]
        [InlineData("(1 and 2")]
        [InlineData("1 and 2)")]
        public void SkipLogicWithUnbalancedParenthesesIsRejected(string syntax)
        {
            // A missing closing parenthesis and a missing opening one both make Parse throw; the
            // factory maps each id to a text Equals condition on Q followed by the id.
            Assert.ThrowsAny<System.Exception>(() => NormalSkipLogicParser.Parse(syntax, id => new EvaluatableSkipLogicCondition(id, "Q" + id, OperatorType.Equals, "1", VariableDataType.Text)));
        }
    }
}
