using System;
using System.IO;
using System.Text;
using antlr;

namespace Torrira.Parser
{
    /// <summary>
    /// Lexer of Vx filter and quota expressions: the first pass of VxParser.buildTree, which the
    /// generated VxBaseParser reads token by token. Token numbers are those of VxLexerTokenTypes.
    /// <list type="bullet">
    /// <item>Blanks and line breaks separate tokens.</item>
    /// <item>( ) { } ; are LP RP LC RC SEMI.</item>
    /// <item>#5 is the choice CODE "5"; #1-#5 is the VALUERANGE "1-5".</item>
    /// <item>12, 1.5 and -3 are NUMERICVALUE.</item>
    /// <item>AND, OR, NOT and WR (wrong answer), in any case, are keywords; a word starting with
    /// Res and a capital letter (ResPhone, ResCallCount) is a RESPONDENTVAR, a column of the
    /// respondent table; any other word of letters, digits and _ is an ID (a question alias).</item>
    /// <item>= followed by a code or a word is EQC, the test of a question's choice (Q1=#2,
    /// Q1=WR); any other = is EQ, the arithmetic comparison (AGE=18). &lt;&gt; and != are DIF; &lt;, &lt;=,
    /// &gt;, &gt;= are LESSER, LESSERE, GREATER, GREATERE.</item>
    /// </list>
    /// </summary>
    public class VxLexer : TokenStream
    {
        private readonly string text;
        private int pos;
        private int line = 1;
        private int lineStart;
        private TokenCreator tokenCreator;

        public VxLexer(TextReader _input)
        {
            text = _input.ReadToEnd();
        }

        public void setTokenCreator(TokenCreator _creator)
        {
            tokenCreator = _creator;
        }

        /// <summary>
        /// The next token, EOF at the end. A character that starts no token throws a
        /// RecognitionException with its position, and is skipped so lexing can go on.
        /// </summary>
        public Token nextToken()
        {
            SkipBlanks();
            int start = pos;
            int column = pos - lineStart + 1;
            if (pos >= text.Length)
                return MakeToken(VxLexerTokenTypes.EOF, "<EOF>", column);

            char c = text[pos];
            switch (c)
            {
                case '(': pos++; return MakeToken(VxLexerTokenTypes.LP, "(", column);
                case ')': pos++; return MakeToken(VxLexerTokenTypes.RP, ")", column);
                case '{': pos++; return MakeToken(VxLexerTokenTypes.LC, "{", column);
                case '}': pos++; return MakeToken(VxLexerTokenTypes.RC, "}", column);
                case ';': pos++; return MakeToken(VxLexerTokenTypes.SEMI, ";", column);
                case '=':
                    pos++;
                    return MakeToken(NextIsChoice() ? VxLexerTokenTypes.EQC : VxLexerTokenTypes.EQ, "=", column);
                case '<':
                    pos++;
                    if (Peek('=')) { pos++; return MakeToken(VxLexerTokenTypes.LESSERE, "<=", column); }
                    if (Peek('>')) { pos++; return MakeToken(VxLexerTokenTypes.DIF, "<>", column); }
                    return MakeToken(VxLexerTokenTypes.LESSER, "<", column);
                case '>':
                    pos++;
                    if (Peek('=')) { pos++; return MakeToken(VxLexerTokenTypes.GREATERE, ">=", column); }
                    return MakeToken(VxLexerTokenTypes.GREATER, ">", column);
                case '!':
                    if (pos + 1 < text.Length && text[pos + 1] == '=')
                    {
                        pos += 2;
                        return MakeToken(VxLexerTokenTypes.DIF, "!=", column);
                    }
                    break;
                case '#':
                    return Code(column);
            }

            if (char.IsDigit(c) || (c == '-' && pos + 1 < text.Length && char.IsDigit(text[pos + 1])))
                return Number(column);

            if (char.IsLetter(c) || c == '_')
            {
                while (pos < text.Length && (char.IsLetterOrDigit(text[pos]) || text[pos] == '_'))
                    pos++;
                string word = text.Substring(start, pos - start);
                return MakeToken(WordType(word), word, column);
            }

            pos++;
            throw new RecognitionException(string.Format("unexpected char: '{0}' [line={1},col={2}]", c, line, column), null, line, column);
        }

        private static int WordType(string _word)
        {
            switch (_word.ToUpperInvariant())
            {
                case "AND": return VxLexerTokenTypes.AND;
                case "OR": return VxLexerTokenTypes.OR;
                case "NOT": return VxLexerTokenTypes.NOT;
                case "WR": return VxLexerTokenTypes.WR;
            }
            if (_word.Length > 3 && _word.StartsWith("Res", StringComparison.Ordinal) && char.IsUpper(_word[3]))
                return VxLexerTokenTypes.RESPONDENTVAR;
            return VxLexerTokenTypes.ID;
        }

        /// <summary>#n is a CODE; #n-#m a VALUERANGE "n-m". The # marks are not part of the text.</summary>
        private Token Code(int _column)
        {
            pos++;
            string low = Digits();
            if (low.Length == 0)
                throw new RecognitionException(string.Format("a choice code needs digits after '#' [line={0},col={1}]", line, _column), null, line, _column);
            if (pos + 1 < text.Length && text[pos] == '-' && text[pos + 1] == '#')
            {
                pos += 2;
                string high = Digits();
                if (high.Length == 0)
                    throw new RecognitionException(string.Format("a choice range needs digits after '#' [line={0},col={1}]", line, _column), null, line, _column);
                return MakeToken(VxLexerTokenTypes.VALUERANGE, low + "-" + high, _column);
            }
            return MakeToken(VxLexerTokenTypes.CODE, low, _column);
        }

        private Token Number(int _column)
        {
            int start = pos;
            if (text[pos] == '-')
                pos++;
            Digits();
            if (pos + 1 < text.Length && text[pos] == '.' && char.IsDigit(text[pos + 1]))
            {
                pos++;
                Digits();
            }
            return MakeToken(VxLexerTokenTypes.NUMERICVALUE, text.Substring(start, pos - start), _column);
        }

        private string Digits()
        {
            int start = pos;
            while (pos < text.Length && char.IsDigit(text[pos]))
                pos++;
            return text.Substring(start, pos - start);
        }

        private bool Peek(char _c)
        {
            return pos < text.Length && text[pos] == _c;
        }

        private bool NextIsChoice()
        {
            int i = pos;
            while (i < text.Length && char.IsWhiteSpace(text[i]))
                i++;
            return i < text.Length && (text[i] == '#' || char.IsLetter(text[i]) || text[i] == '_');
        }

        private void SkipBlanks()
        {
            while (pos < text.Length && char.IsWhiteSpace(text[pos]))
            {
                if (text[pos] == '\n')
                {
                    line++;
                    lineStart = pos + 1;
                }
                pos++;
            }
        }

        private Token MakeToken(int _type, string _text, int _column)
        {
            Token token = tokenCreator != null ? tokenCreator.Create() : new CommonToken();
            token.setType(_type);
            token.setText(_text);
            token.setLine(line);
            token.setColumn(_column);
            return token;
        }
    }
}
