/*
 * Addition operator with priority 4. Execute reads two operands from the TParseurPile and writes
 * back their sum.
 */
using System;
using System.Runtime.CompilerServices;
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl;
using Borland.Vcl.Units;
using uLegacyParser.Units;
namespace  uLegacyParser
{
	internal class TOperateurPlus : TOperateur
	{
		public TOperateurPlus()
		{
			Array.Copy(new byte[2] { 1, 43 }, FValeur.Data, 2);
			FPriorite = 4;
		}

		public override void Execute(TParseurPile ParseurPile)
		{
			double Result, OperandeDebut;
			// The first read gives the right operand. If no second operand can be read
			// (EOperandeException), the left one is 0 and the lone operand comes back unchanged.
			double OperandeFin = ParseurPile.OperandeDouble;
			try
			{
				OperandeDebut = ParseurPile.OperandeDouble;
			}
			catch (EOperandeException anException)
			{
				Borland.Delphi.Units.System.__n27183e02080b4dd4d85181a9 = anException;
				OperandeDebut = 0d;
				Borland.Delphi.Units.System.__n27183e02080b4dd4d85181a9 = null;
			}
			double doubleTmp;
			// If either operand equals the marker value, the result is that marker. Otherwise,
			// reads of 3 then 10 give 13. A NaN or infinite sum throws OverflowException to the
			// caller.
			if (OperandeDebut == -9.999999e+06f || OperandeFin == -9.999999e+06f)
			{
				Result = -9.999999e+06;
			}
			else
			{
				Result = !double.IsNaN(doubleTmp = OperandeFin + OperandeDebut) && !double.IsInfinity(doubleTmp) ? doubleTmp : throw new OverflowException();
			}
			ParseurPile.OperandeDouble = Result;
		}

		static TOperateurPlus()
		{
			RuntimeHelpers.RunClassConstructor(typeof(uLegacyParser.Units.uLegacyParser).TypeHandle);
		}
	}
}
