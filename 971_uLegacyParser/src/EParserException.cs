/*
 * Base exception for the parser, carrying an error number and an error position alongside the
 * usual message.
 */
using System;
using Borland.Delphi;
using Borland.Vcl;
using uLegacyParser.Units;


namespace uLegacyParser
{
	internal partial class EParserException : Exception
	{ 
		/// <summary>
		/// No constructor sets either field, so both stay zero unless assigned after construction.
		/// </summary>
		public int NoErreur = 0;
		public int PositionErreur = 0;

		public EParserException()
		{
		}

		public EParserException(string message) : base(message)
		{
		}

		public EParserException(string message, Exception innerException) : base(message, innerException)
		{
		}
	} 
}
