/*
 * Gives TVariableSystemeDJ its own metaclass, hiding the inherited TVariableSysteme one.
 * Construction records the type handle and a parent metaclass, and the static constructor creates
 * the shared instance before forcing TVariableSystemeDJ's static initialization.
 */
namespace uLegacyParser
{
	using System;
	using System.Runtime.InteropServices;
	using Borland.Delphi.System;


	internal partial class TVariableSystemeDJ : TVariableSysteme
	{
		[
			CLSCompliantAttribute(false), 
			ComVisibleAttribute(false)
		]
		public new class MetaTVariableSystemeDJ : TVariableSysteme.cu
		{
			
			public MetaTVariableSystemeDJ()
			{
				FInstanceTypeHandle = typeof(TVariableSystemeDJ).TypeHandle;
				FClassParent = TVariableSysteme.cu.hl;
			}
			
			static MetaTVariableSystemeDJ()
			{
				hs = new MetaTVariableSystemeDJ();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TVariableSystemeDJ).TypeHandle);
			}
			
			/// <summary>
			/// Each call returns a fresh TVariableSystemeDJ, typed as object.
			/// </summary>
			public override object __n1049ec8bca7661586f504ffd()
			{
				object i = new TVariableSystemeDJ();
				return i;
			}
		}
	}
}
