/*
 * Tests the MISAREN expression parser through small in-memory implementations of its
 * questionnaire, variable and respondent interfaces. The Questionnaire holds two variables: Q1
 * with codes 1 to 3, and AGE with no codes. The Respondent keeps one answer per upper-cased
 * variable name in a dictionary and ignores rows and answer indexes. Each test parses a text and
 * checks IsValid, then either evaluates the expression against answers set in the dictionary or
 * checks that an invalid text is rejected.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MISAREN.ExpressionParser;
using Xunit;

namespace Library.Tests
{
    public class MisarenParserTests
    {
        /// <summary>
        /// Every choice lookup reads the Codes array; GetChoiceCode gives an empty string for an
        /// index outside it, while GetChoiceLabel indexes the array directly.
        /// </summary>
        private class Variable : IQuestionnaireVariable
        {
            public string Name; public string[] Codes; public int MaxAnswers;
            public bool CanSkipCodeValidation() { return false; }
            public int GetAnswerMaxLength() { return 10; }
            public string GetChoiceCode(int _index) { return _index >= 0 && _index < Codes.Length ? Codes[_index] : ""; }
            public int GetChoiceCount() { return Codes.Length; }
            public ArrayList GetChoices() { return new ArrayList(Codes); }
            public string GetChoiceLabel(int _index, string _languageId) { return Codes[_index]; }
            /// <summary>
            /// The id comes from the name's hash code, so two variables with the same name get the
            /// same id within one process.
            /// </summary>
            public int GetId() { return Name.GetHashCode(); }
            public bool GetLoopingEnabled() { return false; }
            public int GetLoopSize() { return 1; }
            public int GetMaxAnswerCount() { return MaxAnswers; }
            public string GetName() { return Name; }
            public int GetQuestionBlockId() { return 0; }
        }

        private class Questionnaire : IQuestionnaire
        {
            public readonly List<Variable> Variables = new List<Variable>
            {
                new Variable { Name = "Q1", Codes = new[] { "1", "2", "3" }, MaxAnswers = 1 },
                new Variable { Name = "AGE", Codes = new string[0], MaxAnswers = 1 },
            };
            /// <summary>
            /// The requested name is upper-cased but the stored name is compared as is, so stored
            /// names must already be upper case, as Q1 and AGE are; an unknown name gives null from
            /// List.Find.
            /// </summary>
            public IQuestionnaireVariable GetVariable(string _variableName) { return Variables.Find(v => v.Name == _variableName.ToUpper()); }
            public int GetVariableCount() { return Variables.Count; }
            public string GetVariableName(int _index) { return Variables[_index].Name; }
        }

        private class Respondent : IRespondent
        {
            public Dictionary<string, string> Answers = new Dictionary<string, string>();
            /// <summary>
            /// Names are upper-cased on both read and write, and a missing answer reads as an empty
            /// string, which GetAnswerCount below counts as zero answers.
            /// </summary>
            public string GetAnswer(string variableName, int row) { string a; return Answers.TryGetValue(variableName.ToUpper(), out a) ? a : ""; }
            public string GetAnswer(string variableName, int row, int answerIndex) { return GetAnswer(variableName, row); }
            /// <summary>
            /// double.Parse throws on the empty string that a missing answer gives, so AGE must be
            /// set before any numeric evaluation.
            /// </summary>
            public double GetNumericAnswer(string variableName, int row) { return double.Parse(GetAnswer(variableName, row)); }
            public int GetAnswerCount(string variableName, int row) { return GetAnswer(variableName, row) == "" ? 0 : 1; }
            public void SetAnswer(string variableName, int row, string value) { Answers[variableName.ToUpper()] = value; }
            public void SetAnswer(string variableName, int row, int answerIndex, string value) { SetAnswer(variableName, row, value); }
            public int GetRowCount(string variableName) { return 1; }
            public int GetCurrentRow(string variableName) { return 1; }
            public void SetCurrentRow(string variableName, int value) { }
            /// <summary>
            /// The code counts as part of the answer only when it equals the whole stored answer.
            /// </summary>
            public bool TestCodeIsPartOfAnswer(string variableName, int row, string code) { return GetAnswer(variableName, row) == code; }
            public bool BelongToQuotaCell(int stratum) { return false; }
            public string GetAnswerForPiping(string variableName, int row, int answerIndex) { return GetAnswer(variableName, row); }
            public int GetInterviewDuration() { return 0; }
            public int GetHistoryLogCount() { return 0; }
            public int GetCaseId() { return 1; }
            public string GetPhoneNo() { return ""; }
            public bool IsBlockedByQuotas() { return false; }
            public int GetTimeZone() { return 0; }
            public string GetCurrentQuestion() { return ""; }
            public int GetWorkStationNo() { return 0; }
            public int GetCallWaveNo() { return 0; }
            public int GetDatabaseID() { return 0; }
            public int GetProjectID() { return 0; }
            public int GetDataCollectionMode() { return 0; }
            public string GetLanguage() { return "EN"; }
            public ArrayList GetStratumIds() { return new ArrayList(); }
            public int GetDialingMode() { return 0; }
            public void SetDialingMode(int value) { }
        }

        [Fact]
        public void ExpressionIsEvaluatedAgainstTheRespondentsAnswers()
        {
            // ET joins the two comparisons so that both must hold: with Q1=2 and AGE=30 the result
            // is true, and changing AGE to 12 makes it false.
            Expression expression = new Parser().Parse("Q1=2 ET AGE>18", new Questionnaire(), false);
            // ErrorMessage is passed as the assertion message, so a failed parse shows the
            // parser's own reason.
            Assert.True(expression.IsValid, expression.ErrorMessage);
            var respondent = new Respondent();
            respondent.Answers["Q1"] = "2";
            respondent.Answers["AGE"] = "30";
            // null is passed as the second argument, so every value comes from the respondent's
            // dictionary.
            Assert.True(expression.GetBooleanResultThreadSafe(respondent, null));
            respondent.Answers["AGE"] = "12";
            Assert.False(expression.GetBooleanResultThreadSafe(respondent, null));
        }

        [Fact]
        public void ArithmeticAndFunctionsGiveNumbers()
        {
            // Worked value: AGE is 30, so AGE-40 is -10, ABS gives 10, and multiplying by 2 gives
            // the expected 20.
            Expression expression = new Parser().Parse("ABS(AGE-40)*2", new Questionnaire(), false);
            Assert.True(expression.IsValid, expression.ErrorMessage);
            var respondent = new Respondent();
            respondent.Answers["AGE"] = "30";
            Assert.Equal(20, expression.GetNumericResultThreadSafe(respondent, null));
        }

        [Fact]
        public void UnknownCodeAndUnbalancedParenthesisAreInvalid()
        {
            // Q1 only has codes 1, 2 and 3, so comparing it with 7 is refused at parse time,
            // before any respondent exists.
            Expression unknown = new Parser().Parse("Q1=7", new Questionnaire(), false);
            Assert.False(unknown.IsValid);
            // A missing closing parenthesis must both fail and set a nonzero ErrorId.
            Expression open = new Parser().Parse("(AGE>1", new Questionnaire(), false);
            Assert.False(open.IsValid);
            Assert.NotEqual(0, open.ErrorId);
        }
    }
}
