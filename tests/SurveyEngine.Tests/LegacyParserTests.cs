/*
 * Parses expressions of the legacy condition language against a small questionnaire and evaluates
 * them on a fixed respondent whose Q1 answer is "2" and AGE answer is "34". Each test parses,
 * checks IsValid (showing the error message if it fails), then evaluates as boolean or number;
 * invalid text is checked by its error id and message instead. Questionnaire, Variable and
 * Respondent implement the parser's interfaces with constant answers.
 */
using System.Collections;
using System.Collections.Generic;
using uLegacyParser;
using Xunit;

namespace SurveyEngine.Tests
{
    public class LegacyParserTests
    {
        /// <summary>Q1 is a single choice with codes 1 to 3, AGE a number.</summary>
        internal sealed class Questionnaire : IQuestionnaire
        {
            public readonly Dictionary<string, Variable> Variables = new Dictionary<string, Variable>
            {
                { "Q1", new Variable("Q1", 1, "1", "2", "3") },
                { "AGE", new Variable("AGE", 0) },
            };

            /// <summary>
            /// Names are upper-cased before lookup, so a lower-case variable name in an expression
            /// still finds its entry; an unknown name returns null.
            /// </summary>
            public IQuestionnaireVariable GetVariable(string variableName) { Variable v; return Variables.TryGetValue(variableName.ToUpper(), out v) ? v : null; }
            public int GetVariableCount() { return Variables.Count; }
            /// <summary>
            /// The key list is rebuilt on every call and then indexed.
            /// </summary>
            public string GetVariableName(int index) { return new List<string>(Variables.Keys)[index]; }
        }

        internal sealed class Variable : IQuestionnaireVariable
        {
            private readonly string name; private readonly int maxAnswers; private readonly string[] codes;
            /// <summary>
            /// Q1 has maxAnswers 1 and choice codes 1 to 3; AGE has 0 and no codes.
            /// </summary>
            public Variable(string name, int maxAnswers, params string[] codes) { this.name = name; this.maxAnswers = maxAnswers; this.codes = codes; }
            /// <summary>
            /// Returning false leaves the choice-code check on, which the unknown-code error cases
            /// rely on.
            /// </summary>
            public bool CanSkipCodeValidation() { return false; }
            public int GetAnswerMaxLength() { return 10; }
            public string GetChoiceCode(int index) { return codes[index]; }
            public int GetChoiceCount() { return codes.Length; }
            public ArrayList GetChoices() { return new ArrayList(codes); }
            public string GetChoiceLabel(int index, string languageId) { return "Choice " + codes[index]; }
            public int GetId() { return 1; }
            public bool GetLoopingEnabled() { return false; }
            public int GetLoopSize() { return 0; }
            public int GetMaxAnswerCount() { return maxAnswers; }
            public string GetName() { return name; }
            public int GetQuestionBlockId() { return 1; }
        }

        internal sealed class Respondent : IRespondent
        {
            /// <summary>
            /// Answers are keyed by exact name; a missing variable answers "" and counts as having
            /// no answer.
            /// </summary>
            public readonly Dictionary<string, string> Answers = new Dictionary<string, string> { { "Q1", "2" }, { "AGE", "34" } };
            public string GetAnswer(string variableName, int row) { string a; return Answers.TryGetValue(variableName, out a) ? a : ""; }
            public string GetAnswer(string variableName, int row, int answerIndex) { return GetAnswer(variableName, row); }
            public double GetNumericAnswer(string variableName, int row) { return double.Parse(GetAnswer(variableName, row)); }
            public int GetAnswerCount(string variableName, int row) { return GetAnswer(variableName, row) == "" ? 0 : 1; }
            public void SetAnswer(string variableName, int row, string value) { Answers[variableName] = value; }
            public void SetAnswer(string variableName, int row, int answerIndex, string value) { Answers[variableName] = value; }
            public int GetRowCount(string variableName) { return 1; }
            public int GetCurrentRow(string variableName) { return 1; }
            public void SetCurrentRow(string variableName, int value) { }
            /// <summary>
            /// A code is part of the answer only when it equals the whole stored answer, since each
            /// variable holds a single value.
            /// </summary>
            public bool TestCodeIsPartOfAnswer(string variableName, int row, string code) { return GetAnswer(variableName, row) == code; }
            public bool BelongToQuotaCell(int stratum) { return false; }
            public string GetAnswerForPiping(string variableName, int answerIndex, int row) { return GetAnswer(variableName, row); }
            public int GetInterviewDuration() { return 120; }
            public int GetHistoryLogCount() { return 0; }
            public int GetCaseId() { return 7; }
            public string GetPhoneNo() { return "15145551234"; }
            public bool IsBlockedByQuotas() { return false; }
            public int GetTimeZone() { return 0; }
            public string GetCurrentQuestion() { return ""; }
            public int GetWorkStationNo() { return 3; }
            public int GetCallWaveNo() { return 1; }
            public int GetDatabaseID() { return 1; }
            public int GetProjectID() { return 42; }
            public int GetDataCollectionMode() { return 2; }
            public string GetLanguage() { return "fr"; }
            public ArrayList GetStratumIds() { return new ArrayList(); }
        }

        private static ILegacyExpression Parse(string expression)
        {
            return new TLegacyParser().Parse(expression, new Questionnaire());
        }

        [Fact]
        public void ChecksAndEvaluatesAnExpressionAgainstTheRespondentsAnswers()
        {
            // Both conditions hold, since Q1 is 2 and AGE 34 is at least 18; the numeric case
            // gives (34 + 1) * 2 = 70.
            ILegacyExpression expression = Parse("Q1=2 ET AGE >= 18");
            Assert.True(expression.IsValid(), expression.GetErrorMessage());
            Assert.True(expression.GetBooleanResultThreadSafe(new Respondent(), null));
            Assert.Equal(70, Parse("(AGE + 1) * 2").GetNumericResultThreadSafe(new Respondent(), null));
        }

        [Theory]
        [InlineData("Q1=1,3", false)]
        [InlineData("Q1=1-3", true)]
        [InlineData("Q1=#2 ET AGE > 30", true)]
        [InlineData("Q1=3 OU Q1=#1-#2", true)]
        [InlineData("(Q1=1,3) OU AGE < 18", false)]
        public void ComparesAQuestionWithAListOrRangeOfCodes(string text, bool expected)
        {
            // Q1 is 2, so the list 1,3 misses it and the range 1-3 contains it. The last case is
            // false because Q1 is not 1 or 3 and 34 is not under 18.
            ILegacyExpression expression = Parse(text);
            Assert.True(expression.IsValid(), expression.GetErrorMessage());
            Assert.Equal(expected, expression.GetBooleanResultThreadSafe(new Respondent(), null));
        }

        [Theory]
        [InlineData("MAX(AGE, 40) - 2 ** 3", 32)]
        [InlineData("NON Q1=3 OU AGE < 10", 1)]
        [InlineData("-AGE + 4 * 10", 6)]
        [InlineData("$X + $C", 556)]
        [InlineData("10 / 0", -9.999999e+06)]
        [InlineData("$L=FR ET $T > 60", 1)]
        public void AppliesPrioritiesFunctionsAndSystemVariables(string text, double expected)
        {
            // Worked values: MAX(34, 40) - 2 ** 3 = 40 - 8 = 32, and -34 + 4 * 10 = 6, so power,
            // unary minus and multiplication bind tighter than addition and subtraction. A true
            // condition evaluates numerically to 1. Division by zero yields the fixed value given
            // in the data instead of throwing.
            ILegacyExpression expression = Parse(text);
            Assert.True(expression.IsValid(), expression.GetErrorMessage());
            Assert.Equal(expected, expression.GetNumericResultThreadSafe(new Respondent(), null));
        }

        [Theory]
        [InlineData("Q1=9", 18, "\"Q1 : 9\" Unknown Choice Code")]
        [InlineData("Q1=1,5-7", 18, "\"Q1 : 5\" Unknown Choice Code")]
        [InlineData("NOPE > 1", 4, "\"NOPE\" Unknown Identifier")]
        [InlineData("AGE +", 16, " Operand Expected")]
        [InlineData("MAX(AGE, 2", 14, " Missing Parenthesis )")]
        [InlineData("AGE 2", 17, "\"2\" Operator Expected")]
        public void ReportsTheErrorNumberAndMessage(string text, int errorId, string message)
        {
            // Each case pairs the parser's error number with its message. For a list or range, the
            // first code outside 1 to 3 is named, so 5 is reported for 5-7.
            ILegacyExpression expression = Parse(text);
            Assert.False(expression.IsValid());
            Assert.Equal(errorId, expression.GetErrorId());
            Assert.Equal(message, expression.GetErrorMessage());
        }

        [Fact]
        public void SkippingCodeValidationAcceptsAnUnknownCode()
        {
            // The third Parse argument turns off the choice-code check, so Q1=9, which gives error
            // 18 above, becomes valid.
            Assert.True(new TLegacyParser().Parse("Q1=9", new Questionnaire(), true).IsValid());
        }
    }
}
