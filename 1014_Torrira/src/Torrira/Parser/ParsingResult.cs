using System;
using System.Runtime.InteropServices;
using System.Collections;
using antlr;
using antlr.collections.impl;
using Torrira.Parser;
using antlr.collections;

namespace Torrira.Parser
{
	/// <summary>
	/// ParserResult Class.
	/// Should to be contained in AST Parsing process result.
	/// </summary>
	/// <remarks>
	/// ParserResult Class.
	/// Should to be contained in AST Parsing process result.
	/// </remarks>
	[Guid("1350006F-9506-44c9-9ADE-C65944101CD0")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class ParsingResult
	{
		/// <summary>
		/// Stays null until buildTree copies in the parser's tree. A result is returned only after
		/// that.
		/// </summary>
		public AST ast = null;
	
		public ArrayList QuestionTokens = new ArrayList();
		public ArrayList FloatQuestionTokens = new ArrayList();
		public ArrayList RespondentVariables = new ArrayList();
		// content alias list. alias -> maximum mention
		public SortedList AliasList = new SortedList();
		/// <summary>
		/// Holds both RecognitionException objects and plain Exception objects built from error
		/// strings.
		/// </summary>
		public ArrayList Errors = new ArrayList();
		public ArrayList Warnings = new ArrayList();
		/// <summary>
		/// Keyed by the upper-cased alias, like AliasList. Only the first mask seen for an alias is
		/// kept.
		/// </summary>
		public SortedList AliasMaskList = new SortedList();
	}
}
