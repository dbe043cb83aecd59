/*
 * Tests VxParser, whose host must answer two events to accept aliases and choices. It also tests
 * RespondentFilterGenerator, which turns a parse result and optional filter parameters into SQL
 * text for P_1.
 */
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
            // Every alias is accepted; Q1 gets a maximum of two mentions and every other alias
            // gets one, which is why the SQL below checks both Q1_1 and Q1_2.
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
            // A question with several mentions matches when any mention column holds the code, so
            // the columns are joined with OR and the code is written as an N'' literal.
            Assert.Contains("(Q1_1=N'2' OR Q1_2=N'2')", sql);
            // The numeric comparison goes to the AGEfloat_1 column.
            Assert.Contains("AGEfloat_1>18", sql);
        }

        [Fact]
        public void AliasTheHostDoesNotRecognizeIsReportedAsAnError()
        {
            // A plain VxParser has no handler setting Recognized, so Q1 is refused and Errors
            // holds exactly one RecognitionException naming the token, its line and its column.
            ParsingResult result = new VxParser().buildTree("Q1=#2");
            var error = Assert.IsType<antlr.RecognitionException>(Assert.Single(result.Errors));
            Assert.StartsWith("invalid alias: [\"Q1\",line=1,col=1]", error.Message);
        }

        [Fact]
        public void CodeRangeWithoutSecondHashIsRejectedBeforeParsing()
        {
            // This error is thrown rather than collected in Errors, because #1-5 lacks the second
            // hash.
            var ex = Assert.Throws<antlr.RecognitionException>(() => NewParser().buildTree("Q1=#1-5"));
            Assert.Equal("[Invalid expression near '#1-5']", ex.Message);
        }

        [Fact]
        public void FilterParametersAddResultCodeAndDateConditions()
        {
            var parameters = new RespondentFilterParameters();
            parameters.ResultCodes.Add("11");
            // The apostrophe in O'K must come out doubled in the SQL literal, as asserted below.
            parameters.ResultCodes.Add("O'K");
            parameters.LastCallDateTime.SetStartDate(new System.DateTime(2021, 3, 1));
            // The end date is given as midnight, but the query compares up to 23:59:59 of that day
            // so the whole last day is included.
            parameters.LastCallDateTime.SetEndDate(new System.DateTime(2021, 3, 31));
            // An empty filter text still parses, so every condition checked here comes from the
            // parameters.
            string sql = new RespondentFilterGenerator().buildRespondentsQuery("P_1", NewParser().buildTree(""), parameters, false);
            Assert.Contains("(ResCodeResult in ('11','O''K'))", sql);
            Assert.Contains("(dbo.VX_fn_FromUTC(ResLastCallDate,0)>='2021-03-01T00:00:00' and dbo.VX_fn_FromUTC(ResLastCallDate,0)<='2021-03-31T23:59:59')", sql);
        }
    }
}
