/*
 * Wraps a generated ANTLR parser so that a host application, including COM clients through the
 * class attributes, can parse an expression string and receive callbacks. buildTree first screens
 * the string with regular expressions. It then lexes the string into VxToken objects and runs an
 * InnerParser, whose overridden fire hooks raise VxParser's events and fill a fresh ParsingResult.
 * For alias, choice and range callbacks, the handler must set Recognized on the
 * VxExternalRecognition it receives, or the hook throws a RecognitionException.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using antlr;
using antlr.collections;
using Torrira.Parser;
using System.Runtime.InteropServices;

namespace Torrira.Parser
{
	#region Delegates
	// AST and Parse events
	public delegate void AstRecognizedDelegate(VxParser parser, AST ast);

	// question alias management support:
	// =========================================================
	// - allows token to be added to the alias list.
	public delegate void QuestionAliasRecognizedDelegate(VxParser parser,
	                                                     VxToken token,
	                                                     VxExternalRecognition rec);

	// question choice (response) alias management support:
	// =========================================================
	// - allows choice alias token to be added to the list
	public delegate void QuestionChoiceRecognizedDelegate(VxParser parser,
	                                                      VxToken question,
	                                                      VxToken choice,
	                                                      VxExternalRecognition rec);

	public delegate void ResolveQuestionChoicesDelegate(string _questionAlias,
	                                             System.Collections.ArrayList _codelist);

	public delegate void QuestionChoiceRangeRecognizedDelegate(VxParser parser,
		VxToken   _question,
		VxToken _choiceRange,
		VxExternalRecognition _rec);

	// parsing events
	public delegate void ParserExceptionGeneratedDelegate(VxParser parser, RecognitionExceptionWrapper ex);
	public delegate void ParserErrorGeneratedDelegate(VxParser parser, String s);
	public delegate void ParserWarningGeneratedDelegate(VxParser parser, String s);
	#endregion

	/// <summary>
	/// VxParser class wrapper to provide better delegates support.
	/// Makes ITorriraParser interface available for COM-VB6(VC++) apps.
	/// </summary>
	[Guid("40DEC7C4-6971-45ab-9917-9CD87469F9ED")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ComSourceInterfaces("Torrira.Parser.ITorriraParserEvents")]
	public class VxParser
	{
		public event AstRecognizedDelegate               OnTreeRecognized;
		public event QuestionAliasRecognizedDelegate     OnQuestionAliasRecognized;
		public event QuestionChoiceRecognizedDelegate    OnQuestionChoiceRecognized;
		public event ResolveQuestionChoicesDelegate      OnResolveQuestionChoices;
		/// <summary>
		/// fireQuestionChoiceRangeRecognized raises this event for choice ranges.
		/// </summary>
		public event QuestionChoiceRangeRecognizedDelegate   onChoiceRangeRecognized;
		public event ParserExceptionGeneratedDelegate    OnExceptionGenerated;
		public event ParserErrorGeneratedDelegate        OnErrorGenerated;
		public event ParserWarningGeneratedDelegate      OnWarningGenerated;

		/// <summary>
		/// Routes the generated VxBaseParser's notification hooks to the owning VxParser and into
		/// one ParsingResult. The hooks dereference owner and result, so both are set at
		/// construction.
		/// </summary>
		private class InnerParser : VxBaseParser
		{
			public VxParser owner;
			public ParsingResult result;

			private void Init(VxParser owner, ParsingResult result)
			{
				this.owner = owner;
				this.result = result;
			}

			public InnerParser(VxParser owner, ParsingResult result, TokenBuffer tokenBuf) : base(tokenBuf)
			{	Init(owner, result);
			}

			public InnerParser(VxParser owner, ParsingResult result, TokenStream lexer) : base(lexer)
			{	Init(owner, result);	
			}

			public InnerParser(VxParser owner, ParsingResult result, ParserSharedInputState state) : base(state)
			{	Init(owner, result);
			}

			public override void fireAstRecognized(AST ast)
			{
				if (owner.OnTreeRecognized != null)
					owner.OnTreeRecognized(owner, ast);
			}

			/// <summary>
			/// Accepts or rejects a question alias. A handler must set rec.Recognized, or the
			/// method throws a RecognitionException carrying the token's text, line and column.
			/// With no handler attached, every alias is rejected.
			/// </summary>
			public override bool fireQuestionAliasRecognized(Token token, VxBaseParser.QuestionContext context)
			{
				VxExternalRecognition rec = new VxExternalRecognition();
				if (owner.OnQuestionAliasRecognized != null)
					owner.OnQuestionAliasRecognized(owner, (VxToken)token, rec);
			
				if (rec.Recognized)
				{
					// The switch has no default, so tokens in any other context are still indexed
					// in the alias lists but kept in neither token list.
					switch (context)
					{
						case QuestionContext.qcGeneral:
							result.QuestionTokens.Add(token);
							break;
						case QuestionContext.qcFloat:
							result.FloatQuestionTokens.Add(token);
							break;
					}
				
					// Keys are upper-cased, so 'q1' and 'Q1' share one entry in both sorted lists.
					string s = token.getText().ToUpper();
				
					// building alias list. if alias is already exist
					//        - update its MaxMention field if necessary			
					if (!result.AliasList.ContainsKey(s))
					{
						// Only the first sighting of an alias creates its entry, and later
						// sightings leave it as it is. A value of zero or less, including the
						// default 0 when the handler sets nothing, is stored as 1; for example, -3
						// becomes 1.
						int n = rec.QuestionMaxMention;
						if (n <= 0)
							n = 1;
						result.AliasList.Add(s, n);
					}
				
					if (!result.AliasMaskList.ContainsKey(s))
					{
						// Stores the handler's mask, or the empty string if it set none, again
						// only on the first occurrence.
						result.AliasMaskList.Add(s, rec.QuestionMask);
					}
					return true;
				}
				else
					throw new RecognitionException( 
						String.Format("invalid alias: [\"{0}\",line={1},col={2}]",
							token.getText(),
							token.getLine(),
							token.getColumn())
						, token.getFilename(),
						  token.getLine(),
						  token.getColumn());
			}

			/// <summary>
			/// Validates a choice against its question alias through the handler, and records
			/// nothing in the result.
			/// </summary>
			public override bool fireQuestionChoiceRecognized(Token question, Token choice)
			{
				VxExternalRecognition rec = new VxExternalRecognition();
				if (owner.OnQuestionChoiceRecognized != null)
					owner.OnQuestionChoiceRecognized(owner, (VxToken)question, (VxToken)choice, rec);

				if (rec.Recognized)
					return true;
				else
					throw new RecognitionException(
							String.Format("invalid choice for alias \"{0}\": [\"{1}\",line={2},col={3}]",
								question.getText(),
								choice.getText(),
								choice.getLine(),
								choice.getColumn()),
							choice.getFilename(),
							choice.getLine(),
							choice.getColumn());
			}

			/// <summary>
			/// Respondent variables are collected without any handler check.
			/// </summary>
			public override void fireRespondentVariableRecognized(Token token)
			{
				result.RespondentVariables.Add(token);
			}

			/// <summary>
			/// The _range text is not passed to the handler. The error message puts the range
			/// token's text through index {3} but reports the question token's position.
			/// </summary>
			public override bool fireQuestionChoiceRangeRecognized(Token _question, Token _choiceRange, string _range)
				
			{
				VxExternalRecognition rec = new VxExternalRecognition();
				if (owner.onChoiceRangeRecognized != null)
					owner.onChoiceRangeRecognized(owner, (VxToken)_question, (VxToken)_choiceRange, rec);

				if (rec.Recognized)
					return true;
				else
					throw new RecognitionException(
						String.Format("invalid range: [\"{0}\",range={3} ,line={1},col={2}]",
						_question.getText(),
						_question.getLine(),
						_question.getColumn(),
						_choiceRange.getText()),
						_question.getFilename(),
						_question.getLine(),
						_question.getColumn());
			}
		
			#region ANTLR Generated Notification
			/// <summary>
			/// The error is recorded in Errors before the event is raised, so the result holds it
			/// even when no handler is attached.
			/// </summary>
			public override void fireExceptionGenerated(RecognitionException ex)
			{
				result.Errors.Add(ex);
				if (owner.OnExceptionGenerated != null)
					owner.OnExceptionGenerated(owner, new RecognitionExceptionWrapper(ex));
			}

			public override void fireErrorGenerated(String s)
			{
				// Plain error strings are wrapped in System.Exception, so Errors can hold both
				// RecognitionException and Exception objects.
				result.Errors.Add(new System.Exception(s));
				if (owner.OnErrorGenerated != null)
					owner.OnErrorGenerated(owner, s);
			}

			/// <summary>
			/// Warnings reach only the event handler and are not added to the result.
			/// </summary>
			public override void fireWarningGenerated(String s)
			{
				if (owner.OnWarningGenerated != null)
					owner.OnWarningGenerated(owner, s);
			}
			#endregion
		}

		/// <summary>
		/// Screens the raw string before lexing. Any match throws a RecognitionException with no
		/// file or position. The first pattern catches '#' and digits followed by other characters,
		/// such as '#12a'. The second catches a minus after '#' and digits that is followed by
		/// anything other than '#': '#1-5' matches, '#1-#2' does not. The last two reject '=OR' or
		/// '=AND' in any case when a non-word character or the end of the string follows, so '=or '
		/// matches but '=ORANGE' does not.
		/// </summary>
		private static void PrevalidateExpression(String _equation)
		{
			AssertNotExist("#\\d*[^0-9\\s-\\)]+\\d*[\\s-\\)]?", _equation);
            AssertNotExist("#\\d*-[^#]", _equation);
			AssertNotExist("(?i:=OR)(\\W|$)", _equation, "Keyword 'OR' cannot be used in this context '{0}'");
			AssertNotExist("(?i:=AND)(\\W|$)", _equation, "Keyword 'AND' cannot be used in this context '{0}'");
		}

		private static void AssertNotExist(String _regEx, String _equation)
		{
			AssertNotExist(new Regex(_regEx), _equation);
		}

		private static void AssertNotExist(String _regEx, String _equation, String _message)
		{
			AssertNotExist(new Regex(_regEx), _equation, _message);
		}

		private static void AssertNotExist(Regex _regEx, String _equation)
		{
			AssertNotExist(_regEx, _equation, "[Invalid expression near '{0}']");
		}

		/// <summary>
		/// Only the first match is reported, and its text replaces {0} in the message.
		/// </summary>
		private static void AssertNotExist(Regex _regEx, String _equation, String _message)
		{
			Match s = _regEx.Match(_equation);
			if (s.Success)
				throw new RecognitionException(String.Format(_message, s.Value));
		}
	

		/// <summary>
		/// A null equation is treated as empty. A RecognitionException from prevalidation, or from
		/// a hook whose handler rejects a token, leaves the call without returning a result.
		/// </summary>
		public ParsingResult buildTree(String equation)
		{
			if (equation == null)
				equation = "";
			PrevalidateExpression(equation);

			// == first pass -> lexer ==
			VxLexer lexer = new VxLexer(new StringReader(equation));
			// Set before the parser reads tokens, so every token is a VxToken, the type the hooks
			// cast to.
			lexer.setTokenCreator(new VxTokenCreator());
			ParsingResult result = new ParsingResult();
            // Binding the parser to this instance and the new result makes hooks raised during
            // parsing fire this object's events and fill this result.
            InnerParser parser = new InnerParser(this, result, lexer);
			// == second pass -> parser ==
			parser.buildTree();
			// The tree is read after parsing finishes and is stored alongside the lists the hooks
			// filled.
			result.ast = parser.getAST();

            // ready to go on
			return result;
		}

	}
}
