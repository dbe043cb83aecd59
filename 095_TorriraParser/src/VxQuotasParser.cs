/*
 * Recursive-descent parser with one token of lookahead: Operand and Choice each choose an
 * alternative from the next token's type alone. quotas() parses a single Quota and then requires
 * end of input. Structure nodes come from Node with new tokens named after their kind, while
 * leaves wrap the real ID and CODE tokens so they keep their text. Nothing is recovered or
 * retried.
 */
namespace Torrira.Parser
{
    using System.Collections.Generic;
    using Antlr.Runtime;
    using Antlr.Runtime.Tree;

    /// <summary>
    /// Parser of quota definitions into the tree that Vx_QuotasWalker and Vx_QuotasString read:
    /// <code>
    /// quotas  : quota EOF                          -> QUOTA root
    /// quota   : operand ((X | OR) operand)*        -> QUOTA(operand CROSS(operand) OR(operand) ...)
    /// operand : '(' quota ')'                      -> LP(QUOTA)
    ///         | ID ('(' choice (',' choice)* ')')?  -> SIMPLE(ID choice*)
    /// choice  : CODE ('-' CODE)?                   -> LIST(CODE CODE?)
    ///         | '[' CODE '-' CODE ']'              -> GROUP(CODE CODE)
    /// </code>
    /// Each node carries the line and position of the token it starts at. The first syntax error
    /// is thrown as a RecognitionException (mismatched token or no viable alternative).
    /// </summary>
    public class VxQuotasParser : Parser
    {
        /// <summary>
        /// This array is indexed by token type, so its order must follow the lexer's constants;
        /// entries 0 to 3 are ANTLR's reserved types.
        /// </summary>
        public static readonly string[] tokenNames = new string[]
        {
            "<invalid>", "<EOR>", "<DOWN>", "<UP>", "QUOTA", "SIMPLE", "LP", "CROSS", "OR", "LIST", "GROUP",
            "ID", "CODE", "X", "'('", "')'", "'['", "']'", "','", "'-'", "WS"
        };

        public class quotas_return : ParserRuleReturnScope<IToken>
        {
            public CommonTree Tree { get; set; }
        }

        public VxQuotasParser(ITokenStream input)
            : base(input)
        {
        }

        public override string[] TokenNames
        {
            get { return tokenNames; }
        }

        public quotas_return quotas()
        {
            quotas_return result = new quotas_return();
            result.Start = input.LT(1);
            result.Tree = Quota();
            // Requiring EOF makes leftover tokens an error: "A X B )" fails at ')' instead of
            // stopping after B.
            Expect(VxQuotasLexer.EOF);
            result.Stop = input.LT(-1);
            return result;
        }

        private CommonTree Quota()
        {
            // The QUOTA node takes the position of the quota's first token.
            CommonTree quota = Node(VxQuotasLexer.QUOTA, "QUOTA", input.LT(1));
            quota.AddChild(Operand());
            // Operators chain flatly, left to right, with no precedence between X and OR: "A X B
            // OR C" gives QUOTA(SIMPLE(A) CROSS(SIMPLE(B)) OR(SIMPLE(C))). Each operator node
            // wraps only the operand after it, and deeper grouping comes only from parentheses.
            while (input.LA(1) == VxQuotasLexer.X || input.LA(1) == VxQuotasLexer.OR)
            {
                IToken op = input.LT(1);
                input.Consume();
                // The OR token type also serves as the OR node type, while X becomes a CROSS node.
                CommonTree node = op.Type == VxQuotasLexer.X ? Node(VxQuotasLexer.CROSS, "CROSS", op) : Node(VxQuotasLexer.OR, "OR", op);
                node.AddChild(Operand());
                quota.AddChild(node);
            }
            return quota;
        }

        private CommonTree Operand()
        {
            IToken start = input.LT(1);
            // '(' opens a nested quota wrapped in LP: "(A OR B)" gives LP(QUOTA(SIMPLE(A)
            // OR(SIMPLE(B)))).
            if (start.Type == VxQuotasLexer.LPAREN)
            {
                input.Consume();
                CommonTree lp = Node(VxQuotasLexer.LP, "LP", start);
                lp.AddChild(Quota());
                Expect(VxQuotasLexer.RPAREN);
                return lp;
            }
            // Any other token throws here, including EOF. That is how empty input and a trailing
            // operator such as "A X" fail.
            if (start.Type != VxQuotasLexer.ID)
                throw new NoViableAltException("", 1, 0, input);
            input.Consume();
            CommonTree simple = Node(VxQuotasLexer.SIMPLE, "SIMPLE", start);
            // The ID token itself is the first child, so the alias text survives in the tree.
            simple.AddChild(new CommonTree(start));
            // The choice list is optional: "SEX" gives SIMPLE(SEX) with no choices, while "SEX()"
            // fails because Choice needs '[' or a CODE.
            if (input.LA(1) == VxQuotasLexer.LPAREN)
            {
                input.Consume();
                simple.AddChild(Choice());
                while (input.LA(1) == VxQuotasLexer.COMMA)
                {
                    input.Consume();
                    simple.AddChild(Choice());
                }
                Expect(VxQuotasLexer.RPAREN);
            }
            return simple;
        }

        private CommonTree Choice()
        {
            IToken start = input.LT(1);
            if (start.Type == VxQuotasLexer.LBRACKET)
            {
                input.Consume();
                CommonTree group = Node(VxQuotasLexer.GROUP, "GROUP", start);
                // A group needs both bounds: "[#4-#6]" gives GROUP(4 6), while "[#4]" fails where
                // the dash is expected.
                group.AddChild(new CommonTree(Expect(VxQuotasLexer.CODE)));
                Expect(VxQuotasLexer.DASH);
                group.AddChild(new CommonTree(Expect(VxQuotasLexer.CODE)));
                Expect(VxQuotasLexer.RBRACKET);
                return group;
            }
            if (start.Type != VxQuotasLexer.CODE)
                throw new NoViableAltException("", 2, 0, input);
            // The LIST node takes the CODE's position before Expect consumes that CODE as the
            // first child. "#1-#3" gives LIST(1 3) and "#2" gives LIST(2).
            CommonTree list = Node(VxQuotasLexer.LIST, "LIST", start);
            list.AddChild(new CommonTree(Expect(VxQuotasLexer.CODE)));
            if (input.LA(1) == VxQuotasLexer.DASH)
            {
                input.Consume();
                list.AddChild(new CommonTree(Expect(VxQuotasLexer.CODE)));
            }
            return list;
        }

        private IToken Expect(int type)
        {
            IToken token = input.LT(1);
            // The exception carries the expected type and a copy of tokenNames, so the message can
            // name the tokens.
            if (token.Type != type)
                throw new MismatchedTokenException(type, input, new List<string>(tokenNames));
            input.Consume();
            return token;
        }

        private static CommonTree Node(int type, string text, IToken at)
        {
            // A new token is made rather than reusing at, so the node's text is its kind (for
            // example "CROSS") while it keeps the line and position of the source token.
            CommonToken token = new CommonToken(type, text);
            token.Line = at.Line;
            token.CharPositionInLine = at.CharPositionInLine;
            return new CommonTree(token);
        }
    }
}
