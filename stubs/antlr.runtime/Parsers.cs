// Stand-in for part of the ANTLR 2.7 C# run-time (not served by any registry): the base classes of
// a generated LL(k) parser and of a tree walker. Written from the calls in Torrira.Parser.
using System;
using antlr.collections;
using antlr.collections.impl;

namespace antlr
{
    /// <summary>Input shared by a parser and its guesses: the token buffer and the guessing depth.</summary>
    public class ParserSharedInputState
    {
        protected internal TokenBuffer input;
        public int guessing = 0;
        protected internal string filename;

        public ParserSharedInputState() { }
        public ParserSharedInputState(TokenBuffer input_) { input = input_; }
    }

    public abstract class Parser
    {
        protected internal ParserSharedInputState inputState;
        protected internal string[] tokenNames;
        protected internal AST returnAST;
        protected internal ASTFactory astFactory = null;

        protected Parser(ParserSharedInputState state)
        {
            inputState = state;
        }

        public virtual AST getAST() { return returnAST; }
        public virtual string getFilename() { return inputState.filename; }
        public virtual void setFilename(string f) { inputState.filename = f; }
        public virtual string[] getTokenNames() { return tokenNames; }

        public virtual int LA(int i) { return inputState.input.LA(i); }
        public virtual Token LT(int i) { return inputState.input.LT(i); }
        public virtual void consume() { inputState.input.consume(); }
        public virtual int mark() { return inputState.input.mark(); }
        public virtual void rewind(int pos) { inputState.input.rewind(pos); }

        /// <summary>Skips tokens until one of the set, or the end of input.</summary>
        public virtual void consumeUntil(BitSet set)
        {
            while (LA(1) != Token.EOF_TYPE && !set.member(LA(1)))
                consume();
        }

        public virtual void match(int t)
        {
            if (LA(1) != t)
                throw new MismatchedTokenException(tokenNames, LT(1), t, getFilename());
            consume();
        }

        public virtual void reportError(RecognitionException ex) { Console.Error.WriteLine(ex.Message); }
        public virtual void reportError(string s) { Console.Error.WriteLine("error: " + s); }
        public virtual void reportWarning(string s) { Console.Error.WriteLine("warning: " + s); }
    }

    public class LLkParser : Parser
    {
        protected int k;

        public LLkParser(ParserSharedInputState state, int k_) : base(state) { k = k_; }
        public LLkParser(TokenBuffer tokenBuf, int k_) : this(new ParserSharedInputState(tokenBuf), k_) { }
        public LLkParser(TokenStream lexer, int k_) : this(new TokenBuffer(lexer), k_) { }
    }

    /// <summary>Base of a tree walker: matches node types and leaves the next node in retTree_.</summary>
    public class TreeParser
    {
        /// <summary>Stands for a missing node; its type matches no real token.</summary>
        public static readonly AST ASTNULL = new CommonAST(new CommonToken(Token.NULL_TREE_LOOKAHEAD, "<ASTNULL>"));

        protected internal AST retTree_;
        protected internal string[] tokenNames;
        protected internal AST returnAST;
        protected internal ASTFactory astFactory = new ASTFactory();

        public virtual AST getAST() { return returnAST; }
        public virtual string[] getTokenNames() { return tokenNames; }

        protected virtual void match(AST t, int ttype)
        {
            if (t == null || t == ASTNULL || t.Type != ttype)
                throw new MismatchedTokenException(tokenNames, t, ttype);
        }

        public virtual void reportError(RecognitionException ex) { Console.Error.WriteLine(ex.Message); }
        public virtual void reportError(string s) { Console.Error.WriteLine("error: " + s); }
        public virtual void reportWarning(string s) { Console.Error.WriteLine("warning: " + s); }
    }
}
