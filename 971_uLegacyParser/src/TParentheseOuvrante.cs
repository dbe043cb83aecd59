/*
 * Gives TParentheseOuvrante its own metaclass, hiding the one nested in TElementSyntaxique.
 * Construction records TParentheseOuvrante's type handle and a parent metaclass. The static
 * constructor creates the shared instance before running TParentheseOuvrante's static constructor.
 */
namespace uLegacyParser
{
	using System;
	using System.Runtime.InteropServices;
	using Borland.Delphi.System;


	internal partial class TParentheseOuvrante : TElementSyntaxique
	{
		[
			CLSCompliantAttribute(false), 
			ComVisibleAttribute(false)
		]
		public new class MetaTParentheseOuvrante : TElementSyntaxique.f
		{
			
			public MetaTParentheseOuvrante()
			{
				FInstanceTypeHandle = typeof(TParentheseOuvrante).TypeHandle;
				FClassParent = TElementSyntaxique.f.eb;
			}
			
			static MetaTParentheseOuvrante()
			{
				ic = new MetaTParentheseOuvrante();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TParentheseOuvrante).TypeHandle);
			}
			
			/// <summary>
			/// Overrides the inherited parameterless factory, so calls made through this metaclass
			/// yield a new TParentheseOuvrante.
			/// </summary>
			public override object __n1049ec8bca7661586f504ffd()
			{
				object i = new TParentheseOuvrante();
				return i;
			}
		}
	}
}
