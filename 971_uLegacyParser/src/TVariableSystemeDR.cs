/*
 * Gives TVariableSystemeDR its own metaclass, hiding the inherited TVariableSysteme one.
 * Construction records the type handle and a parent metaclass, and the static constructor creates
 * the shared instance before forcing TVariableSystemeDR's static initialization.
 */
namespace uLegacyParser
{
	using System;
	using System.Runtime.InteropServices;
	using Borland.Delphi.System;


	internal partial class TVariableSystemeDR : TVariableSysteme
	{
		[
			CLSCompliantAttribute(false), 
			ComVisibleAttribute(false)
		]
		public new class MetaTVariableSystemeDR : TVariableSysteme.cu
		{
			
			public MetaTVariableSystemeDR()
			{
				FInstanceTypeHandle = typeof(TVariableSystemeDR).TypeHandle;
				FClassParent = TVariableSysteme.cu.hl;
			}
			
			static MetaTVariableSystemeDR()
			{
				hw = new MetaTVariableSystemeDR();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TVariableSystemeDR).TypeHandle);
			}
			
			/// <summary>
			/// Each call returns a fresh TVariableSystemeDR, typed as object.
			/// </summary>
			public override object __n1049ec8bca7661586f504ffd()
			{
				object i = new TVariableSystemeDR();
				return i;
			}
		}
	}
}
