/*
 * Walks a filter expression tree on the antlr tree-parser base class and writes it out as the text
 * of a SQL WHERE clause. GenerateWhereClause first scans the tree for DIF or NOT nodes to set
 * HasNegativeCondition. buildWhereClause then recurses node by node, handing the next node back
 * through retTree_. Comparisons go through BuildCondition, which looks names up in AliasList and,
 * for a question, expands the test over its numbered columns _1 to _n. AliasMaskList can turn an
 * equality into a LIKE. The caller must set both lists, and for WR or range values the matching
 * event, before a tree is walked.
 */
using System;
using System.Collections;
using Torrira.Common.Collections;
using antlr;
using antlr.collections;

namespace Torrira.Parser
{
    public class FilterSectionsGenerator : antlr.TreeParser
    {
        /// <summary>
        /// Node type codes. Each value is also the index of its quoted name in tokenNames_, so the
        /// two must change together. They must also match the types carried by the nodes passed in.
        /// </summary>
        public const int EOF = 1;
        public const int NULL_TREE_LOOKAHEAD = 3;
        public const int SEMI = 4;
        public const int LP = 5;
        public const int RP = 6;
        public const int LC = 7;
        public const int RC = 8;
        public const int MINUS = 9;
        public const int ID_OR_OPERATOR = 10;
        public const int EQ_OR_EQC = 11;
        public const int GT_OR_GTE = 12;
        public const int LT_OR_LTE_DIF = 13;
        public const int RESPONDENTVAR = 14;
        public const int WS = 15;
        public const int RANGETOKEN = 16;
        public const int VALUERANGE = 17;
        public const int DOT = 18;
        public const int DIGIT = 19;
        public const int LETTER = 20;
        public const int ID_LETTER = 21;
        public const int ID = 22;
        public const int INT = 23;
        public const int CODE = 24;
        public const int NUMERICVALUE = 25;
        public const int RV_A = 26;
        public const int RV_L = 27;
        public const int RV_Q = 28;
        public const int RV_O = 29;
        public const int RV_Z = 30;
        public const int RV_V = 31;
        public const int RV_M = 32;
        public const int RV_N = 33;
        public const int RV_G = 34;
        public const int AND = 35;
        public const int WR = 36;
        public const int OR = 37;
        public const int NOT = 38;
        public const int NEWLINE = 39;
        public const int EQ = 40;
        public const int EQC = 41;
        public const int DIF = 42;
        public const int GREATER = 43;
        public const int GREATERE = 44;
        public const int LESSER = 45;
        public const int LESSERE = 46;
        public const int ROOT = 47;
        public const int EMPTY_TREE = 48;
        public const int UNARY_MINUS = 49;
        public const int MUL = 50;

        /// <summary>
        /// Maps an upper-case question alias to its mention count, which is read back as an int;
        /// any name found here is treated as a question.
        /// </summary>
        private SortedList aliasList;
        /// <summary>
        /// Maps an alias to a space-separated mask string; certain entries in that string turn an
        /// equality on that question into a substring match.
        /// </summary>
        private SortedList aliasMaskList;

        /// <summary>
        /// Doubles single quotes so text can sit inside a SQL string literal, e.g. it's becomes
        /// it''s. Null and empty input come back unchanged.
        /// </summary>
        private string SqlFormat(string _input)
        {
            if (string.IsNullOrEmpty(_input))
            {
                return _input;
            }
            return _input.Replace("'", "''");
        }
        /// <summary>
        /// Set by GenerateWhereClause and read through HasNegativeCondition.
        /// </summary>
        private bool hasNegativeCondition;
        /// <summary>
        /// Depth-first search for a DIF or NOT node starting at _t. It covers the node's children
        /// and also the siblings that follow it, and returns true at the first match. _t must not
        /// be null, since its Type is read first.
        /// </summary>
        protected bool FindNegativeCondition(antlr.collections.AST _t)
        {
            if (_t.Type == FilterSectionsGenerator.DIF || _t.Type == FilterSectionsGenerator.NOT)
            {
                return true;
            }
            bool negativeCondition = false;
            AST child = _t.getFirstChild();
            if (child != null)
            {
                negativeCondition = FindNegativeCondition(child);
            }
            child = _t.getNextSibling();
            if (child != null)
            {
                negativeCondition = negativeCondition || FindNegativeCondition(child);
            }
            return negativeCondition;
        }
        /// <summary>
        /// Decides whether an expression names a question. The ID case of buildWhereClause appends
        /// a lower-case "float" to upper-cased text, and "float" is removed before upper-casing.
        /// For those expressions, only that tag is stripped: Q1 becomes Q1float, whose key is Q1.
        /// Texts of five characters or fewer are only upper-cased. On a hit, _resolvedAlias is the
        /// key and _questionMaxMention its count. Otherwise the expression comes back unchanged
        /// with a count of 1.
        /// </summary>
        protected bool ExpressionIsQuestion(string _expression, ref string _resolvedAlias, ref int _questionMaxMention)
        {
            string key;
            if (_expression.Length > 5)
            {
                key = (_expression.Replace("float", "")).ToUpper();
            }
            else
            {
                key = _expression.ToUpper();
            }
            if (this.aliasList.ContainsKey(key))
            {
                _resolvedAlias = key;
                _questionMaxMention = (int)this.aliasList[key];
                return true;
            }
            else
            {
                _resolvedAlias = _expression;
                _questionMaxMention = 1;
                return false;
            }
        }
        /// <summary>
        /// Overload for ordinary comparisons: mentions are joined with OR unless the operator is
        /// "&lt;&gt;".
        /// </summary>
        protected string BuildCondition(string _leftexpression, string _operator, string _rightexpression)
        {
            return BuildCondition(_leftexpression, _operator, _rightexpression, false);
        }
        /// <summary>
        /// Writes one comparison. If neither side is a question, the three parts are concatenated
        /// as given. Otherwise every pair of mention indexes is compared, and the result is wrapped
        /// in parentheses. A non-question side counts as one mention and keeps its text without a
        /// suffix. Example, with Q1 having three mentions and no mask: ("Q1float", "&gt;", "5")
        /// gives (Q1float_1&gt;5 OR Q1float_2&gt;5 OR Q1float_3&gt;5).
        /// </summary>
        protected string BuildCondition(string _leftexpression, string _operator, string _rightexpression, bool _wrEvaluation)
        {
            string condition = "";
            string leftResolvedAlias = _leftexpression;
            string rightResolvedAlias = _rightexpression;
            int leftQuestionMaxMention = 0;
            int rightQuestionMaxMention = 0;

            bool isLeftQuestion = this.ExpressionIsQuestion(_leftexpression, ref leftResolvedAlias, ref leftQuestionMaxMention);
            bool isRightQuestion = this.ExpressionIsQuestion(_rightexpression, ref rightResolvedAlias, ref rightQuestionMaxMention);

            if (!isLeftQuestion && !isRightQuestion)  // no question involved
            {
                return _leftexpression + _operator + _rightexpression;
            }

            int loopHigher;
            int loopLower;
            bool isLeftLoopHigher;
            // Ties go to the left side. With the left side at 2 mentions and the right at 3, i
            // runs over the right side's suffixes and j over the left's, giving six comparisons.
            if (leftQuestionMaxMention >= rightQuestionMaxMention)
            {
                loopHigher = leftQuestionMaxMention;
                loopLower = rightQuestionMaxMention;
                isLeftLoopHigher = true;
            }
            else
            {
                loopHigher = rightQuestionMaxMention;
                loopLower = leftQuestionMaxMention;
                isLeftLoopHigher = false;
            }
            for (int i = 1; i <= loopHigher; i++)  //careful, we put the question with higher times mentionned to the left
            {
                for (int j = 1; j <= loopLower; j++)
                {
                    // Joins each comparison after the first. "<>" and calls passing _wrEvaluation
                    // true need every mention to pass, so they use AND. Other operators are
                    // satisfied by any one mention, so they use OR.
                    if (condition.Length != 0)
                    {
                        if (_operator == "<>" | _wrEvaluation == true)
                        {
                            condition = condition + " AND ";
                        }
                        else
                        {
                            condition = condition + " OR ";
                        }
                    }

                    string sLeftMentionned;
                    string sRightMentionned;
                    if (isLeftLoopHigher)
                    {
                        if (isLeftQuestion)
                        {
                            sLeftMentionned = _leftexpression + "_" + i.ToString();
                        }
                        else
                        {
                            sLeftMentionned = _leftexpression;
                        }
                        if (isRightQuestion)
                        {
                            sRightMentionned = _rightexpression + "_" + j.ToString();
                        }
                        else
                        {
                            sRightMentionned = _rightexpression;
                        }
                    }
                    else
                    {
                        if (isLeftQuestion)
                        {
                            sLeftMentionned = _leftexpression + "_" + j.ToString();
                        }
                        else
                        {
                            sLeftMentionned = _leftexpression;
                        }
                        if (isRightQuestion)
                        {
                            sRightMentionned = _rightexpression + "_" + i.ToString();
                        }
                        else
                        {
                            sRightMentionned = _rightexpression;
                        }
                    }

                    bool sql = false;
                    // A mask applies only when three things hold: the left side is a question, the
                    // trimmed operator is "=", and AliasMaskList holds the resolved alias. The
                    // five mask entries are matched case-sensitively, and the first one found is
                    // enough.
                    if (isLeftQuestion && string.Compare("=", _operator.Trim()) == 0 && this.aliasMaskList.ContainsKey(leftResolvedAlias))
                    {
                        string mask = (string)this.aliasMaskList[leftResolvedAlias];
                        if (!string.IsNullOrEmpty(mask))
                        {
                            string[] masks = mask.Split(' ');
                            for (var m = 0; m < masks.Length; m++)
                            {
                                if (string.Compare(masks[m], "$L", false) == 0 ||
                                    string.Compare(masks[m], "$P", false) == 0 ||
                                    string.Compare(masks[m], "$@", false) == 0 ||
                                    string.Compare(masks[m], "$SQL", false) == 0 ||
                                    string.Compare(masks[m], "$T", false) == 0)
                                {
                                    sql = true;
                                    break;
                                }
                            }
                        }
                    }

                    if (sql == true)
                    {
                        // Turns the equality into a substring match. Substring drops the first and
                        // last characters, the quotes the caller put around the value, so 'abc'
                        // becomes LIKE '%abc%'. The right side must therefore be at least two
                        // characters long.
                        condition = condition + sLeftMentionned + " LIKE '%" + sRightMentionned.Substring(1, sRightMentionned.Length - 2) + "%'";
                    }
                    else
                    {
                        // A right side containing a quote gets the N prefix, making it a Unicode
                        // string literal in SQL Server, e.g. Q1_1=N'A'.
                        condition = condition + sLeftMentionned + _operator + (sRightMentionned.Contains("'") ? "N" : "") + sRightMentionned;
                    }
                }
            }

            return "(" + condition + ")";
        }
        /// <summary>
        /// Writes the test for a WR node. For every mention i of the question, column _i must be
        /// empty, NULL or outside the given codes, and the per-mention tests are joined with AND.
        /// The suffix is added even when the name is not in AliasList, which gives a single _1
        /// test. Blank codes are skipped; the others are trimmed and quote-escaped, and each
        /// element must be a string. With two mentions and codes 1 and 2 the result is roughly ( (
        /// Q2_1 = '' OR Q2_1 IS NULL OR Q2_1 NOT IN ( '1' , '2' ) ) AND ( the same for Q2_2 ) ).
        /// </summary>
        protected string BuildWRCondition(string _leftexpression, ArrayList _codes)
        {

            string condition = "";
            string leftResolvedAlias = _leftexpression;
            int leftQuestionMaxMention = 0;

            this.ExpressionIsQuestion(_leftexpression, ref leftResolvedAlias, ref leftQuestionMaxMention);

            for (int x = leftQuestionMaxMention, i = 1; i <= x; i++)
            {
                string sLeftMentionned;

                sLeftMentionned = _leftexpression + "_" + i.ToString();

                condition = condition + " ( " + sLeftMentionned + " = '' OR " + sLeftMentionned + " IS NULL ";

                // With no codes, the NOT IN part is left out and only empty or NULL values pass.
                if (_codes.Count > 0)
                {
                    condition = condition + " OR " + sLeftMentionned + " NOT IN ( ";

                    // Puts the " , " separator only between kept codes, so skipped blank codes
                    // leave no stray commas.
                    bool first = true;
                    foreach (string code in _codes)
                    {
                        if (code.Trim().Length > 0)
                        {
                            if (!first)
                            {
                                condition += " , ";
                            }
                            condition = condition + "'" + SqlFormat(code.Trim()) + "'";
                            first = false;
                        }
                    }
                    condition += " ) ";
                }
                condition += " ) ";

                if (i < x)
                {
                    condition += " AND ";
                }

            }

            return " ( " + condition + " ) ";
        }

        /// <summary>
        /// Meaningful only after GenerateWhereClause; true when any DIF or NOT node was found in
        /// the tree or after it.
        /// </summary>
        public bool HasNegativeCondition { get { return this.hasNegativeCondition; } }

        /// <summary>
        /// The negative-condition scan runs over the whole tree first, then the clause is built
        /// from the same root. _t must not be null for the scan.
        /// </summary>
        public string GenerateWhereClause(antlr.collections.AST _t)
        {
            this.hasNegativeCondition = this.FindNegativeCondition(_t);
            return buildWhereClause(_t);
        }

        /// <summary>
        /// Raised synchronously while a VALUERANGE value is built, with no null check, so a handler
        /// must be attached before such a tree is walked.
        /// </summary>
        public event ResolveRangeValuesDelegate OnResolveRangeValues;
        /// <summary>
        /// Raised synchronously for a WR value, with no null check; a handler must be attached
        /// before such a tree is walked.
        /// </summary>
        public event ResolveQuestionChoicesDelegate OnResolveQuestionChoices;

        /// <summary>
        /// Must be assigned before generation, since every comparison looks names up here.
        /// </summary>
        public SortedList AliasList { get { return this.aliasList; } set { this.aliasList = value; } }

        /// <summary>
        /// Consulted for equality tests on questions; it must be assigned before any such test is
        /// built.
        /// </summary>
        public SortedList AliasMaskList { get { return this.aliasMaskList; } set { this.aliasMaskList = value; } }

        /// <summary>
        /// Installs the token name table, indexed by the type codes above.
        /// </summary>
        public FilterSectionsGenerator()
        {
            tokenNames = tokenNames_;
        }

        /// <summary>
        /// Returns the SQL for the subtree at _t and leaves the node after it in retTree_. Binary
        /// cases call this for the first child, take retTree_ as the second child, and call again.
        /// Every case must therefore advance past exactly its own node. On a recognition error the
        /// error is reported, the walk moves to the next sibling, and whatever text was built so
        /// far, usually empty, is returned.
        /// </summary>
        public string buildWhereClause(antlr.collections.AST _t)
        {
            string buildWC;

            AST CODE16 = null;
            AST ID17 = null;
            AST NUMERICVALUE18 = null;
            AST OR19 = null;
            AST AND20 = null;
            AST NOT21 = null;
            AST VALUERANGE22 = null;

            buildWC = "";

            try
            {      // for error handling
                // A null node becomes the antlr null-tree placeholder, so the switch reads a type
                // instead of dereferencing null.
                if (_t == null) _t = ASTNULL;
                switch (_t.Type)
                {
                    // An empty filter yields an empty string; the node is only stepped over.
                    case EMPTY_TREE: {
                            AST __t2 = _t;
                            match(_t, EMPTY_TREE);
                            _t = _t.getFirstChild();
                            _t = __t2;
                            _t = _t.getNextSibling();
                            break;
                        }
                    // The root wraps a single expression, and that expression's text is the whole
                    // result.
                    case ROOT: {
                            AST __t3 = _t;
                            match(_t, ROOT);
                            _t = _t.getFirstChild();
                            buildWC = buildWhereClause(_t);
                            _t = retTree_;
                            _t = __t3;
                            _t = _t.getNextSibling();
                            break;
                        }
                    case OR: {
                            AST __t4 = _t;
                            match(_t, OR);
                            _t = _t.getFirstChild();
                            string a = buildWhereClause(_t);
                            _t = retTree_;
                            string b = buildWhereClause(_t);
                            _t = retTree_;
                            _t = __t4;
                            _t = _t.getNextSibling();
                            // Each operand is parenthesised before joining, so the grouping of the
                            // tree survives in the SQL whatever the operands contain.
                            buildWC = "( " + a + ") or ( " + b + " )";
                            break;
                        }
                    case AND: {
                            AST __t5 = _t;
                            match(_t, AND);
                            _t = _t.getFirstChild();
                            string a = buildWhereClause(_t);
                            _t = retTree_;
                            string b = buildWhereClause(_t);
                            _t = retTree_;
                            _t = __t5;
                            _t = _t.getNextSibling();
                            buildWC = "( " + a + " ) and ( " + b + ") ";
                            break;
                        }
                    case UNARY_MINUS: {
                            AST __t6 = _t;
                            match(_t, UNARY_MINUS);
                            _t = _t.getFirstChild();
                            string a = buildWhereClause(_t);
                            _t = retTree_;
                            _t = __t6;
                            _t = _t.getNextSibling();
                            buildWC = " -( " + a + " ) ";
                            break;
                        }
                    case MUL:
                        {
                            AST __t7 = _t;
                            match(_t, MUL);
                            _t = _t.getFirstChild();
                            string a = buildWhereClause(_t);
                            _t = retTree_;
                            string b = buildWhereClause(_t);
                            _t = retTree_;
                            _t = __t7;
                            _t = _t.getNextSibling();
                            buildWC = " ( " + a + " ) * ( " + b + " )";
                            break;
                        }
                    case NOT: {
                            AST __t8 = _t;
                            match(_t, NOT);
                            _t = _t.getFirstChild();
                            string a = buildWhereClause(_t);
                            _t = retTree_;
                            _t = __t8;
                            _t = _t.getNextSibling();
                            buildWC = "not (" + a + ")";
                            break;
                        }
                    // EQC compares a raw identifier with a literal value: the first child must be
                    // an ID, and the second child's type picks the form. The identifier does not
                    // pass through the ID case, so it carries no "float" suffix and its columns
                    // are named like Q1_1.
                    case EQC: {
                            AST __t9 = _t;
                            match(_t, EQC);
                            _t = _t.getFirstChild();

                            AST expr = _t;

                            match(_t, ID);
                            _t = _t.getNextSibling();
                            if (_t == null) _t = ASTNULL;
                            switch (_t.Type)
                            {
                                case CODE:
                                    {
                                        CODE16 = _t;
                                        match(_t, CODE);
                                        _t = _t.getNextSibling();
                                        // For CODE and ID values the identifier is upper-cased,
                                        // and the value is escaped and quoted. Every quoted value
                                        // contains a quote, so BuildCondition adds the N prefix
                                        // unless a mask turns the test into LIKE: code a'b gives
                                        // Q1_1=N'a''b'.
                                        buildWC = BuildCondition(expr.getText().ToUpper(), "=", "'" + SqlFormat(CODE16.getText()) + "'");
                                        break;
                                    }
                                case ID:
                                    {
                                        ID17 = _t;
                                        match(_t, ID);
                                        _t = _t.getNextSibling();

                                        buildWC = BuildCondition(expr.getText().ToUpper(), "=", "'" + SqlFormat(ID17.getText()) + "'");
                                        break;
                                    }
                                case NUMERICVALUE:
                                    {
                                        NUMERICVALUE18 = _t;
                                        match(_t, NUMERICVALUE);
                                        _t = _t.getNextSibling();

                                        // NUMERICVALUE and the keyword tokens OR, AND and NOT keep
                                        // the identifier text as written and use the token's own
                                        // text as the quoted value.
                                        buildWC = BuildCondition(expr.getText(), "=", "'" + SqlFormat(NUMERICVALUE18.getText()) + "'");
                                        break;
                                    }
                                case OR:
                                    {
                                        OR19 = _t;
                                        match(_t, OR);
                                        _t = _t.getNextSibling();

                                        buildWC = BuildCondition(expr.getText(), "=", "'" + SqlFormat(OR19.getText()) + "'");
                                        break;
                                    }
                                case AND:
                                    {
                                        AND20 = _t;
                                        match(_t, AND);
                                        _t = _t.getNextSibling();

                                        buildWC = BuildCondition(expr.getText(), "=", "'" + SqlFormat(AND20.getText()) + "'");
                                        break;
                                    }
                                case NOT:
                                    {
                                        NOT21 = _t;
                                        match(_t, NOT);
                                        _t = _t.getNextSibling();
                                        buildWC = BuildCondition(expr.getText(), "=", "'" + SqlFormat(NOT21.getText()) + "'");
                                        break;
                                    }
                                case WR:
                                    {
                                        match(_t, WR);
                                        _t = _t.getNextSibling();

                                        ArrayList resultCodes = new ArrayList();
                                        // The handler fills resultCodes with the question's
                                        // choices, which become the NOT IN list of
                                        // BuildWRCondition.
                                        this.OnResolveQuestionChoices(expr.getText(), resultCodes);
                                        buildWC = this.BuildWRCondition(expr.getText(), resultCodes);

                                        break;
                                    }
                                case VALUERANGE:
                                    {
                                        {
                                            VALUERANGE22 = _t;
                                            match(_t, VALUERANGE);
                                            _t = _t.getNextSibling();

                                            SortedListEx values = new SortedListEx();
                                            string VALUERANGE22Text = VALUERANGE22.getText();
                                            // A single value is turned into a one-value range,
                                            // e.g. 5 becomes 5-5, so the handler always receives a
                                            // range containing a dash.
                                            if (VALUERANGE22Text.IndexOf("-") < 0)
                                            {
                                                VALUERANGE22Text += "-" + VALUERANGE22Text;
                                            }
                                            // The handler fills values, and each one becomes an
                                            // equality test. These are joined with OR as ( ( c1 )
                                            // OR ( c2 ) ). If the handler adds nothing, the result
                                            // stays empty.
                                            this.OnResolveRangeValues(expr.getText(), VALUERANGE22Text, values);

                                            int paranthCount = 0;
                                            if (values.Count > 0)
                                            {
                                                buildWC = "(";
                                                foreach (string strValue in values.GetValueList())
                                                {
                                                    buildWC += " ( " + BuildCondition(expr.getText(), "=", "'" + SqlFormat(strValue) + "'") + " )";
                                                    paranthCount++;
                                                    if (paranthCount < values.Count)
                                                    {
                                                        buildWC += " OR";
                                                    }
                                                    else
                                                    {
                                                        buildWC += " )";
                                                    }
                                                }
                                            }
                                            // This break leaves the inner switch, so the
                                            // VALUERANGE case does not run into default.
                                            break;
                                        }
                                    }
                                default:
                                    {
                                        throw new NoViableAltException(_t);
                                    }
                            }
                            // Returns to the EQC node so the walk continues with its sibling,
                            // whichever value form was taken.
                            _t = __t9;
                            _t = _t.getNextSibling();
                            break;
                        }
                    case EQ: {
                            AST __t11 = _t;
                            match(_t, EQ);
                            _t = _t.getFirstChild();
                            string a = buildWhereClause(_t);
                            _t = retTree_;
                            string b = buildWhereClause(_t);
                            _t = retTree_;
                            _t = __t11;
                            _t = _t.getNextSibling();
                            if (b == "0")  // stupid but compatible
                            {
                                // Only the exact text 0 reaches here. The empty and NULL parts
                                // pass _wrEvaluation true, so all mentions must be empty, or all
                                // NULL. For Q1 with two mentions and no mask: ((Q1float_1=0 OR
                                // Q1float_2=0) or ((Q1float_1=N'' AND Q1float_2=N'') or (Q1float_1
                                // is null AND Q1float_2 is null))).
                                buildWC = "(" + BuildCondition(a, "=", b) + " or (" + BuildCondition(a, "=", "''", true) + " or " + BuildCondition(a, " is ", "null", true) + "))";
                            }
                            else
                            {
                                buildWC = BuildCondition(a, "=", b);
                            }
                            break;
                        }
                    case DIF: {
                            AST __t12 = _t;
                            match(_t, DIF);
                            _t = _t.getFirstChild();
                            string a = buildWhereClause(_t);
                            _t = retTree_;
                            string b = buildWhereClause(_t);
                            _t = retTree_;
                            _t = __t12;
                            _t = _t.getNextSibling();
                            // "<>" makes BuildCondition join mentions with AND, so every mention
                            // must differ, e.g. (Q1float_1<>3 AND Q1float_2<>3).
                            buildWC = BuildCondition(a, "<>", b);
                            break;
                        }
                    case GREATER: {
                            AST __t13 = _t;
                            match(_t, GREATER);
                            _t = _t.getFirstChild();
                            string a = buildWhereClause(_t);
                            _t = retTree_;
                            string b = buildWhereClause(_t);
                            _t = retTree_;
                            _t = __t13;
                            _t = _t.getNextSibling();
                            buildWC = BuildCondition(a, ">", b);
                            break;
                        }
                    case GREATERE: {
                            AST __t14 = _t;
                            match(_t, GREATERE);
                            _t = _t.getFirstChild();
                            string a = buildWhereClause(_t);
                            _t = retTree_;
                            string b = buildWhereClause(_t);
                            _t = retTree_;
                            _t = __t14;
                            _t = _t.getNextSibling();
                            buildWC = BuildCondition(a, ">=", b);
                            break;
                        }
                    case LESSER: {
                            AST __t15 = _t;
                            match(_t, LESSER);
                            _t = _t.getFirstChild();
                            string a = buildWhereClause(_t);
                            _t = retTree_;
                            string b = buildWhereClause(_t);
                            _t = retTree_;
                            _t = __t15;
                            _t = _t.getNextSibling();
                            buildWC = BuildCondition(a, "<", b);
                            break;
                        }
                    case LESSERE: {
                            AST __t16 = _t;
                            match(_t, LESSERE);
                            _t = _t.getFirstChild();
                            string a = buildWhereClause(_t);
                            _t = retTree_;
                            string b = buildWhereClause(_t);
                            _t = retTree_;
                            _t = __t16;
                            _t = _t.getNextSibling();
                            buildWC = BuildCondition(a, "<=", b);
                            break;
                        }
                    case ID: {
                            AST expr = _t;

                            match(_t, ID);
                            _t = _t.getNextSibling();

                            // The identifier is upper-cased and tagged with a lower-case "float"
                            // suffix. ExpressionIsQuestion strips the tag to find the alias, while
                            // the generated column names keep it.
                            buildWC = expr.getText().ToUpper() + "float";
                            break;
                        }
                    case NUMERICVALUE: {
                            AST expr = _t;

                            match(_t, NUMERICVALUE);
                            _t = _t.getNextSibling();

                            // Numeric literals, like respondent variables below, pass through
                            // verbatim with no quoting.
                            buildWC = expr.getText();
                            break;
                        }
                    case RESPONDENTVAR: {
                            AST expr = _t;

                            match(_t, RESPONDENTVAR);
                            _t = _t.getNextSibling();

                            buildWC = expr.getText();

                            break;
                        }
                    default:
                        {
                            // Any node type not handled above is a recognition error, caught just
                            // below.
                            throw new NoViableAltException(_t);
                        }
                } // end switch
            }
            catch (RecognitionException ex)
            {
                // After reporting, the walk steps to the next sibling, so the caller's use of
                // retTree_ still advances.
                reportError(ex);
                if (_t != null)
                {
                    _t = _t.getNextSibling();
                }
            }
            // Callers read retTree_ right after each call to find the next node to process.
            retTree_ = _t;
            return buildWC;
        }

        /// <summary>
        /// Names indexed by token type; indexes 0 and 2 have no token and hold placeholders.
        /// </summary>
        public static readonly string[] tokenNames_ = new string[] {
                "\"<0>\"",
                "\"EOF\"",
                "\"<2>\"",
                "\"NULL_TREE_LOOKAHEAD\"",
                "\"SEMI\"",
                "\"LP\"",
                "\"RP\"",
                "\"LC\"",
                "\"RC\"",
                "\"MINUS\"",
                "\"ID_OR_OPERATOR\"",
                "\"EQ_OR_EQC\"",
                "\"GT_OR_GTE\"",
                "\"LT_OR_LTE_DIF\"",
                "\"RESPONDENTVAR\"",
                "\"WS\"",
                "\"RANGETOKEN\"",
                "\"VALUERANGE\"",
                "\"DOT\"",
                "\"DIGIT\"",
                "\"LETTER\"",
                "\"ID_LETTER\"",
                "\"ID\"",
                "\"INT\"",
                "\"CODE\"",
                "\"NUMERICVALUE\"",
                "\"RV_A\"",
                "\"RV_L\"",
                "\"RV_Q\"",
                "\"RV_O\"",
                "\"RV_Z\"",
                "\"RV_V\"",
                "\"RV_M\"",
                "\"RV_N\"",
                "\"RV_G\"",
                "\"AND\"",
                "\"WR\"",
                "\"OR\"",
                "\"NOT\"",
                "\"NEWLINE\"",
                "\"EQ\"",
                "\"EQC\"",
                "\"DIF\"",
                "\"GREATER\"",
                "\"GREATERE\"",
                "\"LESSER\"",
                "\"LESSERE\"",
                "\"ROOT\"",
                "\"EMPTY_TREE\"",
                "\"UNARY_MINUS\"",
                "\"MUL\""
            };
    }
}
