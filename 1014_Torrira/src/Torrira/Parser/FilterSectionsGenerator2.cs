/*
 * Turns a parsed filter expression tree into SQL WHERE-clause text that tests respondents' stored
 * responses. buildWhereClause recurses over the tree by node type. Leaves return text: upper-cased
 * IDs with the float suffix, numbers and respondent variables. Logical nodes wrap their subresults
 * in AND, OR or NOT, and comparison nodes pass both operand strings to BuildCondition.
 * BuildCondition uses ExpressionIsQuestion and AliasList to decide which sides are question
 * aliases, then fills an EXISTS or NOT EXISTS subquery template. AliasList, AliasMaskList and both
 * resolve events must be set before GenerateWhereClause runs, since they are used without null
 * checks.
 */
namespace Torrira.Parser
{
	using System;
	using Torrira.Common.Collections;
	



public class FilterSectionsGenerator2 : antlr.TreeParser
{
	/// <summary>
	/// Token type numbers matched against node Type; each constant equals the index of its name in
	/// tokenNames_, so a type can be turned back into its name.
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
		/// {0} is the question alias, {1} the SQL operator and {2} the literal. The subquery is
		/// tied to the outer row by ResRespondent = RpsRespondent. {2} sits inside single quotes,
		/// so callers pass it through SqlFormat first.
		/// </summary>
		private const string ResponseExistConditionFormat = "EXISTS (SELECT 1 FROM Response WITH (nolock) WHERE ResRespondent = RpsRespondent AND RpsQuestion = '{0}' AND RpsContent {1} '{2}' AND RpsType = 0)";
		/// <summary>
		/// Numeric form: empty or null contents are excluded before dbo.ConvertToFloat, and {2} is
		/// inserted unquoted as a number.
		/// </summary>
		private const string FloatResponseExistConditionFormat = "EXISTS (SELECT 1 FROM Response WITH (nolock) WHERE ResRespondent = RpsRespondent AND RpsQuestion = '{0}' AND RpsContent <> '' AND RpsContent Is Not Null AND dbo.ConvertToFloat(RpsContent) {1} {2} AND RpsType = 0)";
		/// <summary>
		/// Substring match, used for '=' when the alias mask marks the question as a string type.
		/// </summary>
		private const string ResponseExistLikeConditionFormat = "EXISTS (SELECT 1 FROM Response WITH (nolock) WHERE ResRespondent = RpsRespondent AND RpsQuestion = '{0}' AND RpsContent LIKE '%{1}%' AND RpsType = 0)";
		/// <summary>
		/// Tests a column rather than a subquery. For alias Q1 this gives ((Q1float_1=0) or
		/// ((Q1float_1=N'') or (Q1float_1 is null))), so a zero also matches blank or missing
		/// values.
		/// </summary>
		private const string ResponseZeroConditionFormat = "(({0}float_1=0) or (({0}float_1=N'') or ({0}float_1 is null)))";
		/// <summary>
		/// '&lt;&gt;' is expressed as the absence of any response equal to the value, not as a
		/// row-level inequality.
		/// </summary>
		private const string ResponseNotExistConditionFormat = "NOT EXISTS (SELECT 1 FROM Response WITH (nolock) WHERE ResRespondent = RpsRespondent AND RpsQuestion = '{0}' AND RpsContent = '{1}' AND RpsType = 0)";
		private const string FloatResponseNotExistConditionFormat = "NOT EXISTS (SELECT 1 FROM Response WITH (nolock) WHERE ResRespondent = RpsRespondent AND RpsQuestion = '{0}' AND RpsContent <> '' AND RpsContent Is Not Null AND dbo.ConvertToFloat(RpsContent) = {1} AND RpsType = 0)";
		/// <summary>
		/// Both sides are questions: {0} and {2} are the two aliases, and {1} compares their
		/// contents for the same respondent through a self-join.
		/// </summary>
		private const string ResponsesMatchConditionFormat = "EXISTS (SELECT 1 FROM Response r1 WITH (nolock) INNER JOIN Response r2 WITH (nolock) on r1.RpsContent {1} r2.RpsContent WHERE ResRespondent =  r1.RpsRespondent and ResRespondent = r2.RpsRespondent and  r1.RpsType = 0 AND r2.RpsType = 0 AND r1.RpsQuestion = '{0}' and r2.RpsQuestion = '{2}' )";
		/// <summary>
		/// ID leaves get this suffix appended; ExpressionIsQuestion strips it again and reports the
		/// operand as numeric.
		/// </summary>
		private const string FloatAliasSuffix = "float";
		
		/// <summary>
		/// Keys are upper-case aliases and values are boxed ints giving the highest mention number,
		/// cast back in ExpressionIsQuestion.
		/// </summary>
		private System.Collections.SortedList aliasList;
		/// <summary>
		/// Keys are aliases and values are space-separated mask strings read by UseLikeForQuestion.
		/// </summary>
		private System.Collections.SortedList aliasMaskList;

		/// <summary>
		/// Masks that turn '=' into a LIKE search; they are compared case-insensitively.
		/// </summary>
		protected System.Collections.Generic.List<string> StringTypeMasks = new System.Collections.Generic.List<string>(new[]{"$L", "$P", "$@", "$SQL", "$T"});

		/// <summary>
		/// Doubles single quotes so the text can sit inside a SQL string literal, e.g. it's becomes
		/// it''s. Null or empty input comes back unchanged.
		/// </summary>
		private string SqlFormat(string _input)
		{
			if (String.IsNullOrEmpty(_input))
			{
				return _input;
			}
			_input = _input.Replace("'", "''");
			return _input;
		}
		
		/// <summary>
		/// Recomputed by each GenerateWhereClause call before the clause is built.
		/// </summary>
		public bool HasNegativeCondition
		{
			get; private set;
		}

		/// <summary>
		/// Preorder walk over first-child and next-sibling links, so the root's siblings are
		/// scanned too. A DIF or NOT node returns true without visiting its own children. Recursion
		/// depth grows with the length of sibling chains.
		/// </summary>
		protected bool FindNegativeCondition(antlr.collections.AST _t)
		{
			if (_t.Type == DIF || _t.Type == NOT)
			{
				return true;
			}
			
			bool _result = false;
			
			antlr.collections.AST temp = _t.getFirstChild();
			if (temp != null)
			{
				_result = FindNegativeCondition(temp);
			}
			
			temp = _t.getNextSibling();
			if (temp != null)
			{
				_result = FindNegativeCondition(temp) || _result;
			}
			
			return _result;
		}

		/// <summary>
		/// Example: "Q1float" loses its suffix, giving isFloat true, and becomes "Q1". If Q1 is a
		/// key, the alias is Q1 and the mention count comes from the list. Otherwise the alias is
		/// the untouched input and the count is 1, but isFloat keeps whatever the suffix check set.
		/// An input of exactly "float" is not stripped.
		/// </summary>
		protected bool ExpressionIsQuestion(
			string _expression,
			ref string _resolvedAlias,
			ref int _questionMaxMention,
			ref bool isFloat
		)
		{
			string _tempExpression = _expression;

			isFloat = false;

			if (_tempExpression != FloatAliasSuffix && _tempExpression.EndsWith(FloatAliasSuffix))
			{
				_tempExpression = _tempExpression.Substring(0, _tempExpression.Length - FloatAliasSuffix.Length);
				isFloat = true;
			}

			_tempExpression = _tempExpression.ToUpper();
			if (aliasList.ContainsKey(_tempExpression))
			{
				_resolvedAlias = _tempExpression;
				_questionMaxMention = (int) aliasList[_tempExpression];
				return true;
			}
			
			_resolvedAlias = _expression;
			_questionMaxMention = 1;
			return false;
		}

		protected string BuildCondition(
			string			_leftexpression,
			string			_operator,
			string			_rightexpression
		)
		{
			return BuildCondition(_leftexpression, _operator, _rightexpression, false);
		}
		
		/// <summary>
		/// Four cases by which side resolves to a question: neither (plain text), left, right, or
		/// both (the response-match template). Float flags are ignored when both sides are
		/// questions.
		/// </summary>
		protected string BuildCondition(
			string			_leftexpression,
			string			_operator,
			string			_rightexpression,
			bool			_wrEvaluation
		)
		{
			string _leftalias = _leftexpression;
			string _rightalias = _rightexpression;
			
			int _leftquestionmaxmention = 0;
			int _rightquestionmaxmention = 0;

			bool isFloat_left = false;
			bool isFloat_right = false;

			bool _leftexpressioniaquestion = ExpressionIsQuestion(_leftexpression, ref _leftalias, ref _leftquestionmaxmention, ref isFloat_left);
			bool _rightexpressioniaquestion = ExpressionIsQuestion(_rightexpression, ref _rightalias, ref _rightquestionmaxmention, ref isFloat_right);
			
			if (!_leftexpressioniaquestion && !_rightexpressioniaquestion)
			{
				return string.Format("{0} {1} {2}", _leftexpression, _operator, _rightexpression);
			}
			
			if (_leftexpressioniaquestion && !_rightexpressioniaquestion)
			{
				return BuildLiteralCompareCondition(_leftalias, _operator, _rightexpression, isFloat_left);
			}
			
			// Only the right side is a question: the operands swap places but the operator is
			// passed as is.
			if (!_leftexpressioniaquestion)
			{
				return BuildLiteralCompareCondition(_rightalias, _operator, _leftexpression, isFloat_right);
			}

			return string.Format(ResponsesMatchConditionFormat, _leftalias, _operator, _rightalias);
		}

		/// <summary>
		/// The order of checks matters. '&lt;&gt;' wins first, then LIKE for string masks, then the
		/// float zero case, then the general templates. Example: ("Q1", "=", "'0'", isFloat true,
		/// no string mask) reaches the zero template. Float templates take the unescaped value, and
		/// the others take the quote-doubled literal.
		/// </summary>
		protected string BuildLiteralCompareCondition(string questionAlias, string _operator, string value, bool isFloat)
		{
			// Removes the quotes that the EQC branches wrap around values, so they are not doubled
			// by SqlFormat.
			value = value.Trim('\'');
			string literal = SqlFormat(value);
			_operator = _operator.Trim();
			
			if (_operator == "<>" & isFloat)
			{
				return String.Format(FloatResponseNotExistConditionFormat, questionAlias, value);
			}
			
			if (_operator == "<>")
			{
				return String.Format(ResponseNotExistConditionFormat, questionAlias, literal);
			}

			if (_operator == "=" && UseLikeForQuestion(questionAlias))
			{
				return String.Format(ResponseExistLikeConditionFormat, questionAlias, literal);
			}

			if (_operator == "=" && value == "0" & isFloat)
			{
				return String.Format(ResponseZeroConditionFormat, questionAlias);
			}
			
			if (isFloat)
			{
				return String.Format(FloatResponseExistConditionFormat, questionAlias, _operator, value);
			}

			return String.Format(ResponseExistConditionFormat, questionAlias, _operator, literal);
		}

		/// <summary>
		/// The alias must match a key exactly. For a mask value "$N $L", the split yields "$L", so
		/// the result is true.
		/// </summary>
		protected bool UseLikeForQuestion(string alias)
		{
			if (aliasMaskList.ContainsKey(alias))
			{
				var val = (string) aliasMaskList[alias];
				if (!String.IsNullOrEmpty(val))
				{
					var strings = val.Split(' ');
					return ContainsStringTypeMask(strings);
				}
			}
			
			return false;
		}

		protected bool ContainsStringTypeMask(string[] masks)
		{
			foreach (string mask in masks)
			{
				if (IsStringTypeMask(mask))
				{
					return true;
				}
			}
			return false;
		}

		protected bool IsStringTypeMask(string mask)
		{
			foreach (string stringTypeMask in StringTypeMasks)
			{
				if (String.Compare(mask, stringTypeMask, StringComparison.OrdinalIgnoreCase) == 0)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// For mentions 1 through the alias's max mention, emits ( Q_i = '' OR Q_i IS NULL OR Q_i
		/// NOT IN ('c1' , 'c2') ) and joins the groups with AND. The column names use the raw
		/// expression, not the resolved alias. Example: Q2 with max mention 2 and codes 1, 2 gives
		/// groups for Q2_1 and Q2_2. Blank codes are skipped, and the NOT IN part is omitted when
		/// the list is empty.
		/// </summary>
		protected string BuildWRCondition(string _leftexpression, System.Collections.ArrayList _codes)
		{
			string _condition = "";
			
			string _leftalias = _leftexpression;
			
			int _leftquestionmaxmention = 0;

			bool isFloat = false;

			ExpressionIsQuestion(_leftexpression,  ref _leftalias,  ref _leftquestionmaxmention, ref isFloat);
			
			// The upper bound is read once from the alias lookup; an unknown alias gives one
			// mention.
			for (int _mentionnumber = _leftquestionmaxmention, _i = 1; _i <= _mentionnumber; _i++)
			{
				string _question = _leftexpression + "_" + _i;
				_condition += " ( " + _question + " = '' OR " + _question + " IS NULL ";
				if (_codes.Count > 0)
				{
					_condition += " OR " + _question + " NOT IN ( ";
					bool _first = true;
					foreach (string _code in _codes)
					{
						if (_code.Trim().Length > 0)
						{
							if (!_first)
							{
								_condition += " , ";
							}
							
							_condition += "'" + SqlFormat(_code.Trim()) + "'";
							
							_first = false;
						}
					}
					
					_condition += " ) ";
				}
				
				_condition += " ) ";
				
				if (_i < _mentionnumber)
				{
					_condition += " AND ";
				}
			}
			
			return " ( " + _condition + " ) ";
		}

		public string GenerateWhereClause(antlr.collections.AST _t)
		{
			return GenerateWhereClause(_t, false);
		}

		/// <summary>
		/// The negative-condition scan runs before building, so HasNegativeCondition describes the
		/// tree just processed.
		/// </summary>
		public string GenerateWhereClause(antlr.collections.AST _t, bool idOnly)
		{
			HasNegativeCondition = FindNegativeCondition(_t);

			return buildWhereClause(_t);
		}
		
		/// <summary>
		/// Raised during building for VALUERANGE and WR operands of EQC nodes; handlers fill the
		/// collection passed to them.
		/// </summary>
		public event ResolveRangeValuesDelegate		OnResolveRangeValues;
		public event ResolveQuestionChoicesDelegate	OnResolveQuestionChoices;

		public System.Collections.SortedList AliasList
		{
			get
			{
				return aliasList;
			}
			set
			{
				aliasList = value;
			}
		}
		
		public System.Collections.SortedList AliasMaskList
		{
			get
			{
				return aliasMaskList;
			}
			set
			{
				aliasMaskList = value;
			}
		}
		
/// <summary>
/// Hands the token name table to the base tree parser.
/// </summary>
public FilterSectionsGenerator2()
	{
		tokenNames = tokenNames_;
	}

	/// <summary>
	/// Returns the condition text for the node at _t and leaves retTree_ at that node's next
	/// sibling. Callers read retTree_ to reach a second operand. Binary cases descend to the first
	/// child, build it, then build the node retTree_ points to. Afterwards they restore the saved
	/// node and step past it.
	/// </summary>
	public  string  buildWhereClause(antlr.collections.AST _t)
{
		
		string _condition;
		
		antlr.collections.AST buildWhereClause_AST_in = (_t == null) ? null : (antlr.collections.AST) _t;
		antlr.collections.AST id = null;
		antlr.collections.AST c = null;
		antlr.collections.AST s = null;
		antlr.collections.AST n = null;
		antlr.collections.AST _i = null;
		antlr.collections.AST _a = null;
		antlr.collections.AST _n = null;
		
		_condition = "";
		
		try {      // for error handling
			// Null is replaced by ASTNULL so the switch can read a Type.
			if (_t == null) _t = ASTNULL;
			switch ( _t.Type )
			{
			// An empty filter yields an empty string.
			case EMPTY_TREE:
			{
				antlr.collections.AST __t8 = _t;
				antlr.collections.AST tmp1_AST_in = (antlr.collections.AST)_t;
				match(_t,EMPTY_TREE);
				_t = _t.getFirstChild();
				_t = __t8;
				_t = _t.getNextSibling();
				break;
			}
			case ROOT:
			{
				antlr.collections.AST __t10 = _t;
				antlr.collections.AST tmp2_AST_in = (antlr.collections.AST)_t;
				match(_t,ROOT);
				_t = _t.getFirstChild();
				// ROOT passes its single child's result through unchanged.
				_condition = buildWhereClause(_t);
				_t = retTree_;
				_t = __t10;
				_t = _t.getNextSibling();
				break;
			}
			case OR:
			{
				antlr.collections.AST __t12 = _t;
				antlr.collections.AST tmp3_AST_in = (antlr.collections.AST)_t;
				match(_t,OR);
				_t = _t.getFirstChild();
				string __or1 = buildWhereClause(_t);
				_t = retTree_;
				string __or2 = buildWhereClause(_t);
				_t = retTree_;
				_t = __t12;
				_t = _t.getNextSibling();
				
						// Each side is parenthesised, so nested AND/OR keep their tree precedence,
						// e.g. (A)\r\n\t OR (B).
						_condition = string.Format("({0})\r\n\t OR ({1})", __or1, __or2);
				break;
			}
			case AND:
			{
				antlr.collections.AST __t13 = _t;
				antlr.collections.AST tmp4_AST_in = (antlr.collections.AST)_t;
				match(_t,AND);
				_t = _t.getFirstChild();
				string __and1 = buildWhereClause(_t);
				_t = retTree_;
				string __and2 = buildWhereClause(_t);
				_t = retTree_;
				_t = __t13;
				_t = _t.getNextSibling();
				
						_condition = string.Format("({0})\r\n\tAND ({1})", __and1, __and2);
				break;
			}
			case UNARY_MINUS:
			{
				antlr.collections.AST __t14 = _t;
				antlr.collections.AST tmp5_AST_in = (antlr.collections.AST)_t;
				match(_t,UNARY_MINUS);
				_t = _t.getFirstChild();
				string __or1 = buildWhereClause(_t);
				_t = retTree_;
				_t = __t14;
				_t = _t.getNextSibling();
				_condition = " -( " +  __or1 + " ) ";
				break;
			}
			case MUL:
			{
				antlr.collections.AST __t15 = _t;
				antlr.collections.AST tmp6_AST_in = (antlr.collections.AST)_t;
				match(_t,MUL);
				_t = _t.getFirstChild();
				string __or1 = buildWhereClause(_t);
				_t = retTree_;
				string __or2 = buildWhereClause(_t);
				_t = retTree_;
				_t = __t15;
				_t = _t.getNextSibling();
				_condition = " ( " +  __or1 + " ) * ( " + __or2 + " )";
				break;
			}
			case NOT:
			{
				antlr.collections.AST __t16 = _t;
				antlr.collections.AST tmp7_AST_in = (antlr.collections.AST)_t;
				match(_t,NOT);
				_t = _t.getFirstChild();
				string __or1 = buildWhereClause(_t);
				_t = retTree_;
				_t = __t16;
				_t = _t.getNextSibling();
				_condition = "not (" + __or1 + ")";
				break;
			}
			// The first child must be an ID; the type of the second child chooses how the value is
			// built. Example: EQC(q1, CODE 3) calls BuildCondition("Q1", "=", "'3'"). If Q1 is in
			// AliasList, this yields EXISTS (... RpsQuestion = 'Q1' AND RpsContent = '3' ...).
			case EQC:
			{
				antlr.collections.AST __t17 = _t;
				antlr.collections.AST tmp8_AST_in = (antlr.collections.AST)_t;
				match(_t,EQC);
				_t = _t.getFirstChild();
				antlr.collections.AST tmp9_AST_in = (antlr.collections.AST)_t;
				match(_t,ID);
				id = (antlr.collections.AST)_t;
				_t = _t.getNextSibling();
				if (_t == null) _t = ASTNULL;
				switch ( _t.Type )
				{
				case CODE:
				{
					antlr.collections.AST tmp10_AST_in = (antlr.collections.AST)_t;
					match(_t,CODE);
					c = (antlr.collections.AST)_t;
					_t = _t.getNextSibling();
					_condition = BuildCondition(id.getText().ToUpper(), "=", "'" + c.getText() + "'" );
					break;
				}
				case ID:
				{
					antlr.collections.AST tmp11_AST_in = (antlr.collections.AST)_t;
					match(_t,ID);
					s = (antlr.collections.AST)_t;
					_t = _t.getNextSibling();
					_condition = BuildCondition(id.getText().ToUpper(), "=", "'" + s.getText() + "'" );
					break;
				}
				case NUMERICVALUE:
				{
					antlr.collections.AST tmp12_AST_in = (antlr.collections.AST)_t;
					match(_t,NUMERICVALUE);
					n = (antlr.collections.AST)_t;
					_t = _t.getNextSibling();
					_condition = BuildCondition(id.getText(), "=", "'" + n.getText() + "'" );
					break;
				}
				// OR, AND and NOT tokens in value position are treated as literal codes by using
				// their text.
				case OR:
				{
					antlr.collections.AST tmp13_AST_in = (antlr.collections.AST)_t;
					match(_t,OR);
					_i = (antlr.collections.AST)_t;
					_t = _t.getNextSibling();
					_condition = BuildCondition(id.getText(), "=", "'" + _i.getText() + "'" );
					break;
				}
				case AND:
				{
					antlr.collections.AST tmp14_AST_in = (antlr.collections.AST)_t;
					match(_t,AND);
					_a = (antlr.collections.AST)_t;
					_t = _t.getNextSibling();
					_condition = BuildCondition(id.getText(), "=", "'" + _a.getText() + "'" );
					break;
				}
				case NOT:
				{
					antlr.collections.AST tmp15_AST_in = (antlr.collections.AST)_t;
					match(_t,NOT);
					_n = (antlr.collections.AST)_t;
					_t = _t.getNextSibling();
					_condition = BuildCondition(id.getText(), "=", "'" + _n.getText() + "'" );
					break;
				}
				// Choice codes for the question are gathered through the event and then turned
				// into an unanswered-or-other test by BuildWRCondition.
				case WR:
				{
					antlr.collections.AST tmp16_AST_in = (antlr.collections.AST)_t;
					match(_t,WR);
					_t = _t.getNextSibling();
					
							System.Collections.ArrayList		_choicecodes = new System.Collections.ArrayList();
							OnResolveQuestionChoices(id.getText(), _choicecodes);
							_condition = BuildWRCondition(id.getText(), _choicecodes);
				
					break;
				}
				// A single value such as "5" becomes "5-5" before the handler resolves it. Each
				// resolved value becomes an equality test, and the tests are joined with OR.
				// Values 1 and 2 give ( ( cond1 ) OR ( cond2 ) ). If nothing is resolved, the
				// condition stays empty.
				case VALUERANGE:
				{
					antlr.collections.AST tmp17_AST_in = (antlr.collections.AST)_t;
					match(_t,VALUERANGE);
					antlr.collections.AST _vr1 = (antlr.collections.AST)_t;
					_t = _t.getNextSibling();
					Torrira.Common.Collections.SortedListEx _vr1values = new Torrira.Common.Collections.SortedListEx();
					string _valuerange = _vr1.getText();
					if (_valuerange.IndexOf("-") < 0)
					{
						_valuerange += "-" + _valuerange;
					}
					OnResolveRangeValues(id.getText(), _valuerange, _vr1values);
					int _tempindex = 0;
					if(_vr1values.Count>0)
					{
						_condition="(";
						foreach(string _vr1value in _vr1values.GetValueList())
						{
						
							_condition = _condition + " ( "+BuildCondition(id.getText(), "=", "'" + _vr1value + "'")+" )";
							_tempindex++;
							if (_tempindex < _vr1values.Count)
							{
								_condition = _condition + " OR";
							}
							else
							{
								_condition = _condition + " )";
							}
						}
					}
					break;
				}
				default:
				{
					throw new antlr.NoViableAltException(_t);
				}
				 }
				// Restores the EQC node so the next step moves to its sibling instead of staying
				// inside its children.
				_t = __t17;
				_t = _t.getNextSibling();
				break;
			}
			// Operands come from the recursion, so an ID leaf arrives as "Q1float" and a number as
			// raw text. GREATER(q1, 5) therefore reaches BuildCondition("Q1float", ">", "5") and
			// the float EXISTS template.
			case EQ:
			{
				antlr.collections.AST __t27 = _t;
				antlr.collections.AST tmp18_AST_in = (antlr.collections.AST)_t;
				match(_t,EQ);
				_t = _t.getFirstChild();
				string __op1 = buildWhereClause(_t);
				_t = retTree_;
				string __op2 = buildWhereClause(_t);
				_t = retTree_;
				_t = __t27;
				_t = _t.getNextSibling();
				_condition = BuildCondition(__op1, "=", __op2);
				break;
			}
			case DIF:
			{
				antlr.collections.AST __t28 = _t;
				antlr.collections.AST tmp19_AST_in = (antlr.collections.AST)_t;
				match(_t,DIF);
				_t = _t.getFirstChild();
				string __op1 = buildWhereClause(_t);
				_t = retTree_;
				string __op2 = buildWhereClause(_t);
				_t = retTree_;
				_t = __t28;
				_t = _t.getNextSibling();
				// BuildLiteralCompareCondition turns this operator into a NOT EXISTS subquery when
				// one side is a question.
				_condition = BuildCondition(__op1, "<>", __op2);
				break;
			}
			case GREATER:
			{
				antlr.collections.AST __t29 = _t;
				antlr.collections.AST tmp20_AST_in = (antlr.collections.AST)_t;
				match(_t,GREATER);
				_t = _t.getFirstChild();
				string __op1 = buildWhereClause(_t);
				_t = retTree_;
				string __op2 = buildWhereClause(_t);
				_t = retTree_;
				_t = __t29;
				_t = _t.getNextSibling();
				_condition = BuildCondition(__op1, ">", __op2);
				break;
			}
			case GREATERE:
			{
				antlr.collections.AST __t30 = _t;
				antlr.collections.AST tmp21_AST_in = (antlr.collections.AST)_t;
				match(_t,GREATERE);
				_t = _t.getFirstChild();
				string __op1 = buildWhereClause(_t);
				_t = retTree_;
				string __op2 = buildWhereClause(_t);
				_t = retTree_;
				_t = __t30;
				_t = _t.getNextSibling();
				_condition = BuildCondition(__op1, ">=", __op2);
				break;
			}
			case LESSER:
			{
				antlr.collections.AST __t31 = _t;
				antlr.collections.AST tmp22_AST_in = (antlr.collections.AST)_t;
				match(_t,LESSER);
				_t = _t.getFirstChild();
				string __op1 = buildWhereClause(_t);
				_t = retTree_;
				string __op2 = buildWhereClause(_t);
				_t = retTree_;
				_t = __t31;
				_t = _t.getNextSibling();
				_condition = BuildCondition(__op1, "<", __op2);
				break;
			}
			case LESSERE:
			{
				antlr.collections.AST __t32 = _t;
				antlr.collections.AST tmp23_AST_in = (antlr.collections.AST)_t;
				match(_t,LESSERE);
				_t = _t.getFirstChild();
				string __op1 = buildWhereClause(_t);
				_t = retTree_;
				string __op2 = buildWhereClause(_t);
				_t = retTree_;
				_t = __t32;
				_t = _t.getNextSibling();
				_condition = BuildCondition(__op1, "<=", __op2);
				break;
			}
			case ID:
			{
				antlr.collections.AST tmp24_AST_in = (antlr.collections.AST)_t;
				match(_t,ID);
				antlr.collections.AST resolveId = (antlr.collections.AST)_t;
				_t = _t.getNextSibling();
				// Upper-casing matches the AliasList keys, and the suffix marks the operand for
				// numeric comparison.
				_condition = resolveId.getText().ToUpper() + FloatAliasSuffix;
				break;
			}
			case NUMERICVALUE:
			{
				antlr.collections.AST tmp25_AST_in = (antlr.collections.AST)_t;
				match(_t,NUMERICVALUE);
				antlr.collections.AST resolveNumericValues = (antlr.collections.AST)_t;
				_t = _t.getNextSibling();
				_condition = resolveNumericValues.getText();
				break;
			}
			// Respondent variables pass through as their raw text and are not alias-resolved
			// unless they match an AliasList key.
			case RESPONDENTVAR:
			{
				antlr.collections.AST tmp26_AST_in = (antlr.collections.AST)_t;
				match(_t,RESPONDENTVAR);
				antlr.collections.AST resolveRespondentValues = (antlr.collections.AST)_t;
				_t = _t.getNextSibling();
				_condition = resolveRespondentValues.getText();
				break;
			}
			default:
			{
				throw new antlr.NoViableAltException(_t);
			}
			 }
		}
		catch (antlr.RecognitionException ex) {
			// After reporting, the walk skips to the next sibling so the parent can continue;
			// _condition keeps whatever was set before the error.
			reportError(ex);
			if (_t!=null) {_t = _t.getNextSibling();}
		}
		// Set on both the success path and the error path, since callers depend on it to find the
		// next operand.
		retTree_ = _t;
		return _condition;
	}
	
	
	/// <summary>
	/// Indexed by token type number; each name is stored with surrounding double quotes.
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
	
	}
	
	}
