/*
 * Keeps the text of the last error for its subclasses and formats exceptions into it. Separate
 * overloads take SqlException and Exception, so catch blocks that catch SqlException get the
 * SQL-specific details such as number, state, class and server. Each call replaces the previous
 * message.
 */
using System;
using System.Data.SqlClient;

namespace Torrira
{
	/// <summary>
	/// Summary description for ErrorMgr.
	/// </summary>
	public class ErrorMgr
	{
		#region Local variables

		protected internal string		ErrMes;

		#endregion

		#region THIS interface

		/// <summary>
		/// An internal constructor means only code in this assembly can create or derive from this
		/// class.
		/// </summary>
		internal ErrorMgr()
		{
		}

		#endregion 

		#region Formating module

		/// <summary>
		/// The procedure line is added only when a procedure name is present, and the line number
		/// only when it is positive.
		/// </summary>
		protected internal string FormatSqlException(SqlException E) 
		{
			string r = "Source: " + E.Source
				+ "\nNumber: " + E.Number
				+ "\nState: " + E.State
				+ "\nClass: " + E.Class
				+ "\nServer: " + E.Server
				+ "\nMessage: " + E.Message
				+ "\n";
			if (!string.IsNullOrEmpty(E.Procedure)) 
			{
				r += "Procedure: " + E.Procedure + "\n";
			}
			if (E.LineNumber > 0) 
			{
				r += "Line: " + E.LineNumber;
			}
			return r;
		}

		protected internal string FormatException(Exception E)
		{
			return "HelpLink: " + E.HelpLink
				+ "\nInnerException: " + E.InnerException
				+ "\nMessage: " + E.Message
				+ "\nSource: " + E.Source
				+ "\nStackTrace: " + E.StackTrace;
		}

		/// <summary>
		/// Used where a step name and statement are known; the connection callers pass a connection
		/// string with the password removed.
		/// </summary>
		protected internal void SetErrorMessageFrom(string From, string Statement, SqlException E) 
		{
			ErrMes = "SQL Exception: "
				+ "From: " + From
				+ "\nSQL Query: " + Statement
				+ "\n" + FormatSqlException(E);
		}

		protected internal void SetErrorMessageFrom(string From, string Statement, Exception E) 
		{
			ErrMes = "Exception: "
				+ "From: " + From
				+ "\nStatement: " + Statement
				+ "\n" + FormatException(E);
		}

		/// <summary>
		/// Used by the command runners, which pass the command text as Query.
		/// </summary>
		protected internal void SetErrorMessageQuerry(string Query, SqlException E) 
		{
			ErrMes = "SQL Exception: "
				+ "Query: " + Query
				+ "\n" + FormatSqlException(E);
		}

		protected internal void SetErrorMessageQuerry(string Query, Exception E) 
		{
			ErrMes = "Exception: "
				+ "Query: " + Query
				+ "\n" + FormatException(E);
		}

		#endregion
	}
}
