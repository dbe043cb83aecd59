/*
 * Subtraction operator with priority 4. Execute reads two operands from the TParseurPile and
 * writes back their difference.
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
	internal class TOperateurMoins : TOperateur
	{
		public TOperateurMoins()
		{
			FPriorite = 4;
			Array.Copy(new byte[2] { 1, 45 }, FValeur.Data, 2);
		}

		public override void Execute(TParseurPile ParseurPile)
		{
			double Result, OperandeDebut;
			// The first read gives the right operand. If the second read throws
			// EOperandeException, the left operand is 0, so a lone operand 5 gives −5.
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
			// reads of 3 then 10 give 10 − 3 = 7. A NaN or infinite result throws
			// OverflowException, which is not caught here.
			if (OperandeDebut == -9.999999e+06f || OperandeFin == -9.999999e+06f)
			{
				Result = -9.999999e+06;
			}
			else
			{
				Result = !double.IsNaN(doubleTmp = OperandeDebut - OperandeFin) && !double.IsInfinity(doubleTmp) ? doubleTmp : throw new OverflowException();
			}
			ParseurPile.OperandeDouble = Result;
		}

		static TOperateurMoins()
		{
			RuntimeHelpers.RunClassConstructor(typeof(uLegacyParser.Units.uLegacyParser).TypeHandle);
		}
	}
}
