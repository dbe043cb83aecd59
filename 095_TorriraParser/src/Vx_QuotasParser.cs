/*
 * Wraps the VxQuotasLexer and VxQuotasParser pipeline. The GetTree* methods build a char stream
 * from a file, a string or a caller's stream and return the tree of the quotas rule. The Parse*
 * methods run the same pipeline but discard the tree. A failure is recorded in the shared
 * hasError, errorMessage, line and charPositionInLine state through HandleError and OnError, and
 * the exception is then rethrown. The lexer reports its own errors straight into OnError, so the
 * first problem from either stage is the one kept.
 */
using System;

namespace  Torrira.Parser 
{
        using System.Runtime.CompilerServices;
	using Antlr.Runtime;
	using Antlr.Runtime.Tree;

	public class Vx_QuotasParser
    {
        private string errorMessage = "";
		/// <summary>
		/// Holds the first-error state. Once hasError is true, OnError and HandleError ignore later
		/// errors, so a caller reusing an instance must set HasError to false before parsing again.
		/// </summary>
		private bool hasError = false;
		int line = 0, charPositionInLine = 0;

		public bool HasError
		{
			get { return hasError; }
			set { hasError = value; }
		}

        public string ErrorMessage
        {
            get { return errorMessage; }
            set { errorMessage = value; }
        }

		public int Line
		{
			get { return line; }
		}

		public int CharPositionInLine
		{
			get { return charPositionInLine; }
		}
		
		/// <summary>
		/// Stores the message and, for the five listed ANTLR exception types, their Line and raw
		/// CharPositionInLine. The match is on the exact runtime type. Any other type, including a
		/// subclass not listed, keeps only the message and leaves the earlier position values in
		/// place.
		/// </summary>
		public void OnError(Exception ex, String message)
		{
			if(!hasError)
			{
				hasError = true;
				Type exceptionType = ex.GetType();

				if(exceptionType == typeof(NoViableAltException))
				{
					NoViableAltException e = (NoViableAltException)ex;
					errorMessage = message;
					line = e.Line;
					charPositionInLine = e.CharPositionInLine;
				}
				else if(exceptionType == typeof(RecognitionException))
				{
					RecognitionException e = (RecognitionException)ex;
					errorMessage = message;
					line = e.Line;
					charPositionInLine = e.CharPositionInLine;
				}
				else if(exceptionType == typeof(MismatchedTokenException))
				{
					MismatchedTokenException e = (MismatchedTokenException)ex;
					errorMessage = message;
					line = e.Line;
					charPositionInLine = e.CharPositionInLine;
				}
				else if(exceptionType == typeof(MissingTokenException))
				{
					MissingTokenException e = (MissingTokenException)ex;
					errorMessage = message;
					line = e.Line;
					charPositionInLine = e.CharPositionInLine;
				}
				else if(exceptionType == typeof(UnwantedTokenException))
				{
					UnwantedTokenException e = (UnwantedTokenException)ex;
					errorMessage = message;
					line = e.Line;
					charPositionInLine = e.CharPositionInLine;
				}
				else if(exceptionType == typeof(Exception))
				{
					errorMessage = message;
				}
				else
				{
					errorMessage = message;
				}
			}
		}
		
		public void HandleError(Exception ex)
		{
			if(!hasError)
			{
				String line = "0";
				String col = "0";
				String position = "0:0";
				
				Type exceptionType = ex.GetType();

				if(exceptionType == typeof(NoViableAltException))
				{
					line = ((NoViableAltException)ex).Line.ToString();
					col = (((NoViableAltException)ex).CharPositionInLine+1).ToString();
					position = "##Global_Line## " + line + ":" + col;
					OnError(ex, position + " ##StrataDefinitionBySyntax_NoViableAltException##");
				}
				else if(exceptionType == typeof(RecognitionException))
				{
					line = ((RecognitionException)ex).Line.ToString();
					col = (((RecognitionException)ex).CharPositionInLine+1).ToString();
					position = "##Global_Line## " + line + ":" + col;
					OnError(ex, position + "  ##StrataDefinitionBySyntax_RecognitionException##");
				}
				else if(exceptionType == typeof(MismatchedTokenException))
				{
					line = ((MismatchedTokenException)ex).Line.ToString();
					col = (((MismatchedTokenException)ex).CharPositionInLine+1).ToString();
					position = "##Global_Line## " + line + ":" + col;
					OnError(ex, position + " ##StrataDefinitionBySyntax_MismatchedTokenException##");
				}
				else if(exceptionType == typeof(MissingTokenException))
				{
					line = ((MissingTokenException)ex).Line.ToString();
					col = (((MissingTokenException)ex).CharPositionInLine+1).ToString();
					position = "##Global_Line## " + line + ":" + col;
					OnError(ex, position + " ##StrataDefinitionBySyntax_MissingTokenException##");
				}
				else if(exceptionType == typeof(UnwantedTokenException))
				{
					line = ((UnwantedTokenException)ex).Line.ToString();
					col = (((UnwantedTokenException)ex).CharPositionInLine+1).ToString();
					position = "##Global_Line## " + line + ":" + col;
					OnError(ex, position + " ##StrataDefinitionBySyntax_UnwantedTokenException##");
				}
				else if(exceptionType == typeof(Exception))
				{
					OnError(ex, ex.Message);
				}
				else
				{
					OnError(ex, ex.Message);
				}
			}
		}

		/// <summary>
		/// Opening the file sits inside the try, so a missing file also goes through HandleError.
		/// Errors from GetTree were already handled there, so the second HandleError call here does
		/// nothing because hasError is set.
		/// </summary>
		public CommonTree GetTreeFile(String _fileName)
		{
			ICharStream input = null;
			
			try
			{
				input = new ANTLRFileStream(_fileName);
				return GetTree(input);
			}
			catch(NoViableAltException ex)
			{
				HandleError(ex);
				throw ex;
			}
			catch(RecognitionException ex)
			{
				HandleError(ex);
				throw ex;
			}
			catch(Exception ex)
			{
				HandleError(ex);
				throw ex;
			}
		}

		/// <summary>
		/// Follows the same flow as GetTreeFile, but over an in-memory string.
		/// </summary>
		public CommonTree GetTreeString(String _expression)
		{
			try
			{
				ICharStream input = new ANTLRStringStream(_expression);
				return GetTree(input);
			}
			catch(NoViableAltException ex)
			{
				HandleError(ex);
				throw ex;
			}
			catch(RecognitionException ex)
			{
				HandleError(ex);
				throw ex;
			}
			catch(Exception ex)
			{
				HandleError(ex);
				throw ex;
			}
		}
		
		public CommonTree GetTree(ICharStream _input)
		{
			try
			{
				VxQuotasLexer lexer = new VxQuotasLexer(_input);
				// Attaching OnError before parsing starts means errors raised while tokens are
				// read land in this object's error state.
				lexer.OnErrorHandler += new VxQuotasLexer.OnError(this.OnError);
				VxQuotasParser parser = new VxQuotasParser(new CommonTokenStream(lexer));

				// The tree of the quotas rule is cast to CommonTree, the form that Vx_QuotasString
				// and Vx_QuotasWalker take.
				return (CommonTree)parser.quotas().Tree;
			}
			catch(NoViableAltException ex)
			{
				HandleError(ex);
				throw ex;
			}
			catch(RecognitionException ex)
			{
				HandleError(ex);
				throw ex;
			}
			catch(Exception ex)
			{
				HandleError(ex);
				throw ex;
			}
		}

		/// <summary>
		/// Runs GetTree only for its errors. On failure it overwrites errorMessage with the
		/// exception's own Message, replacing the marked text from HandleError, while Line and
		/// CharPositionInLine keep what OnError set.
		/// </summary>
		public void ParseStream(ICharStream _input)
		{
			try
			{
				GetTree(_input);
			}
			catch(NoViableAltException ex)
			{
				hasError = true;
				errorMessage = ex.Message;
				throw ex;
			}
			catch(RecognitionException ex)
			{
				hasError = true;
				errorMessage = ex.Message;
				throw ex;
			}
			catch(Exception ex)
			{
				hasError = true;
				errorMessage = ex.Message;
				throw ex;
			}
		}

		/// <summary>
		/// Only stream creation is guarded here. Parse errors come from ParseStream, outside this
		/// try.
		/// </summary>
		public void ParseFile(String _fileName)
		{
			ICharStream input = null;
			
			try
			{
				input = new ANTLRFileStream(_fileName);
			}
			catch(System.IO.FileNotFoundException ex)
			{
				HandleError(ex);
				throw ex;
			}
			catch(NoViableAltException ex)
			{
				HandleError(ex);
				throw ex;
			}
			catch(RecognitionException ex)
			{
				HandleError(ex);
				throw ex;
			}
			catch(Exception ex)
			{
				HandleError(ex);
				throw ex;
			}

			if(input != null)
				ParseStream(input);
		}
		
		public void ParseString(String _expression)
		{
			ICharStream input = new ANTLRStringStream(_expression);
			
			ParseStream(input);
		}
	}

	/// <summary>
	/// Kind of a choice child under a SIMPLE node, read by Vx_QuotasWalker.GetQuotaChoiceType from
	/// the node's exact text GROUP or LIST.
	/// </summary>
	public enum ChoiceType
	{
		None = 0, 
        Group = 1,
        List = 2,
	}

	public enum QuotaOperation
	{
		None = 0,
		CROSS = 1,
		OR = 2
	}

	/// <summary>
	/// Node kinds that Vx_QuotasWalker.GetQuotaType returns from the trimmed, upper-cased node
	/// text. None covers null nodes and any other text.
	/// </summary>
	public enum QuotaType
	{
		None = 0, 
        LP = 1, 
        CROSS = 2, 
        OR = 3,
        SIMPLE = 4,
        QUOTA = 5,
	}
}
