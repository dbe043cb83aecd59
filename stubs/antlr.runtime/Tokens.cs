// Stand-in for part of the ANTLR 2.7 C# run-time (not served by any registry): tokens, token
// streams and the token buffer that a generated LL(k) parser reads. Written from its callers in
// Torrira.Parser.
using System.Collections.Generic;

namespace antlr
{
    public class Token
    {
        public const int INVALID_TYPE = 0;
        public const int EOF_TYPE = 1;
        public const int NULL_TREE_LOOKAHEAD = 3;
        public const int MIN_USER_TYPE = 4;

        protected int type_ = INVALID_TYPE;

        public Token() { }
        public Token(int t) { type_ = t; }
        public Token(int t, string txt) { type_ = t; setText(txt); }

        public int Type { get { return type_; } set { type_ = value; } }
        public virtual int getType() { return type_; }
        public virtual void setType(int t) { type_ = t; }
        public virtual string getText() { return "<no text>"; }
        public virtual void setText(string t) { }
        public virtual int getLine() { return 0; }
        public virtual void setLine(int l) { }
        public virtual int getColumn() { return 0; }
        public virtual void setColumn(int c) { }
        public virtual string getFilename() { return null; }
        public virtual void setFilename(string name) { }

        public override string ToString()
        {
            return "[\"" + getText() + "\",<" + type_ + ">]";
        }
    }

    /// <summary>A token that keeps its text and position.</summary>
    public class CommonToken : Token
    {
        protected int line;
        protected int col;
        protected string text;
        protected string filename;

        public CommonToken() { }
        public CommonToken(string s) { text = s; }
        public CommonToken(int t, string txt) : base(t) { text = txt; }

        public override string getText() { return text; }
        public override void setText(string s) { text = s; }
        public override int getLine() { return line; }
        public override void setLine(int l) { line = l; }
        public override int getColumn() { return col; }
        public override void setColumn(int c) { col = c; }
        public override string getFilename() { return filename; }
        public override void setFilename(string name) { filename = name; }
    }

    /// <summary>Lets a lexer make tokens of a chosen class.</summary>
    public abstract class TokenCreator
    {
        public abstract string TokenTypeName { get; }
        public abstract Token Create();
    }

    public interface TokenStream
    {
        Token nextToken();
    }

    [System.Serializable]
    public class TokenStreamException : ANTLRException
    {
        public TokenStreamException() { }
        public TokenStreamException(string s) : base(s) { }
    }

    /// <summary>
    /// Look-ahead over a token stream. Tokens are kept from the first mark on, so rewind can go back
    /// to any mark.
    /// </summary>
    public class TokenBuffer
    {
        protected TokenStream input;
        private readonly List<Token> queue = new List<Token>();
        private int p;

        public TokenBuffer(TokenStream input_)
        {
            input = input_;
        }

        private void fill(int amount)
        {
            while (queue.Count < p + amount)
            {
                Token last = queue.Count > 0 ? queue[queue.Count - 1] : null;
                // Past the end the stream keeps answering its EOF token.
                queue.Add(last != null && last.Type == Token.EOF_TYPE ? last : input.nextToken());
            }
        }

        public virtual int LA(int i)
        {
            return LT(i).Type;
        }

        public virtual Token LT(int i)
        {
            fill(i);
            return queue[p + i - 1];
        }

        public virtual void consume()
        {
            fill(1);
            p++;
        }

        public virtual int mark()
        {
            return p;
        }

        public virtual void rewind(int mark)
        {
            p = mark;
        }

        public virtual TokenStream getInput()
        {
            return input;
        }
    }
}
