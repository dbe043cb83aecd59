/*
 * Each mTokens call reads one token, choosing the branch from the next character without consuming
 * it. Punctuation maps straight to its type. '#' plus digits makes a CODE, and a run of blanks
 * becomes a skipped WS. A word of letters and digits becomes X, OR or ID. ReportError formats the
 * position of a recognition error and passes it to OnErrorHandler.
 */
namespace Torrira.Parser
{
    using System;
    using Antlr.Runtime;

    /// <summary>
    /// Lexer of quota definitions such as "AGE(#1-#3,[#4-#6]) X (REGION OR SEX(#1))": question
    /// aliases (ID), choice codes (#n, as CODE with the text n), the operators X (cross) and OR,
    /// parentheses, brackets, commas and dashes. Blanks separate tokens. A character that starts no
    /// token is reported through OnErrorHandler and skipped.
    /// </summary>
    public class VxQuotasLexer : Lexer
    {
        public const int EOF = -1;
        /// <summary>
        /// Types 4 to 10 are never emitted by this lexer; they are VxQuotasParser's tree node
        /// types. They share one numbering with token types 11 to 20, so the parser's tokenNames
        /// array names both.
        /// </summary>
        public const int QUOTA = 4;
        public const int SIMPLE = 5;
        public const int LP = 6;
        public const int CROSS = 7;
        public const int OR = 8;
        public const int LIST = 9;
        public const int GROUP = 10;
        public const int ID = 11;
        public const int CODE = 12;
        public const int X = 13;
        public const int LPAREN = 14;
        public const int RPAREN = 15;
        public const int LBRACKET = 16;
        public const int RBRACKET = 17;
        public const int COMMA = 18;
        public const int DASH = 19;
        public const int WS = 20;

        public delegate void OnError(Exception ex, String message);

        /// <summary>
        /// With no subscriber, ReportError reports nothing.
        /// </summary>
        public event OnError OnErrorHandler;

        public VxQuotasLexer(ICharStream input)
            : base(input)
        {
        }

        public override void ReportError(RecognitionException e)
        {
            // The message has the form "line L:C text", where C is the position within the line.
            string message = string.Format("line {0}:{1} {2}", e.Line, e.CharPositionInLine, GetErrorMessage(e, null));
            if (OnErrorHandler != null)
                OnErrorHandler(e, message);
        }

        public override void mTokens()
        {
            int c = input.LA(1);
            switch (c)
            {
                case '(': Match('('); state.type = LPAREN; return;
                case ')': Match(')'); state.type = RPAREN; return;
                case '[': Match('['); state.type = LBRACKET; return;
                case ']': Match(']'); state.type = RBRACKET; return;
                case ',': Match(','); state.type = COMMA; return;
                case '-': Match('-'); state.type = DASH; return;
                case '#':
                    Match('#');
                    // Start is taken after '#', so the text excludes it: "#12" gives a CODE with
                    // the text "12".
                    int start = CharIndex;
                    // A '#' not followed by a digit, such as "#a", throws a range exception for
                    // '0' to '9'.
                    if (!IsDigit(input.LA(1)))
                        throw new MismatchedRangeException('0', '9', input);
                    while (IsDigit(input.LA(1)))
                        MatchAny();
                    state.type = CODE;
                    Text = input.Substring(start, CharIndex - start);
                    return;
            }
            // Space, tab, CR and LF count as blanks. Consecutive blanks form a single WS token,
            // and Skip drops it, so the parser never sees it.
            if (c == ' ' || c == '\t' || c == '\r' || c == '\n')
            {
                while (input.LA(1) == ' ' || input.LA(1) == '\t' || input.LA(1) == '\r' || input.LA(1) == '\n')
                    MatchAny();
                state.type = WS;
                Skip();
                return;
            }
            // A word may contain digits but cannot start with one: "Q1" is an ID, while "1Q"
            // starts no token.
            if (IsLetter(c))
            {
                int start = CharIndex;
                while (IsLetter(input.LA(1)) || IsDigit(input.LA(1)))
                    MatchAny();
                string word = input.Substring(start, CharIndex - start);
                // The whole word is compared without regard to case, so "x" and "Or" are operators
                // but "XR" is an ID. No alias can be named X or OR.
                if (string.Equals(word, "X", StringComparison.OrdinalIgnoreCase))
                    state.type = X;
                else if (string.Equals(word, "OR", StringComparison.OrdinalIgnoreCase))
                    state.type = OR;
                else
                    state.type = ID;
                return;
            }
            // Reached for any other character, such as '*' or a lone digit.
            throw new NoViableAltException("", 0, 0, input);
        }

        private static bool IsDigit(int c)
        {
            return c >= '0' && c <= '9';
        }

        private static bool IsLetter(int c)
        {
            // Only ASCII letters count, plus '_', '$' and '@'; an accented letter starts no token.
            return (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || c == '_' || c == '$' || c == '@';
        }
    }
}
