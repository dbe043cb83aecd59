/*
 * Base for parser functions, adding argument bookkeeping (current count, minimum, maximum), a flag
 * and a default priority of 100 to TElementSyntaxique. Two helpers read operands through
 * TParseurPile.OperandeDouble. AnMoisJour reads one day number and writes back one part of its
 * date. GetStratumListFromParameters reads the function's arguments as stratum ids and returns
 * them as a list.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl;
using Borland.Vcl.Units;
using uLegacyParser.Units;
namespace  uLegacyParser
{
	internal class TFonction : TElementSyntaxique
	{

		protected internal int FMinArguments;

		protected internal int FMaxArguments;

		protected internal int FNombreArguments;

		protected internal bool fSkipMissingValueInCalculation;

		/// <summary>
		/// The operand is a day count where 1 is 1 January 1980, because EncodeDate(1980,1,1) − 1
		/// is added to it. choix selects the part written back: 1 year, 2 month, 3 day, 4
		/// DayOfWeek. Example: 32 is 1 February 1980, so choix 2 gives 2.
		/// </summary>
		protected internal void AnMoisJour(TParseurPile ParseurPile, int choix)
		{
			double Result = default;
			ushort AnneeErreur = default, MoisErreur = default, OutMonth = default;
			TDateTime DateAAnalyser = (TDateTime)(ParseurPile.OperandeDouble);
			double doubleTmp; 
			double doubleTmp2; 
			// The marker value -9.999999e+06 passes through unchanged instead of being decoded as
			// a date.
			if ((double)(DateAAnalyser) == -9.999999e+06)
			{
				Result = -9.999999e+06;
			}
			else
			{
				try
				{
					// DecodeDate fills year, month and day in that order, so OutMonth receives the
					// day. A NaN or infinite sum throws OverflowException, which the catch below
					// handles.
					SysUtils.DecodeDate((TDateTime)(!double.IsNaN(doubleTmp2 = DateAAnalyser + SysUtils.EncodeDate(1980, 1, 1) - 1d) && !double.IsInfinity(doubleTmp2) ? doubleTmp2 : throw new OverflowException()), ref AnneeErreur, ref MoisErreur, ref OutMonth);
					// Any choix outside 1..4 leaves Result at 0.
					switch (choix)
					{
						case 1:
							Result = (uint)AnneeErreur;
							break;
						case 2:
							Result = (uint)MoisErreur;
							break;
						case 3:
							Result = (uint)OutMonth;
							break;
						case 4:
							Result = (uint)(SysUtils.DayOfWeek((TDateTime)(!double.IsNaN(doubleTmp = DateAAnalyser + SysUtils.EncodeDate(1980, 1, 1) - 1d) && !double.IsInfinity(doubleTmp) ? doubleTmp : throw new OverflowException())));
							break;
					}
				}
				catch (Exception anExceptionobject)
				{
					// Any failure here, including a date out of range, yields the marker value
					// instead of propagating.
					object E = anExceptionobject is RuntimeWrappedException wrappedException ? wrappedException.WrappedException : anExceptionobject;
					Borland.Delphi.Units.System.__n27183e02080b4dd4d85181a9 = E;
					Result = -9.999999e+06;
					Borland.Delphi.Units.System.__n27183e02080b4dd4d85181a9 = null;
				}
			}
			// On every path, the result is written back through OperandeDouble.
			ParseurPile.OperandeDouble = Result;
		}

		public TFonction()
		{
			FValeur.Data[0] = 0;
			FNombreArguments = 0;
			fSkipMissingValueInCalculation = false;
			// Functions get priority 100, while the + and − operators use 4.
			FPriorite = 100;
		}

		public override void Dispose()
		{
			if (!Disposed_)
			{
				base.Dispose();
				Disposed_ = true;
			}
		}

		public override void copie(object destination)
		{
			// The argument count and limits are copied after the base fields.
			// fSkipMissingValueInCalculation is not copied, so the destination keeps its own flag.
			base.copie(destination);
			Borland.Delphi.Units.System.__n09688b0716ad84475c4fbc4d(ref ((TFonction)destination).FValeur.Data, FValeur.Data);
			((TFonction)destination).FNombreArguments = FNombreArguments;
			((TFonction)destination).FPriorite = FPriorite;
			((TFonction)destination).FMinArguments = FMinArguments;
			((TFonction)destination).FMaxArguments = FMaxArguments;
		}

		/// <summary>
		/// Without a Quota, no operands are read and an empty list comes back. With more than one
		/// argument, NombreArguments − 1 values are read, each converted by
		/// __nc995c433d07adee8dfab3c3e. When UseRespondentStrata is set, only ids in the
		/// respondent's strata are kept, but every value is still consumed.
		/// </summary>
		public System.Collections.ArrayList GetStratumListFromParameters(TParseurPile ParseurPile, bool UseRespondentStrata)
		{
			ArrayList Result = default;
			if (ParseurPile.Quota != null)
			{
				ArrayList respondentStratumIdList;
				int value, remaining;
				int NbItems = NombreArguments - 1;
				if (UseRespondentStrata)
				{
					respondentStratumIdList = ParseurPile.LeRepondant.GetStratumIds();
				}
				else
				{
					respondentStratumIdList = null;
				}
				Result = new ArrayList();
				if (NbItems > 0)
				{
					remaining = NbItems;
					if (remaining >= 1)
					{
						do
						{
							value = (int)Borland.Delphi.Units.System.__nc995c433d07adee8dfab3c3e(ParseurPile.OperandeDouble);
							if (respondentStratumIdList == null || respondentStratumIdList.Contains(value))
							{
								Result.Add(value);
							}
							remaining--;
						} while (remaining != 0);
					}
					// The list is reversed so it runs opposite to read order: reads 7, 5, 3 give
					// [3, 5, 7].
					Result.Reverse();
				}
				else
				{
					// With no id arguments, the whole stratum list from the respondent or the
					// quota is used, and a null list becomes an empty one.
					if (UseRespondentStrata)
					{
						Result = ParseurPile.LeRepondant.GetStratumIds();
					}
					else
					{
						Result = ParseurPile.Quota.GetStratumIds();
					}
					if (Result == null)
					{
						Result = new ArrayList();
					}
				}
			}
			else
			{
				Result = new ArrayList();
			}
			return Result;
		}

		public void SetNombreArguments([In] int Value)
		{
			FNombreArguments = Value;
		}

		[Browsable(false)]
		public int NombreArguments
		{
			get
			{
				int result = FNombreArguments;
				return result;
			}
			[param: In]
			set
			{
				SetNombreArguments(value);
			}
		}

		[Browsable(false)]
		public int MinArguments
		{
			get
			{
				int result = FMinArguments;
				return result;
			}
			set
			{
				FMinArguments = value;
			}
		}

		[Browsable(false)]
		public int MaxArguments
		{
			get
			{
				int result = FMaxArguments;
				return result;
			}
			set
			{
				FMaxArguments = value;
			}
		}

		[Browsable(false)]
		public bool SkipMissingValueInCalculation
		{
			get
			{
				bool result = fSkipMissingValueInCalculation;
				return result;
			}
			set
			{
				fSkipMissingValueInCalculation = value;
			}
		}

		static TFonction()
		{
			RuntimeHelpers.RunClassConstructor(typeof(uLegacyParser.Units.uLegacyParser).TypeHandle);
		}
	}
}
