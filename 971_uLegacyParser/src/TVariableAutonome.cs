/*
 * Standalone named variable. Its label, normalised to trimmed upper case, doubles as the element's
 * Valeur, and a separate double holds its numeric value.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl;
using Borland.Vcl.Units;
using uLegacyParser.Units;
namespace  uLegacyParser
{
	internal class TVariableAutonome : TElementSyntaxique
	{

		protected internal string FEtiquette;

		protected internal double FNumericValue;

		protected internal void SetEtiquette(string Alias)
		{
			// Example: "  taux " becomes "TAUX". The label goes into a 256-byte buffer with a
			// limit of 255 and then through the Valeur setter, which clones it.
			FEtiquette = SysUtils.UpperCase(SysUtils.Trim(Alias));
			ShortString label;
			byte[] buffer;
			buffer = new byte[256];
			Borland.Delphi.Units.System.__nf957b88e6f47dace8bdf982e(ref buffer, 255, FEtiquette);
			label.Data = buffer;
			Valeur = label;
		}

		public TVariableAutonome()
		{
			FEtiquette = "";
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
			// The base copie copies the value bytes, so the destination gets this label's Valeur
			// but keeps its own FEtiquette string.
			base.copie(destination);
			((TVariableAutonome)destination).NumericValue = NumericValue;
		}

		[Browsable(false)]
		public string Etiquette
		{
			get
			{
				string result = FEtiquette;
				return result;
			}
			set
			{
				SetEtiquette(value);
			}
		}

		[Browsable(false)]
		public double NumericValue
		{
			get
			{
				double result = FNumericValue;
				return result;
			}
			set
			{
				FNumericValue = value;
			}
		}

		static TVariableAutonome()
		{
			RuntimeHelpers.RunClassConstructor(typeof(uLegacyParser.Units.uLegacyParser).TypeHandle);
		}
	}
}
