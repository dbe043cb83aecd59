/*
 * Parser exception subtype with no members of its own; its constructors pass the message and inner
 * exception straight to the base.
 */
using System;
using Borland.Delphi;
using Borland.Vcl;


namespace uLegacyParser
{
	internal class EOperandeException : EParserException
	{ 
		public EOperandeException()
		{
		}

		public EOperandeException(string message) : base(message)
		{
		}

		public EOperandeException(string message, Exception innerException) : base(message, innerException)
		{
		}
	} 
}
