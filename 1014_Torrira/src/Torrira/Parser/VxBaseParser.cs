/*
 * Parses a token stream into an AST for boolean filter expressions over question codes, respondent
 * variables and arithmetic comparisons. Each rule method builds its subtree through astFactory and
 * leaves it in returnAST, and the caller reads returnAST right after the call, so no further
 * parsing may run in between. Nesting runs buildTree, andItem, orItem, notItem, then boolItem,
 * which picks codeEvalExpr, arithmEvalExpr or a parenthesised andItem; arithmetic descends through
 * arithmExpr, expItem and arithmItem. Recognised items and errors go out through virtual fire
 * hooks, which do nothing here.
 */
using System;

using antlr.collections;

namespace Torrira.Parser {

using BitSet                     = antlr.collections.impl.BitSet;
using Token                      = antlr.Token;
public class VxBaseParser : antlr.LLkParser
{
	/// <summary>
	/// Token type numbers shared with the lexer. Each value is also the index of its name in
	/// tokenNames_, so the two lists must change together.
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
	/// <summary>
	/// Only buildTree creates ROOT and EMPTY_TREE nodes, as the top of a parsed expression or of
	/// empty input.
	/// </summary>
	public const int ROOT = 47;
	public const int EMPTY_TREE = 48;
	public const int UNARY_MINUS = 49;
	public const int MUL = 50;
	

        /// <summary>
        /// Extension points called as parts are recognised. By default they do nothing and the bool
        /// ones return false, a result that no caller in this class reads.
        /// </summary>
        public virtual void fireAstRecognized(antlr.collections.AST ast) {
        }
        
        public virtual void fireRespondentVariableRecognized(Token token) {
        }
        
        public virtual bool fireQuestionAliasRecognized(Token token, QuestionContext context) {
		    return false;
        }
        
        public virtual bool fireQuestionChoiceRecognized(Token question, Token choice) {
		    return false;
        }

        public virtual bool fireQuestionChoiceRangeRecognized(Token question, Token choice, string _range) {
		    return false;
        }

        public virtual void fireExceptionGenerated(antlr.RecognitionException ex) {
        }

        public virtual void fireErrorGenerated(string s) {
        }
        
        public virtual void fireWarningGenerated(string s) {
        }
        
	/// <summary>
	/// Routing the base reporting methods to the hooks means errors and warnings surface only if a
	/// subclass overrides fireExceptionGenerated, fireErrorGenerated or fireWarningGenerated.
	/// </summary>
	public override void reportError(antlr.RecognitionException ex) {
        fireExceptionGenerated(ex);
						
	}
	public override void reportError(String s) {
        fireErrorGenerated(s);
	}

	public override void reportWarning(String s) {
        fireWarningGenerated(s);
	}
	
    /// <summary>
    /// Tells fireQuestionAliasRecognized where a question appeared: qcGeneral for the question
    /// before a code comparison, qcFloat for one used inside arithmetic.
    /// </summary>
    public enum QuestionContext
    {
        qcGeneral = 0,
        qcFloat = 1
    }
        
    /// <summary>
    /// Every constructor calls this, so token names are available to error messages and the AST
    /// factory exists before any rule creates nodes.
    /// </summary>
    protected void initialize()
    {
        tokenNames = tokenNames_;
        initializeFactory();
    }

    protected VxBaseParser(antlr.TokenBuffer tokenBuf, int k) : base(tokenBuf,k)
    {
        initialize();
    }

    /// <summary>
    /// The public constructors fix lookahead at one token; the rules only ever inspect LA(1) and
    /// LT(1).
    /// </summary>
    public VxBaseParser(antlr.TokenBuffer tokenBuf) : this(tokenBuf,1)
    {
    }

    protected VxBaseParser(antlr.TokenStream lexer, int k) : base(lexer,k)
    {
            initialize();
    }

    public VxBaseParser(antlr.TokenStream lexer) : this(lexer,1)
    {
    }
    
    /// <summary>
    /// Takes input state shared with another parser over the same input; lookahead is one token
    /// here as well.
    /// </summary>
    public VxBaseParser(antlr.ParserSharedInputState state) : base(state,1)
    {
            initialize();
    }

	/// <summary>
	/// Entry rule. Through returnAST it yields a ROOT node with the whole expression as its child,
	/// or an EMPTY_TREE node with no child when the input starts at EOF.
	/// </summary>
	public void buildTree() //throws RecognitionException, TokenStreamException
	{
		
		returnAST = null;
		antlr.ASTPair currentAST = new antlr.ASTPair();
		antlr.collections.AST buildTree_AST = null;
		antlr.collections.AST andItem_AST = null;
		
		try {      // for error handling
			// These tokens are the only ones that can begin an expression; anything else,
			// including a leading AND or OR, is a syntax error.
			switch ( LA(1) )
			{
			case LP:
			case RESPONDENTVAR:
			case ID:
			case NUMERICVALUE:
			case NOT:
			{
				andItem();
				if (0 == inputState.guessing)
				{
					andItem_AST = (AST)returnAST;
					astFactory.addASTChild(currentAST, returnAST);
				}
				if ( 0==inputState.guessing )
				{
					buildTree_AST = (AST)currentAST.root;
					buildTree_AST = (AST)astFactory.make( (new antlr.collections.impl.ASTArray(2)).add(astFactory.create(ROOT,"Root")).add(buildTree_AST));
					;
					
                                        // The hook receives the bare expression subtree, not the
                                        // ROOT wrapper built just above.
                                        fireAstRecognized(andItem_AST);
                                
					// make lastCreated the root node
					currentAST.root = buildTree_AST;
					
					// move buildTree_AST to child field of last created,
					// or to root as child field if no children added
					if ( (buildTree_AST != null) && (buildTree_AST.getFirstChild() != null) ) {
						currentAST.child = buildTree_AST.getFirstChild();
					} else {
						currentAST.child = buildTree_AST;
					}
					
					// advance the "pointer-to-next-buildTree_AST-slot" to the end of the buildTree_AST
					currentAST.advanceChildToEnd();
				}
				buildTree_AST = currentAST.root;
				break;
			}
			case EOF:
			{
				if ( 0==inputState.guessing )
				{
					buildTree_AST = (AST)currentAST.root;
					// Nothing was parsed, so currentAST.root is null and the EMPTY_TREE node ends
					// up with no child.
					buildTree_AST = (AST)astFactory.make( (new antlr.collections.impl.ASTArray(2)).add(astFactory.create(EMPTY_TREE,"Empty tree")).add(buildTree_AST));
					;
					
					// make lastCreated the root node
					currentAST.root = buildTree_AST;
					
					// move buildTree_AST to child field of last created,
					// or to root as child field if no children added
					if ( (buildTree_AST != null) && (buildTree_AST.getFirstChild() != null) ) {
						currentAST.child = buildTree_AST.getFirstChild();
					} else {
						currentAST.child = buildTree_AST;
					}
					
					// advance the "pointer-to-next-buildTree_AST-slot" to the end of the buildTree_AST
					currentAST.advanceChildToEnd();
				}
				buildTree_AST = currentAST.root;
				break;
			}
			default:
			{
				throw new antlr.NoViableAltException(LT(1), getFilename());
			}
			 }
		}
		catch (antlr.RecognitionException ex) {
			// Every rule recovers this way. While a syntactic predicate is guessing, the exception
			// is rethrown so the guess fails; otherwise it is reported, the offending token is
			// consumed, and input is skipped up to a token in this rule's resynchronisation set.
			if (0 == inputState.guessing)
			{
				reportError(ex);
				consume();
				consumeUntil(tokenSet_0_);
			}
			else
			{
				throw;
			}
		}
		returnAST = buildTree_AST;
	}
	
	/// <summary>
	/// AND is the loosest operator because each of its operands is an orItem, so a AND b OR c
	/// parses as a AND (b OR c).
	/// </summary>
	public void andItem() //throws RecognitionException, TokenStreamException
	{
		
		returnAST = null;
		antlr.ASTPair currentAST = new antlr.ASTPair();
		antlr.collections.AST andItem_AST = null;
		antlr.collections.AST orItem_AST = null;
		
		try {      // for error handling
			orItem();
			if (0 == inputState.guessing)
			{
				orItem_AST = (AST)returnAST;
				astFactory.addASTChild(currentAST, returnAST);
			}
			{    // ( ... )*
				for (;;)
				{
					if ((LA(1)==AND))
					{
						antlr.collections.AST tmp2_AST = null;
						tmp2_AST = (AST)astFactory.create(LT(1));
						// The AND token becomes the new root over everything built so far, so a
						// AND b AND c gives AND(AND(a, b), c), associating left.
						astFactory.makeASTRoot(currentAST, tmp2_AST);
						match(AND);
						orItem();
						if (0 == inputState.guessing)
						{
							orItem_AST = (AST)returnAST;
							astFactory.addASTChild(currentAST, returnAST);
						}
					}
					else
					{
						break;
					}
					
				}
			}    // ( ... )*
			andItem_AST = (AST)currentAST.root;
		}
		catch (antlr.RecognitionException ex) {
			if (0 == inputState.guessing)
			{
				reportError(ex);
				consume();
				consumeUntil(tokenSet_1_);
			}
			else
			{
				throw;
			}
		}
		returnAST = andItem_AST;
	}
	
	/// <summary>
	/// OR binds tighter than AND and is built the same left-associative way, with each OR token
	/// made root over the tree so far.
	/// </summary>
	public void orItem() //throws RecognitionException, TokenStreamException
	{
		
		returnAST = null;
		antlr.ASTPair currentAST = new antlr.ASTPair();
		antlr.collections.AST orItem_AST = null;
		antlr.collections.AST notItem_AST = null;
		
		try {      // for error handling
			notItem();
			if (0 == inputState.guessing)
			{
				notItem_AST = (AST)returnAST;
				astFactory.addASTChild(currentAST, returnAST);
			}
			{    // ( ... )*
				for (;;)
				{
					if ((LA(1)==OR))
					{
						antlr.collections.AST tmp3_AST = null;
						tmp3_AST = (AST)astFactory.create(LT(1));
						astFactory.makeASTRoot(currentAST, tmp3_AST);
						match(OR);
						notItem();
						if (0 == inputState.guessing)
						{
							notItem_AST = (AST)returnAST;
							astFactory.addASTChild(currentAST, returnAST);
						}
					}
					else
					{
						break;
					}
					
				}
			}    // ( ... )*
			orItem_AST = (AST)currentAST.root;
		}
		catch (antlr.RecognitionException ex) {
			if (0 == inputState.guessing)
			{
				reportError(ex);
				consume();
				consumeUntil(tokenSet_2_);
			}
			else
			{
				throw;
			}
		}
		returnAST = orItem_AST;
	}
	
	/// <summary>
	/// Takes at most one NOT per item. The NOT node becomes the root and the following boolItem its
	/// only child.
	/// </summary>
	public void notItem() //throws RecognitionException, TokenStreamException
	{
		
		returnAST = null;
		antlr.ASTPair currentAST = new antlr.ASTPair();
		antlr.collections.AST notItem_AST = null;
		antlr.collections.AST boolItem_AST = null;
		
		try {      // for error handling
			switch ( LA(1) )
			{
			case NOT:
			{
				antlr.collections.AST tmp4_AST = null;
				tmp4_AST = (AST)astFactory.create(LT(1));
				astFactory.makeASTRoot(currentAST, tmp4_AST);
				match(NOT);
				// Falls into the operand branch, so NOT is followed by exactly the same operand
				// parsing as an item without it.
				goto case LP;
			}
			case LP:
			case RESPONDENTVAR:
			case ID:
			case NUMERICVALUE:
			{
				boolItem();
				if (0 == inputState.guessing)
				{
					boolItem_AST = (AST)returnAST;
					astFactory.addASTChild(currentAST, returnAST);
				}
				notItem_AST = (AST)currentAST.root;
				break;
			}
			default:
			{
				throw new antlr.NoViableAltException(LT(1), getFilename());
			}
			 }
		}
		catch (antlr.RecognitionException ex) {
			if (0 == inputState.guessing)
			{
				reportError(ex);
				consume();
				consumeUntil(tokenSet_3_);
			}
			else
			{
				throw;
			}
		}
		returnAST = notItem_AST;
	}
	
	/// <summary>
	/// Chooses the operand form by trial parsing in a fixed order: a question code comparison, then
	/// an arithmetic comparison, then a parenthesised sub-expression.
	/// </summary>
	public void boolItem() //throws RecognitionException, TokenStreamException
	{
		
		returnAST = null;
		antlr.ASTPair currentAST = new antlr.ASTPair();
		antlr.collections.AST boolItem_AST = null;
		antlr.collections.AST andItem_AST = null;
		
		try {      // for error handling
			bool synPredMatched16 = false;
			// First trial: ID followed by EQC. mark and rewind restore the input position
			// afterwards. Raising inputState.guessing keeps the guarded hooks and AST attachments
			// from running during the trial.
			if ((LA(1)==ID))
			{
				int _m16 = mark();
				synPredMatched16 = true;
				inputState.guessing++;
				try {
					{
						match(ID);
						match(EQC);
					}
				}
				catch (antlr.RecognitionException)
				{
					synPredMatched16 = false;
				}
				rewind(_m16);
				inputState.guessing--;
			}
			if ( synPredMatched16 )
			{
				codeEvalExpr();
				if (0 == inputState.guessing)
				{
					astFactory.addASTChild(currentAST, returnAST);
				}
				boolItem_AST = (AST)currentAST.root;
			}
			else
			{
				// Second trial, run only when the first failed: an arithmetic expression followed
				// by any comparison operator. Because it runs before the LP check below, any
				// parenthesised input it accepts is parsed as arithmetic rather than as a group.
				bool synPredMatched20 = false;
				if ((tokenSet_4_.member(LA(1))))
				{
					int _m20 = mark();
					synPredMatched20 = true;
					inputState.guessing++;
					try {
						{
							arithmExpr();
							{
								switch ( LA(1) )
								{
								case EQ:
								{
									match(EQ);
									break;
								}
								case DIF:
								{
									match(DIF);
									break;
								}
								case LESSER:
								{
									match(LESSER);
									break;
								}
								case LESSERE:
								{
									match(LESSERE);
									break;
								}
								case GREATER:
								{
									match(GREATER);
									break;
								}
								case GREATERE:
								{
									match(GREATERE);
									break;
								}
								default:
								{
									throw new antlr.NoViableAltException(LT(1), getFilename());
								}
								 }
							}
						}
					}
					catch (antlr.RecognitionException)
					{
						synPredMatched20 = false;
					}
					rewind(_m20);
					inputState.guessing--;
				}
				if ( synPredMatched20 )
				{
					arithmEvalExpr();
					if (0 == inputState.guessing)
					{
						astFactory.addASTChild(currentAST, returnAST);
					}
					boolItem_AST = (AST)currentAST.root;
				}
				else if (LA(1)==LP) {
					match(LP);
					andItem();
					if (0 == inputState.guessing)
					{
						andItem_AST = (AST)returnAST;
						astFactory.addASTChild(currentAST, returnAST);
					}
					match(RP);
					boolItem_AST = (AST)currentAST.root;
				}
				else
				{
					throw new antlr.NoViableAltException(LT(1), getFilename());
				}
			}
		}
		catch (antlr.RecognitionException ex) {
			if (0 == inputState.guessing)
			{
				reportError(ex);
				consume();
				consumeUntil(tokenSet_3_);
			}
			else
			{
				throw;
			}
		}
		returnAST = boolItem_AST;
	}
	
	/// <summary>
	/// Parses question EQC value into a tree with EQC as root and the question and the value as its
	/// two children. The question and the chosen value are reported through the hooks.
	/// </summary>
	public void codeEvalExpr() //throws RecognitionException, TokenStreamException
	{
		
		returnAST = null;
		antlr.ASTPair currentAST = new antlr.ASTPair();
		antlr.collections.AST codeEvalExpr_AST = null;
		antlr.Token  questionToken = null;
		antlr.collections.AST questionToken_AST = null;
		antlr.Token  codeToken = null;
		antlr.collections.AST codeToken_AST = null;
		antlr.Token  idToken = null;
		antlr.collections.AST idToken_AST = null;
		antlr.Token  orToken = null;
		antlr.collections.AST orToken_AST = null;
		antlr.Token  andToken = null;
		antlr.collections.AST andToken_AST = null;
		antlr.Token  notToken = null;
		antlr.collections.AST notToken_AST = null;
		antlr.Token  wrToken = null;
		antlr.collections.AST wrToken_AST = null;
		antlr.Token  valueToken = null;
		antlr.collections.AST valueToken_AST = null;
		antlr.Token  rangeToken = null;
		antlr.collections.AST rangeToken_AST = null;
		
        // Cleared when the question ID fails to match, so a choice hook never fires for a question
        // that was not an ID.
        bool bRecognize = true;
		
		try {      // for error handling
			try {      // for error handling
				questionToken = LT(1);
				questionToken_AST = (AST)astFactory.create(questionToken);
				astFactory.addASTChild(currentAST, questionToken_AST);
				match(ID);
				if (0==inputState.guessing) {
					
				                           this.fireQuestionAliasRecognized(questionToken, QuestionContext.qcGeneral);
					    
				}
			}
			catch (antlr.RecognitionException ex) {
				// On a bad question token the error is reported but nothing is consumed, so
				// parsing carries on by trying EQC against that same token.
				if (0 == inputState.guessing)
				{
					reportError(ex);
					bRecognize = false;
				}
				else
				{
					throw;
				}
			}
			// Matched outside the inner try blocks, so a missing EQC falls to the outer handler,
			// which consumes and resynchronises.
			antlr.collections.AST tmp7_AST = null;
			tmp7_AST = (AST)astFactory.create(LT(1));
			astFactory.makeASTRoot(currentAST, tmp7_AST);
			match(EQC);
			{
				try {      // for error handling
					switch ( LA(1) )
					{
					case CODE:
					{
						codeToken = LT(1);
						codeToken_AST = (AST)astFactory.create(codeToken);
						astFactory.addASTChild(currentAST, codeToken_AST);
						match(CODE);
						if (0==inputState.guessing) {
							
							            if( bRecognize )
							                this.fireQuestionChoiceRecognized(questionToken, codeToken);

							    
						}
						break;
					}
					case ID:
					{
						idToken = LT(1);
						idToken_AST = (AST)astFactory.create(idToken);
						astFactory.addASTChild(currentAST, idToken_AST);
						match(ID);
						if (0==inputState.guessing) {
							
						    if( bRecognize )
						        this.fireQuestionChoiceRecognized(questionToken, idToken);
						    
						}
						break;
					}
					// OR, AND and NOT are accepted as choice values here, so in question EQC AND
					// the AND is a value, not an operator.
					case OR:
					{
						orToken = LT(1);
						orToken_AST = (AST)astFactory.create(orToken);
						astFactory.addASTChild(currentAST, orToken_AST);
						match(OR);
						if (0==inputState.guessing) {
							
						    if( bRecognize )
						        this.fireQuestionChoiceRecognized(questionToken, orToken);
						    
						}
						break;
					}
					case AND:
					{
						andToken = LT(1);
						andToken_AST = (AST)astFactory.create(andToken);
						astFactory.addASTChild(currentAST, andToken_AST);
						match(AND);
						if (0==inputState.guessing) {
							
						    if( bRecognize )
						        this.fireQuestionChoiceRecognized(questionToken, andToken);
						    
						}
						break;
					}
					case NOT:
					{
						notToken = LT(1);
						notToken_AST = (AST)astFactory.create(notToken);
						astFactory.addASTChild(currentAST, notToken_AST);
						match(NOT);
						if (0==inputState.guessing) {
							
						    if( bRecognize )
						        this.fireQuestionChoiceRecognized(questionToken, notToken);
						    
						}
						break;
					}
					// WR is attached to the tree but fires no hook.
					case WR:
					{
						wrToken = LT(1);
						wrToken_AST = (AST)astFactory.create(wrToken);
						astFactory.addASTChild(currentAST, wrToken_AST);
						match(WR);
						break;
					}
					case NUMERICVALUE:
					{
						valueToken = LT(1);
						valueToken_AST = (AST)astFactory.create(valueToken);
						astFactory.addASTChild(currentAST, valueToken_AST);
						match(NUMERICVALUE);
						if (0==inputState.guessing) {
							if( bRecognize )
							    this.fireQuestionChoiceRecognized(questionToken, valueToken);
							    
						}
						break;
					}
					case VALUERANGE:
					{
						rangeToken = LT(1);
						rangeToken_AST = (AST)astFactory.create(rangeToken);
						astFactory.addASTChild(currentAST, rangeToken_AST);
						match(VALUERANGE);
						if (0==inputState.guessing) {
							
						    // Range values get their own hook, which receives the node text as the
						    // range.
						    if (bRecognize) this.fireQuestionChoiceRangeRecognized(questionToken, rangeToken, rangeToken_AST.getText());
						    
						}
						break;
					}
					default:
					{
						throw new antlr.NoViableAltException(LT(1), getFilename());
					}
					 }
				}
				catch (antlr.RecognitionException ex) {
					// An invalid value is reported without consuming anything. The EQC node is
					// left with only the question child, and the bad token stays in the input.
					if (0 == inputState.guessing)
					{
						reportError(ex);
					}
					else
					{
						throw;
					}
				}
			}
			codeEvalExpr_AST = (AST)currentAST.root;
		}
		catch (antlr.RecognitionException ex) {
			if (0 == inputState.guessing)
			{
				reportError(ex);
				consume();
				consumeUntil(tokenSet_3_);
			}
			else
			{
				throw;
			}
		}
		returnAST = codeEvalExpr_AST;
	}
	
	/// <summary>
	/// Thin wrapper over expItem that adds its own resynchronisation set. boolItem's second trial
	/// and arithmItem's parentheses both call it.
	/// </summary>
	public void arithmExpr() //throws RecognitionException, TokenStreamException
	{
		
		returnAST = null;
		antlr.ASTPair currentAST = new antlr.ASTPair();
		antlr.collections.AST arithmExpr_AST = null;
		antlr.collections.AST expItem_AST = null;
		
		try {      // for error handling
			expItem();
			if (0 == inputState.guessing)
			{
				expItem_AST = (AST)returnAST;
				astFactory.addASTChild(currentAST, returnAST);
			}
			arithmExpr_AST = (AST)currentAST.root;
		}
		catch (antlr.RecognitionException ex) {
			if (0 == inputState.guessing)
			{
				reportError(ex);
				consume();
				consumeUntil(tokenSet_5_);
			}
			else
			{
				throw;
			}
		}
		returnAST = arithmExpr_AST;
	}

	/// <summary>
	/// Builds a comparison with the operator as root and the left and right arithmetic expressions
	/// as its children. Only the six comparison operators are accepted; EQC is handled by
	/// codeEvalExpr instead.
	/// </summary>
	public void arithmEvalExpr() //throws RecognitionException, TokenStreamException
	{
		
		returnAST = null;
		antlr.ASTPair currentAST = new antlr.ASTPair();
		antlr.collections.AST arithmEvalExpr_AST = null;
		antlr.collections.AST expItem_AST = null;
		
		try {      // for error handling
			arithmExpr();
			if (0 == inputState.guessing)
			{
				expItem_AST = (AST)returnAST;
				astFactory.addASTChild(currentAST, returnAST);
			}
			{
				switch ( LA(1) )
				{
				case EQ:
				{
					antlr.collections.AST tmp8_AST = null;
					tmp8_AST = (AST)astFactory.create(LT(1));
					astFactory.makeASTRoot(currentAST, tmp8_AST);
					match(EQ);
					break;
				}
				case DIF:
				{
					antlr.collections.AST tmp9_AST = null;
					tmp9_AST = (AST)astFactory.create(LT(1));
					astFactory.makeASTRoot(currentAST, tmp9_AST);
					match(DIF);
					break;
				}
				case LESSER:
				{
					antlr.collections.AST tmp10_AST = null;
					tmp10_AST = (AST)astFactory.create(LT(1));
					astFactory.makeASTRoot(currentAST, tmp10_AST);
					match(LESSER);
					break;
				}
				case LESSERE:
				{
					antlr.collections.AST tmp11_AST = null;
					tmp11_AST = (AST)astFactory.create(LT(1));
					astFactory.makeASTRoot(currentAST, tmp11_AST);
					match(LESSERE);
					break;
				}
				case GREATER:
				{
					antlr.collections.AST tmp12_AST = null;
					tmp12_AST = (AST)astFactory.create(LT(1));
					astFactory.makeASTRoot(currentAST, tmp12_AST);
					match(GREATER);
					break;
				}
				case GREATERE:
				{
					antlr.collections.AST tmp13_AST = null;
					tmp13_AST = (AST)astFactory.create(LT(1));
					astFactory.makeASTRoot(currentAST, tmp13_AST);
					match(GREATERE);
					break;
				}
				default:
				{
					throw new antlr.NoViableAltException(LT(1), getFilename());
				}
				 }
			}
			// expItem_AST is reused to hold the right-hand side; its earlier value is not read
			// again.
			arithmExpr();
			if (0 == inputState.guessing)
			{
				expItem_AST = (AST)returnAST;
				astFactory.addASTChild(currentAST, returnAST);
			}
			arithmEvalExpr_AST = (AST)currentAST.root;
		}
		catch (antlr.RecognitionException ex) {
			if (0 == inputState.guessing)
			{
				reportError(ex);
				consume();
				consumeUntil(tokenSet_3_);
			}
			else
			{
				throw;
			}
		}
		returnAST = arithmEvalExpr_AST;
	}
	
	/// <summary>
	/// Parses one or more arithmetic items written side by side with no operator token between
	/// them. The items are chained as siblings with no parent node, and the caller attaches the
	/// whole chain.
	/// </summary>
	public void expItem() //throws RecognitionException, TokenStreamException
	{
		
		returnAST = null;
		antlr.ASTPair currentAST = new antlr.ASTPair();
		antlr.collections.AST expItem_AST = null;
		antlr.collections.AST arithmItem_AST = null;
		
		try {      // for error handling
			arithmItem();
			if (0 == inputState.guessing)
			{
				arithmItem_AST = (AST)returnAST;
				astFactory.addASTChild(currentAST, returnAST);
			}
			{    // ( ... )*
				for (;;)
				{
					// Continues while the next token is in tokenSet_4_, the same test boolItem
					// uses before its arithmetic trial.
					if ((tokenSet_4_.member(LA(1))))
					{
						arithmItem();
						if (0 == inputState.guessing)
						{
							arithmItem_AST = (AST)returnAST;
							astFactory.addASTChild(currentAST, returnAST);
						}
					}
					else
					{
						break;
					}
					
				}
			}    // ( ... )*
			expItem_AST = (AST)currentAST.root;
		}
		catch (antlr.RecognitionException ex) {
			if (0 == inputState.guessing)
			{
				reportError(ex);
				consume();
				consumeUntil(tokenSet_5_);
			}
			else
			{
				throw;
			}
		}
		returnAST = expItem_AST;
	}
	
	/// <summary>
	/// Parses a single arithmetic operand: a question ID, a respondent variable, a numeric literal,
	/// or a parenthesised arithmetic expression. Only the ID and RESPONDENTVAR cases fire hooks.
	/// </summary>
	public void arithmItem() //throws RecognitionException, TokenStreamException
	{
		
		returnAST = null;
		antlr.ASTPair currentAST = new antlr.ASTPair();
		antlr.collections.AST arithmItem_AST = null;
		antlr.Token  id = null;
		antlr.collections.AST id_AST = null;
		antlr.Token  resp = null;
		antlr.collections.AST resp_AST = null;
		
		try {      // for error handling
			switch ( LA(1) )
			{
			case ID:
			{
				id = LT(1);
				id_AST = (AST)astFactory.create(id);
				astFactory.addASTChild(currentAST, id_AST);
				match(ID);
				if (0==inputState.guessing) {
					
				                // Question IDs inside arithmetic are reported with qcFloat, unlike
				                // the qcGeneral used in codeEvalExpr.
				                fireQuestionAliasRecognized(id, QuestionContext.qcFloat);
					            
				}
				arithmItem_AST = (AST)currentAST.root;
				break;
			}
			case RESPONDENTVAR:
			{
				resp = LT(1);
				resp_AST = (AST)astFactory.create(resp);
				astFactory.addASTChild(currentAST, resp_AST);
				match(RESPONDENTVAR);
				if (0==inputState.guessing) {
					fireRespondentVariableRecognized(resp);
				}
				arithmItem_AST = (AST)currentAST.root;
				break;
			}
			case NUMERICVALUE:
			{
				antlr.collections.AST tmp15_AST = null;
				tmp15_AST = (AST)astFactory.create(LT(1));
				astFactory.addASTChild(currentAST, tmp15_AST);
				match(NUMERICVALUE);
				arithmItem_AST = (AST)currentAST.root;
				break;
			}
			// The parentheses get no node; the inner arithmetic tree is attached in their place.
			case LP:
			{
				match(LP);
				arithmExpr();
				if (0 == inputState.guessing)
				{
					astFactory.addASTChild(currentAST, returnAST);
				}
				match(RP);
				arithmItem_AST = (AST)currentAST.root;
				break;
			}
			default:
			{
				throw new antlr.NoViableAltException(LT(1), getFilename());
			}
			 }
		}
		catch (antlr.RecognitionException ex) {
			if (0 == inputState.guessing)
			{
				reportError(ex);
				consume();
				consumeUntil(tokenSet_6_);
			}
			else
			{
				throw;
			}
		}
		returnAST = arithmItem_AST;
	}
	
	/// <summary>
	/// Keeps an AST factory already set on the instance and creates one only when none exists; the
	/// node type limit is applied either way.
	/// </summary>
	private void initializeFactory()
	{
		if (astFactory == null)
		{
			astFactory = new antlr.ASTFactory();
		}
		initializeASTFactory( astFactory );
	}
	
	/// <summary>
	/// MUL is the highest token type, so every node type this parser creates falls within the
	/// factory's range.
	/// </summary>
	public static void initializeASTFactory( antlr.ASTFactory factory )
	{
		factory.setMaxNodeType(MUL);
	}
	
	/// <summary>
	/// Indexed by token type. Positions 0 and 2 have no token constant and hold placeholder names.
	/// </summary>
	public static readonly string[] tokenNames_ = new string[] {
		@"""<0>""",
		@"""EOF""",
		@"""<2>""",
		@"""NULL_TREE_LOOKAHEAD""",
		@"""SEMI""",
		@"""LP""",
		@"""RP""",
		@"""LC""",
		@"""RC""",
		@"""MINUS""",
		@"""ID_OR_OPERATOR""",
		@"""EQ_OR_EQC""",
		@"""GT_OR_GTE""",
		@"""LT_OR_LTE_DIF""",
		@"""RESPONDENTVAR""",
		@"""WS""",
		@"""RANGETOKEN""",
		@"""VALUERANGE""",
		@"""DOT""",
		@"""DIGIT""",
		@"""LETTER""",
		@"""ID_LETTER""",
		@"""ID""",
		@"""INT""",
		@"""CODE""",
		@"""NUMERICVALUE""",
		@"""RV_A""",
		@"""RV_L""",
		@"""RV_Q""",
		@"""RV_O""",
		@"""RV_Z""",
		@"""RV_V""",
		@"""RV_M""",
		@"""RV_N""",
		@"""RV_G""",
		@"""AND""",
		@"""WR""",
		@"""OR""",
		@"""NOT""",
		@"""NEWLINE""",
		@"""EQ""",
		@"""EQC""",
		@"""DIF""",
		@"""GREATER""",
		@"""GREATERE""",
		@"""LESSER""",
		@"""LESSERE""",
		@"""ROOT""",
		@"""EMPTY_TREE""",
		@"""UNARY_MINUS""",
		@"""MUL"""
	};
	
	/// <summary>
	/// Each tokenSet_N_ is a BitSet indexed by token type and built from the longs below. The rules
	/// use them as the tokens to skip to after an error.
	/// </summary>
	private static long[] mk_tokenSet_0_()
	{
		long[] data = { 2L, 0L};
		return data;
	}
	public static readonly BitSet tokenSet_0_ = new BitSet(mk_tokenSet_0_());
	private static long[] mk_tokenSet_1_()
	{
		long[] data = { 66L, 0L};
		return data;
	}
	public static readonly BitSet tokenSet_1_ = new BitSet(mk_tokenSet_1_());
	private static long[] mk_tokenSet_2_()
	{
		long[] data = { 34359738434L, 0L};
		return data;
	}
	public static readonly BitSet tokenSet_2_ = new BitSet(mk_tokenSet_2_());
	private static long[] mk_tokenSet_3_()
	{
		long[] data = { 171798691906L, 0L};
		return data;
	}
	public static readonly BitSet tokenSet_3_ = new BitSet(mk_tokenSet_3_());
	/// <summary>
	/// tokenSet_4_ is not used for error recovery but as the lookahead test in boolItem and
	/// expItem.
	/// </summary>
	private static long[] mk_tokenSet_4_()
	{
		long[] data = { 37765152L, 0L};
		return data;
	}
	public static readonly BitSet tokenSet_4_ = new BitSet(mk_tokenSet_4_());
	private static long[] mk_tokenSet_5_()
	{
		long[] data = { 137610752163906L, 0L};
		return data;
	}
	public static readonly BitSet tokenSet_5_ = new BitSet(mk_tokenSet_5_());
	private static long[] mk_tokenSet_6_()
	{
		long[] data = { 137610789929058L, 0L};
		return data;
	}
	public static readonly BitSet tokenSet_6_ = new BitSet(mk_tokenSet_6_());
	
}

}
