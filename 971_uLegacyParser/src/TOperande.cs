/*
 * Syntax element that carries a double in FContenu alongside the inherited value bytes and
 * priority.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl;
using Borland.Vcl.Units;
using uLegacyParser.Units;
namespace  uLegacyParser
{
	internal class TOperande : TElementSyntaxique
	{

		protected internal double FContenu;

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
			// FContenu is copied after the base fields, so destination must be a TOperande.
			base.copie(destination);
			((TOperande)destination).FContenu = FContenu;
		}

		[Browsable(false)]
		public double Contenu
		{
			get
			{
				double result = FContenu;
				return result;
			}
			set
			{
				FContenu = value;
			}
		}

		static TOperande()
		{
			RuntimeHelpers.RunClassConstructor(typeof(uLegacyParser.Units.uLegacyParser).TypeHandle);
		}
	}
}
