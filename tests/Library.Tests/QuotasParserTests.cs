/*
 * Parses a quota definition with Vx_QuotasParser and checks that Vx_QuotasString rebuilds the same
 * text from the tree. It then walks the tree with a Walker subclass that records each visit as a
 * marker. The same walker turns the tree into a table of strata, whose Criterion and Label columns
 * come from its choice overrides. Two more tests check that a syntax error and an unknown
 * character throw MismatchedTokenException and leave HasError, a message and the character
 * position on the parser.
 */
using System.Data;
using Antlr.Runtime;
using Antlr.Runtime.Tree;
using Torrira.Parser;
using Xunit;

namespace Library.Tests
{
    public class QuotasParserTests
    {
        /// <summary>
        /// The walk hooks append a marker to Walked. The choice hooks give every question two
        /// choices, with codes c1, c2 and labels made of the alias and the number, so the expected
        /// strata can be worked out by hand.
        /// </summary>
        private class Walker : Vx_QuotasWalker
        {
            public string Walked = "";
            public override void QuotaWalk(BaseTree _quota) { Walked += "Q;"; }
            public override void CrossQuotaWalk(BaseTree _quota) { Walked += "X;"; }
            public override void OrQuotaWalk(BaseTree _quota) { Walked += "OR;"; }
            public override void SimpleQuotaWalk(BaseTree _quota) { Walked += GetQuestionAlias(_quota) + ";"; }
            public override void LPQuotaWalk(BaseTree _quota) { Walked += "(;"; }
            public override void LRQuotaWalk(BaseTree _quota) { Walked += ");"; }
            public override void QuotaChoicesWalk(BaseTree _arguments) { }
            public override void ListArgumentsWalk(BaseTree _listArguments) { }
            public override void GroupArgumentsWalk(BaseTree _groupArguments) { }
            public override void GetArgumentWalk(BaseTree _argument) { }
            public override int GetChoiceCount(BaseTree _question) { return 2; }
            public override string GetCodeChoice(BaseTree _question, int _code) { return "c" + _code; }
            public override string GetCodeLabel(BaseTree _question, int _code) { return GetQuestionAlias(_question) + _code; }
        }

        [Fact]
        public void QuotaExpressionParsesIntoStrata()
        {
            const string definition = "AGE(#1-#2,[#3-#4]) X (SEX OR REGION(#5))";
            CommonTree tree = new Vx_QuotasParser().GetTreeString(definition);
            Assert.Equal(definition, Vx_QuotasString.ConstructQuotas(tree));

            var walker = new Walker();
            walker.QuotasWalk(tree);
            // The expected order records the operands of OR and X before the operator, and the
            // whole quota last as Q.
            Assert.Equal("AGE;(;SEX;REGION;OR;);X;Q;", walker.Walked);

            DataTable strata = walker.GetQuotaDefinitionStratas(tree);
            // Six rows follow from the definition: AGE gives three choices (#1, #2 and the group
            // #3-#4), and the bracketed OR gives two (each of SEX's two codes with REGION's #5),
            // so 3 x 2 = 6.
            Assert.Equal(6, strata.Rows.Count);
            // Row 0 pairs the first AGE code with SEX's first code; plain codes go through
            // GetCodeChoice, which gives c1 and c5.
            Assert.Equal("AGE=c1 AND (SEX=c1 OR REGION=c5)", strata.Rows[0]["Criterion"]);
            // The last row uses the bracketed group: it stays as the raw range #3-#4 in Criterion,
            // while its Label joins the labels of both ends, AGE3 and AGE4.
            Assert.Equal("AGE=#3-#4 AND (SEX=c2 OR REGION=c5)", strata.Rows[5]["Criterion"]);
            Assert.Equal("AGE3 - AGE4 AND (SEX2 OR REGION5)", strata.Rows[5]["Label"]);
        }

        [Fact]
        public void SyntaxErrorIsReportedWithItsPosition()
        {
            var parser = new Vx_QuotasParser();
            Assert.Throws<MismatchedTokenException>(() => parser.GetTreeString("AGE(#1 X SEX"));
            Assert.True(parser.HasError);
            // Column 8 in the message is one more than the zero-based position 7 asserted next,
            // which is the X where a closing parenthesis was expected.
            Assert.Equal("##Global_Line## 1:8 ##StrataDefinitionBySyntax_MismatchedTokenException##", parser.ErrorMessage);
            Assert.Equal(7, parser.CharPositionInLine);
        }

        [Fact]
        public void UnknownCharacterIsReportedByTheLexer()
        {
            var parser = new Vx_QuotasParser();
            Assert.Throws<MismatchedTokenException>(() => parser.ParseString("AGE ? SEX"));
            Assert.True(parser.HasError);
            // In AGE ? SEX the question mark is at zero-based position 4, and this comes from
            // ParseString rather than GetTreeString.
            Assert.Equal(4, parser.CharPositionInLine);
        }
    }
}
