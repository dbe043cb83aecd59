using System.Collections;
using Torrira.Parser;
using Xunit;

namespace Library.Tests
{
    public class TorriraParserTests
    {
        private static VxParser NewParser()
        {
            var parser = new VxParser();
            parser.OnQuestionAliasRecognized += (p, token, rec) => { rec.Recognized = true; rec.QuestionMaxMention = token.getText() == "Q1" ? 2 : 1; };
            parser.OnQuestionChoiceRecognized += (p, question, choice, rec) => rec.Recognized = true;
            return parser;
        }

        [Fact]
        public void FilterExpressionBecomesRespondentQuery()
        {
            ParsingResult result = NewParser().buildTree("Q1=#2 AND AGE>18");
            Assert.Empty(result.Errors);
            string sql = new RespondentFilterGenerator().buildRespondentsQuery("P_1", result, null, false);
            Assert.Contains("(Q1_1=N'2' OR Q1_2=N'2')", sql);
            Assert.Contains("AGEfloat_1>18", sql);
        }
    }
}
