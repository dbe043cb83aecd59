// Stand-in for part of the ANTLR 2.7 C# run-time (not served by any registry): recognition errors.
// ANTLRException, their base, is in 1014_Torrira/src/antlr/antlr.cs.
using System;
using antlr.collections;

namespace antlr
{
    [Serializable]
    public class RecognitionException : ANTLRException
    {
        public string fileName;
        public int line = -1;
        public int column = -1;

        public RecognitionException() : base("parsing error") { }
        public RecognitionException(string s) : base(s) { }
        public RecognitionException(string s, string fileName_, int line_, int column_) : base(s)
        {
            fileName = fileName_;
            line = line_;
            column = column_;
        }

        public virtual string getFilename() { return fileName; }
        public virtual int getLine() { return line; }
        public virtual int getColumn() { return column; }
    }

    [Serializable]
    public class NoViableAltException : RecognitionException
    {
        public Token token;
        public AST node;

        public NoViableAltException(AST t) : base("unexpected AST node: " + (t == null ? "null" : t.ToString()))
        {
            node = t;
        }

        public NoViableAltException(Token t, string fileName_)
            : base(t.Type == Token.EOF_TYPE ? "unexpected end of input" : "unexpected token: " + t.getText(), fileName_, t.getLine(), t.getColumn())
        {
            token = t;
        }
    }

    [Serializable]
    public class MismatchedTokenException : RecognitionException
    {
        public Token token;
        public AST node;
        public int expecting;

        /// <summary>
        /// Unlike the ANTLR 2.7 run-time, whose constructors also take a matchNot flag and whose
        /// Message property builds the text, this stub takes no such flag and fixes the whole
        /// message here, through Describe.
        /// </summary>
        public MismatchedTokenException(string[] tokenNames, Token t, int expecting_, string fileName_)
            : base(Describe(tokenNames, t.Type == Token.EOF_TYPE ? "end of input" : "\"" + t.getText() + "\"", expecting_), fileName_, t.getLine(), t.getColumn())
        {
            token = t;
            expecting = expecting_;
        }

        public MismatchedTokenException(string[] tokenNames, AST t, int expecting_)
            : base(Describe(tokenNames, t == null ? "no node" : "\"" + t.getText() + "\"", expecting_))
        {
            node = t;
            expecting = expecting_;
        }

        private static string Describe(string[] tokenNames, string found, int expecting_)
        {
            string name = tokenNames != null && expecting_ >= 0 && expecting_ < tokenNames.Length ? tokenNames[expecting_] : "<" + expecting_ + ">";
            return "expecting " + name + ", found " + found;
        }
    }
}
