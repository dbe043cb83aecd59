using System;
using System.Runtime.InteropServices;
using antlr;

namespace Torrira.Parser
{
	/// <summary>
	/// RecognitionException with added Enum type for determinig type of exception without using Reflection
	/// </summary>
	/// <remarks>
	/// Class is needed because VB.NET could not set Property of wtapper class by Reflection
	/// and could not inherit custom type from existed ANTLR.RecognitionException,
	/// So use this composition instead.
	/// </remarks>
	[Guid("BB793E38-6730-4022-8BB9-284062119154")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class RecognitionExceptionWrapper
	{
		public enum Types
		{
			tInvalid, 
			tRecognition, 
			tNoViableAlt
		}

		private RecognitionException rEx;

		public RecognitionExceptionWrapper()
			:this(null) {}

		public RecognitionExceptionWrapper(RecognitionException ex)
		{
			rEx = ex;
		}

		/// <summary>
		/// tInvalid means the wrapper was built without an exception. NoViableAltException is
		/// tested first because it is the more specific RecognitionException.
		/// </summary>
		public Types Type
		{
			get
			{
				if (rEx != null)
				{
					if ( rEx is NoViableAltException )
						return Types.tNoViableAlt;
					else
						return Types.tRecognition;
				}
				else
					return Types.tInvalid;
			}
		}

		public RecognitionException RecognitionEx
		{
			get { return rEx; }
		}

		/// <summary>
		/// These read the wrapped exception, so they throw NullReferenceException on a wrapper
		/// built without one. Check Type first.
		/// </summary>
		public string     getFilename() { return rEx.getFilename(); }
		public int        getLine()     { return rEx.getLine(); }
		public int        getColumn()   { return rEx.getColumn(); }
		public string     Message       { get { return rEx.Message; } }
	}
}
