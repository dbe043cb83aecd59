/*
 * Function base with two overridable accumulator hooks, InitialiserCalcul and Calculer. Both
 * default to setting LeCalcul to 0, and Calculer ignores LaReponse and Rangee.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl;
using Borland.Vcl.Units;
using uLegacyParser.Units;
namespace  uLegacyParser
{
	internal partial class TFonctionMatrice : TFonction
	{

		public virtual void Calculer(ref double LeCalcul, ref double LaReponse, [In] int Rangee)
		{
			LeCalcul = 0d;
		}

		public virtual void InitialiserCalcul(ref double LeCalcul)
		{
			LeCalcul = 0d;
		}

		static TFonctionMatrice()
		{
			RuntimeHelpers.RunClassConstructor(typeof(uLegacyParser.Units.uLegacyParser).TypeHandle);
		}
	}
}
