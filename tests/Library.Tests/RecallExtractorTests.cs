/*
 * Checks the named groups that QuestionVariableExtractor and SystemVariableExtractor, used as
 * regular expressions, produce for bracketed references in text.
 */
using System.Text.RegularExpressions;
using Torrira.SurveyEngine.BLL.Recalls.RegularExpressions;
using Xunit;

namespace Library.Tests
{
    public class RecallExtractorTests
    {
        [Fact]
        public void PipeExpressionGivesVariableRowIndexAndProperties()
        {
            // The first reference fills name, matrix, index, property and param from Q1, Row(a),
            // (2) and Truncate(5); the plain [age] also matches, with only its name.
            MatchCollection matches = new QuestionVariableExtractor().Matches("Hi [Q1.Row(a)(2).Truncate(5)] and [age]");
            Assert.Equal(2, matches.Count);
            Match m = matches[0];
            Assert.Equal("Q1", m.Groups["name"].Value);
            Assert.Equal("a", m.Groups["matrix"].Value);
            Assert.Equal("2", m.Groups["index"].Value);
            Assert.Equal("Truncate", m.Groups["property"].Value);
            Assert.Equal("5", m.Groups["param"].Value);
            Assert.Equal("age", matches[1].Groups["name"].Value);
        }

        [Fact]
        public void SystemVariableKeepsEachPropertyCapture()
        {
            Match m = new SystemVariableExtractor().Match("[$A.Suppress.AllowCarry(false)]");
            Assert.Equal("A", m.Groups["name"].Value);
            // Captures keeps every repeat of the property group, whereas Groups["property"].Value
            // alone would give only the last one, AllowCarry.
            Assert.Equal(new[] { "Suppress", "AllowCarry" }, new[] { m.Groups["property"].Captures[0].Value, m.Groups["property"].Captures[1].Value });
            // Without the dollar sign a bracketed name is not taken as a system variable.
            Assert.False(new SystemVariableExtractor().IsMatch("[A]"));
        }
    }
}
