// Stand-in for part of the ANTLR 2.7 C# run-time (not served by any registry): syntax-tree nodes,
// the factory that builds them and the bit sets of token types. Written from the calls in
// Torrira.Parser; ASTPair and ASTNodeCreator are in 1014_Torrira/src/antlr.
using System.Text;
using antlr.collections;
using antlr.collections.impl;

namespace antlr.collections
{
    public interface AST
    {
        int Type { get; set; }
        string getText();
        void setText(string text);
        AST getFirstChild();
        void setFirstChild(AST c);
        AST getNextSibling();
        void setNextSibling(AST n);
        void addChild(AST c);
        int getNumberOfChildren();
        void initialize(int t, string txt);
        void initialize(Token t);
        string ToStringTree();
    }
}

namespace antlr.collections.impl
{
    /// <summary>A fixed-size list of nodes, filled in order by add.</summary>
    public class ASTArray
    {
        public int size;
        public AST[] array;

        public ASTArray(int capacity)
        {
            array = new AST[capacity];
        }

        public ASTArray add(AST node)
        {
            array[size++] = node;
            return this;
        }
    }

    /// <summary>A set of token types, stored 64 to a word.</summary>
    public class BitSet
    {
        protected long[] dataBits;

        public BitSet(long[] bits_)
        {
            dataBits = bits_;
        }

        public virtual bool member(int bit)
        {
            int n = bit >> 6;
            if (bit < 0 || n >= dataBits.Length)
                return false;
            return (dataBits[n] & (1L << (bit & 63))) != 0;
        }
    }
}

namespace antlr
{
    /// <summary>A tree node with a token type and text, linked to its first child and next sibling.</summary>
    public class CommonAST : AST
    {
        private int ttype = Token.INVALID_TYPE;
        private string text;
        protected AST down;
        protected AST right;

        public CommonAST() { }
        public CommonAST(Token tok) { initialize(tok); }

        public int Type { get { return ttype; } set { ttype = value; } }
        public virtual string getText() { return text; }
        public virtual void setText(string text_) { text = text_; }
        public virtual AST getFirstChild() { return down; }
        public virtual void setFirstChild(AST c) { down = c; }
        public virtual AST getNextSibling() { return right; }
        public virtual void setNextSibling(AST n) { right = n; }

        public virtual void addChild(AST node)
        {
            if (node == null)
                return;
            if (down == null)
            {
                down = node;
                return;
            }
            AST t = down;
            while (t.getNextSibling() != null)
                t = t.getNextSibling();
            t.setNextSibling(node);
        }

        public virtual int getNumberOfChildren()
        {
            int n = 0;
            for (AST t = down; t != null; t = t.getNextSibling())
                n++;
            return n;
        }

        public virtual void initialize(int t, string txt)
        {
            Type = t;
            setText(txt);
        }

        public virtual void initialize(Token tok)
        {
            setText(tok.getText());
            Type = tok.Type;
        }

        public override string ToString()
        {
            return getText();
        }

        /// <summary>The node and its subtree in LISP form, e.g. " ( AND ( = A 1 ) B )".</summary>
        public virtual string ToStringTree()
        {
            StringBuilder sb = new StringBuilder();
            if (down != null)
                sb.Append(" (");
            sb.Append(" ").Append(ToString());
            for (AST t = down; t != null; t = t.getNextSibling())
                sb.Append(t.ToStringTree());
            if (down != null)
                sb.Append(" )");
            return sb.ToString();
        }
    }

    /// <summary>Builds the tree nodes of a parser; nodes are CommonAST.</summary>
    public class ASTFactory
    {
        protected int maxNodeType;

        public virtual void setMaxNodeType(int t)
        {
            maxNodeType = t;
        }

        public virtual AST create()
        {
            return new CommonAST();
        }

        public virtual AST create(int type, string txt)
        {
            AST t = create();
            t.initialize(type, txt);
            return t;
        }

        public virtual AST create(Token tok)
        {
            AST t = create();
            t.initialize(tok);
            return t;
        }

        /// <summary>Adds a child to the current level, after the last sibling there.</summary>
        public virtual void addASTChild(ASTPair currentAST, AST child)
        {
            if (child == null)
                return;
            if (currentAST.root == null)
                currentAST.root = child;
            else if (currentAST.child == null)
                currentAST.root.setFirstChild(child);
            else
                currentAST.child.setNextSibling(child);
            currentAST.child = child;
            currentAST.advanceChildToEnd();
        }

        /// <summary>Makes the node the new root, with the tree built so far as its first child.</summary>
        public virtual void makeASTRoot(ASTPair currentAST, AST root)
        {
            if (root == null)
                return;
            root.addChild(currentAST.root);
            currentAST.child = currentAST.root;
            currentAST.advanceChildToEnd();
            currentAST.root = root;
        }

        /// <summary>The first node is the root, the others its children in order; null entries are skipped.</summary>
        public virtual AST make(ASTArray nodes)
        {
            AST root = nodes.array[0];
            AST tail = null;
            if (root != null)
                root.setFirstChild(null);
            for (int i = 1; i < nodes.array.Length; i++)
            {
                AST node = nodes.array[i];
                if (node == null)
                    continue;
                if (root == null)
                    root = tail = node;
                else if (tail == null)
                {
                    root.setFirstChild(node);
                    tail = root.getFirstChild();
                }
                else
                {
                    tail.setNextSibling(node);
                    tail = tail.getNextSibling();
                }
                while (tail.getNextSibling() != null)
                    tail = tail.getNextSibling();
            }
            return root;
        }
    }
}
